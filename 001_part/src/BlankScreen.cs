using UnityEngine;

public class BlankScreen : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        CloseTBApplication();


    }

    // Update is called once per frame
    void Update()
    {

    }
   
    public void LoadMainScene()
    {
        Application.LoadLevel("TotalBlast"); 
    }

    void CloseTBApplication()
    {
    }

    /// <summary>
    /// Every time the window regains focus the main scene reloads, not just on the first focus.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        if (focus)
            Application.LoadLevel("TotalBlast"); 
    }
    
}
