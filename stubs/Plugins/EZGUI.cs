// Small working replacement of the EZ GUI asset (not the asset itself), written from the game's
// calls: sprites (SpriteRoot, PackedSprite), text (SpriteText), the button control (UIButton) with
// its pointer input from UIManager, colour fades (EZAnimation, FadeSprite) and screen placement
// (EZScreenPlacement). A sprite's rect runs from its position to position + width, height.
using System;
using UnityEngine;

public enum CONTROL_STATE
{
    NORMAL,
    OVER,
    ACTIVE,
    DISABLED
}

[Flags]
public enum ControlCopyFlags
{
    None = 0,
    Appearance = 1,
    State = 2,
    Settings = 4,
    All = Appearance | State | Settings
}

public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP,
        MOVE,
        RELEASE_OFF,
        DRAG
    }

    public INPUT_EVENT evt;
}

public class SpriteRoot : MonoBehaviour
{
    public float width = 64;
    public float height = 64;
    public Color color = Color.white;
    protected bool hidden;

    public void Hide(bool hide)
    {
        hidden = hide;
    }

    public bool IsHidden()
    {
        return hidden;
    }

    /// <summary>
    /// Whether a world point lies on the sprite, in x and y.
    /// </summary>
    public bool Covers(Vector3 point)
    {
        Vector3 corner = transform.position;
        return point.x >= corner.x && point.x < corner.x + width * transform.localScale.x
            && point.y >= corner.y && point.y < corner.y + height * transform.localScale.y;
    }

    public virtual void Copy(SpriteRoot s)
    {
        width = s.width;
        height = s.height;
        color = s.color;
        hidden = s.hidden;
    }
}

/// <summary>
/// Keeps which animation and frame it shows and whether it plays, paused or stopped, forwards or in
/// reverse.
/// </summary>
public class PackedSprite : SpriteRoot
{
    public int animation = -1;
    public int frame;
    public bool playing;
    public bool reversed;

    public void PlayAnim(int index)
    {
        PlayAnim(index, 0);
    }

    public void PlayAnim(int index, int startFrame)
    {
        animation = index;
        frame = startFrame;
        playing = true;
        reversed = false;
    }

    public void PlayAnimInReverse(int index, int startFrame)
    {
        PlayAnim(index, startFrame);
        reversed = true;
    }

    public void PauseAnim()
    {
        playing = false;
    }

    public void StopAnim()
    {
        playing = false;
        frame = 0;
    }
}

public class SpriteText : MonoBehaviour
{
    public Color color = Color.white;
    public float characterSize = 30;
    private string text = string.Empty;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }
}

/// <summary>
/// A sprite control that UIManager hands pointer input to. Pressing makes it ACTIVE until the
/// pointer is released; a disabled, hidden or deleted control ignores input.
/// </summary>
public class UIButton : SpriteRoot
{
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;
    public bool repeat;
    protected bool deleted;
    protected bool m_controlIsEnabled = true;
    protected CONTROL_STATE m_ctrlState = CONTROL_STATE.NORMAL;

    public CONTROL_STATE controlState
    {
        get { return m_ctrlState; }
    }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (deleted || !m_controlIsEnabled || IsHidden())
            return;
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS || ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
            m_ctrlState = CONTROL_STATE.ACTIVE;
        else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE)
            m_ctrlState = CONTROL_STATE.OVER;
        else if (ptr.evt != POINTER_INFO.INPUT_EVENT.NO_CHANGE)
            m_ctrlState = CONTROL_STATE.NORMAL;
    }

    void OnDestroy()
    {
        deleted = true;
    }

    public override void Copy(SpriteRoot s)
    {
        Copy(s, ControlCopyFlags.All);
    }

    /// <summary>
    /// Appearance copies the sprite's size and colour, State its control state, Settings when and
    /// how it invokes.
    /// </summary>
    public virtual void Copy(SpriteRoot s, ControlCopyFlags flags)
    {
        if ((flags & ControlCopyFlags.Appearance) == ControlCopyFlags.Appearance)
            base.Copy(s);
        UIButton b = s as UIButton;
        if (b == null)
            return;
        if ((flags & ControlCopyFlags.State) == ControlCopyFlags.State)
        {
            m_ctrlState = b.m_ctrlState;
            m_controlIsEnabled = b.m_controlIsEnabled;
        }
        if ((flags & ControlCopyFlags.Settings) == ControlCopyFlags.Settings)
        {
            whenToInvoke = b.whenToInvoke;
            delay = b.delay;
            repeat = b.repeat;
        }
    }
}

