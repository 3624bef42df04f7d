using System.Collections;
using UnityEngine;

/// <summary>
/// Banner that springs from 1x to 4x over two seconds with an elastic ease, then hides itself.
/// </summary>
public class BigWin : MonoBehaviour
{
    float ScaleX;
    float ScaleY;
	// Use this for initialization
	void Start () {
        ScaleX = 1.0f;
        ScaleY = 1.0f;
        this.GetComponent<PackedSprite>().transform.localScale = new Vector2(ScaleX, ScaleY);
        // Z of -4 draws the banner in front of the reels, which sit at z 2 and below.
        this.GetComponent<PackedSprite>().transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -4.0f);
	}

    public void StartGrowth() {
        Hashtable hash = new Hashtable();
        hash.Add("x", 4.0f);
        hash.Add("y", 4.0f);
        hash.Add("time", 2.0f);
        hash.Add("easeType", iTween.EaseType.easeOutElastic);
        iTween.ScaleTo(this.gameObject, hash);
        // 2.4s is longer than the 2s tween so the elastic overshoot settles before the object is
        // hidden.
        Invoke("DeActivate",2.4f);
    }


	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Restores 1x, so the next StartGrowth grows the banner again.
    /// </summary>
    void DeActivate() {
        ScaleX = 1.0f;
        ScaleY=1.0f;
        this.transform.localScale = new Vector2(ScaleX, ScaleY);
        this.gameObject.active=false;
    }
}
