/*
 * In Start, moves the object to a world position built from pixel offsets X, Y around screen
 * centre, scaled into a 0–1 range with Z kept, and logs it.
 */
using UnityEngine;

public class CustomScreenPlacement : MonoBehaviour {
    public float X;
    public float Y;
    public float Z;

	// Use this for initialization
	void Start () {
        gameObject.transform.position = AbsolutePosition(new Vector3(X,Y,Z));
        Debug.Log(gameObject.name + ";"+ gameObject.transform.position);
	}

    public static Vector3 AbsolutePosition(Vector3 relativePosition) {

        // For example, X=100 on an 800-pixel-wide screen gives 0.5+0.125=0.625.
        Vector3 posRef = new Vector3((0.5f+(relativePosition.x/Screen.width)), (0.5f+(relativePosition.y/Screen.height)), relativePosition.z);
        return posRef;
    }
	
    // Update is called once per frame
	void Update () {
	
	}
}