/// <summary>
/// Hands the mouse to the control under it: PRESS on the press, DRAG while held, TAP on a release
/// over the pressed control (RELEASE_OFF elsewhere), MOVE while it hovers.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum RAY_ACTIVE_STATE
    {
        Inactive,
        Momentary,
        Constant
    }

    private static UIManager current;
    public RAY_ACTIVE_STATE RayActive = RAY_ACTIVE_STATE.Inactive;
    private UIButton pressed;

    public static UIManager instance
    {
        get
        {
            if (current == null)
                current = (UIManager)FindObjectOfType(typeof(UIManager));
            return current;
        }
    }

    void Update()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        UIButton over = null;
        foreach (UIButton control in FindObjectsOfType(typeof(UIButton)))
            if (control.Covers(point))
                over = control;
        POINTER_INFO ptr = new POINTER_INFO();
        UIButton target = over;
        if (Input.GetMouseButtonDown(0))
        {
            pressed = over;
            ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            target = pressed;
            ptr.evt = pressed == over ? POINTER_INFO.INPUT_EVENT.TAP : POINTER_INFO.INPUT_EVENT.RELEASE_OFF;
            pressed = null;
        }
        else if (pressed != null)
        {
            target = pressed;
            ptr.evt = POINTER_INFO.INPUT_EVENT.DRAG;
        }
        else
            ptr.evt = POINTER_INFO.INPUT_EVENT.MOVE;
        if (target != null)
            target.OnInput(ref ptr);
    }
}

public class EZAnimation
{
    public enum ANIM_MODE
    {
        To
    }

    public delegate float Interpolator(float time, float start, float delta, float duration);

    public delegate void CompletionDelegate(EZAnimation anim);

    public static float linear(float time, float start, float delta, float duration)
    {
        return start + delta * time / duration;
    }
}

/// <summary>
/// Fades a sprite's colour to a colour over its duration after its delay, then calls the
/// completion delegate.
/// </summary>
public class FadeSprite : EZAnimation
{
    private SpriteRoot sprite;
    private Color start, end;
    private Interpolator interpolator;
    private float duration, delay, elapsed;
    private CompletionDelegate startDelegate, durationDelegate;

    public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color color, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate durationDel)
    {
        FadeSprite fade = new FadeSprite
        {
            sprite = sprite,
            start = sprite.color,
            end = color,
            interpolator = interp,
            duration = duration,
            delay = delay,
            startDelegate = startDel,
            durationDelegate = durationDel
        };
        sprite.gameObject.AddComponent<FadeRunner>().fade = fade;
        return fade;
    }

    /// <summary>
    /// Advances the fade one frame; true once it has ended.
    /// </summary>
    internal bool Step(float deltaTime)
    {
        if (elapsed <= delay && elapsed + deltaTime > delay && startDelegate != null)
            startDelegate(this);
        elapsed += deltaTime;
        float time = Math.Min(elapsed - delay, duration);
        if (time < 0)
            return false;
        sprite.color = Color.Lerp(start, end, duration <= 0 ? 1 : interpolator(time, 0, 1, duration));
        if (time < duration)
            return false;
        if (durationDelegate != null)
            durationDelegate(this);
        return true;
    }

    internal class FadeRunner : MonoBehaviour
    {
        internal FadeSprite fade;

        void Update()
        {
            if (fade.Step(Time.deltaTime))
                Destroy(this);
        }
    }
}

/// <summary>
/// Places its object at a screen point; screenPos.z is the distance in front of the camera.
/// </summary>
public class EZScreenPlacement : MonoBehaviour
{
    private Vector3 placement;

    public Vector3 screenPos
    {
        get { return placement; }
        set
        {
            placement = value;
            PositionOnScreen();
        }
    }

    public void PositionOnScreen()
    {
        transform.position = Camera.main.ScreenToWorldPoint(placement);
    }
}
