using System;
using UnityEngine;

/// <summary>
/// The UIBtnWWW is a button that opens a url from the web.
/// </summary>
[AddComponentMenu("EZ GUI/Controls/Weblink Button")]
public class UIBtnWWW : UIButton
{
	//////////////////////////////////////////////////////////////////////////////
	// fields
	//////////////////////////////////////////////////////////////////////////////

	/// <summary>
 	/// The url to open when the button is invoked and the internet is reachable.
	/// <see cref="UIButton">UIButton</see> <seealso cref="whenToInvoke"/>
	/// </summary>
	public string URL;

	//////////////////////////////////////////////////////////////////////////////
	// methods
	//////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Constructor: set the class type for copying purposes and initialize variables.
	/// </summary>
	public UIBtnWWW() {} // don't delete - allows "new" creation using class name

	/// <summary>
	/// Setup a pointer event to call methods in the listening objects.
	/// </summary>
	/// <param name="ptr">The pointer to test.</param>
	public override void OnInput(ref POINTER_INFO ptr)
	{
		// A deleted control drops input without calling base.
		if (deleted)
			return;
		
		// Base runs before the enabled and hidden check, so a disabled or hidden button still gets
		// base handling. Only the URL step is skipped.
		base.OnInput(ref ptr);
		if (!m_controlIsEnabled || IsHidden())
			return;

		if (ptr.evt == whenToInvoke)
        {
			// Invoke finds the method by its name string, so renaming DoURL breaks this without a
			// compile error. The delay is in seconds.
			Invoke("DoURL",delay);
        }
	}

    protected void DoURL()
    {
		// Reachability is checked when the delayed call fires, not at press time. If the network
		// is unreachable, nothing opens and there is no retry.
		if (iPhoneSettings.internetReachability != iPhoneNetworkReachability.NotReachable){
					Application.OpenURL(URL);
				}
    }
	
	/// <summary>
	/// Make a complete copy of another UIButtonWWW.
	/// </summary>
	/// <param name="s">The UIButtonWWW to copy.</param>
	public override void Copy(SpriteRoot s)
	{
		// Delegates to the flagged overload with every flag set.
		Copy(s,ControlCopyFlags.All);
	}

	/// <summary>
	/// Copy an action button's variables to another UIButtonWWW.
	/// Additional copy flags:
	/// <list type="bullet">
	///   <listheader>
	///     <term>Term</term>
	///     <description>Description</description>
	///   </listheader>
	///   <item>
	///     <term>Flags</term>
	///     <description>S=save original scale, R=retain original scale</description>
	///   </item>
	///   <item>
	///     <term>Settings</term>
	///     <description>Copy UIButtonWWW.URL.</description>
	///   </item>
	/// </list>
	/// </summary>
	/// <param name="s">The UIButtonWWW to copy.</param>
	/// <param name="flags">Flags indicating what to copy.</param>
	public override void Copy(SpriteRoot s, ControlCopyFlags flags)
	{	
		// Shared fields are copied first. A source that is not a UIBtnWWW stops after that, and
		// URL is copied only when the Settings flag is set.
		base.Copy(s,flags);
		if (!(s is UIBtnWWW))
			return;

		UIBtnWWW b = (UIBtnWWW)s;
		
		if ((flags & ControlCopyFlags.Settings) == ControlCopyFlags.Settings)
		{
			URL = b.URL;	
		}

	}
	
	/// <summary>
	/// Convenience static method that creates a new web link button.
	/// </summary>
	/// <param name="name">Name to assign to the UIButtonWWW.</param>
	/// <param name="pos">Position to assign to the UIButtonWWW.</param>
	/// <returns></returns>
	public static UIBtnWWW Create(string name,Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		return (UIBtnWWW)go.AddComponent(typeof(UIBtnWWW));
	}

	/// <summary>
	/// Convenience static method that creates a new web link button.
	/// </summary>
	/// <param name="name">Name to assign to the UIButtonWWW.</param>
	/// <param name="pos">Position to assign to the UIButtonWWW.</param>
	/// <param name="rotation">Rotation to assign to the UIButtonWWW.</param>
	/// <returns></returns>
	public static UIBtnWWW Create(string name,Vector3 pos,Quaternion rotation)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.transform.rotation = rotation;
		return (UIBtnWWW)go.AddComponent(typeof(UIBtnWWW));
	}
}
