/*
 * Plays the attached MngAnimationManager when Game.State turns to SPIN, remembering last frame's
 * state so it fires once per spin rather than every frame.
 */
using UnityEngine;

public class AnimGoodLuck : MonoBehaviour
{
    private GameState previousState;

    void Start()
    {
        previousState = GameState.IDEAL;
    }

    void Update()
    {
        switch (Game.State)
        {
            case GameState.SPIN:
                AnimateGoodLuck();
                previousState = GameState.SPIN;
                break;
            default:
                previousState = Game.State;
                break;
        }
    }

    void AnimateGoodLuck()
    {
        // True only on the first SPIN frame after any other state, since Update records SPIN right
        // after this call.
        if (previousState != GameState.SPIN)
        {
            MngAnimationManager manager = this.GetComponent<MngAnimationManager>();
            if (!manager.IsPlaying)
            {
                manager.Play();
            }
        }
    }
}
