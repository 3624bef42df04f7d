/*
 * Plays the object's PackedSprite animation 0 and counts frame time from zero; once the count
 * reaches Length seconds, Update stops the animation and IsPlaying turns false. Calling Play again
 * restarts both the animation and the count.
 */
using UnityEngine;

/// <summary>
/// Plays its object's sprite animation once, for Length seconds.
/// </summary>
public class MngAnimationManager : MonoBehaviour
{
    public float Length = 1.5f;
    private float playedTime;
    private bool playing;

    public bool IsPlaying
    {
        get { return playing; }
    }

    public void Play()
    {
        playing = true;
        playedTime = 0;
        GetComponent<PackedSprite>().PlayAnim(0);
    }

    void Update()
    {
        if (!playing)
            return;
        playedTime += Time.deltaTime;
        if (playedTime >= Length)
        {
            playing = false;
            GetComponent<PackedSprite>().StopAnim();
        }
    }
}
