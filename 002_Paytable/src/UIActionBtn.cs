using UnityEngine;

#pragma warning disable 618
#pragma warning disable 168
#pragma warning disable 114

/// <summary>
/// The UIActionBtn is designed for quickly creating common button types.
/// It has a few capabilities of its own and mostly serves as an example for
/// designing extensions to UIButton.
/// </summary>
[AddComponentMenu("EZ GUI/Controls/Action Button")]
public class UIActionBtn : UIButton
{
	//////////////////////////////////////////////////////////////////////////////
	// methods
	//////////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Constructor: set the class type for copying purposes and initialize variables.	
	/// </summary>
	public UIActionBtn() {}

	/// <summary>
	/// Setup a pointer event to call methods in the listening objects.
	/// </summary>
	/// <param name="ptr">The pointer to test.</param>
	public override void OnInput(ref POINTER_INFO ptr)
	{
		// A deleted control drops input without calling base.
		if (deleted)
			return;
		
		// A disabled or hidden control passes input to base but leaves RayActive unchanged.
		if (!m_controlIsEnabled || IsHidden())
		{
			base.OnInput(ref ptr);
			return;
		}
				
		// Base handles the pointer first, so the ray state follows the control state it leaves.
		base.OnInput(ref ptr);

		// set RayActive to "Momentary" state where appropriate
		if (repeat)
			UIManager.instance.RayActive = controlState == CONTROL_STATE.ACTIVE ?
				UIManager.RAY_ACTIVE_STATE.Constant : // keep ray active while held
				UIManager.RAY_ACTIVE_STATE.Inactive;  // make ray inactive
		else if (ptr.evt == whenToInvoke)
			UIManager.instance.RayActive = UIManager.RAY_ACTIVE_STATE.Momentary;
	}

	/// <summary>
	/// Convenience method to create a UIActionBtn.
	/// </summary>
	/// <param name="name">The name to give the new gameobject.</param>
	/// <param name="pos">The position to give the new gameobject.</param>
	/// <returns>The new action button.</returns>
	public static UIActionBtn Create(string name,Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		// The cast holds because the component just added is of this exact type.
		return (UIActionBtn)go.AddComponent(typeof(UIActionBtn));
	}

	/// <summary>
	/// Convenience method to create a UIActionBtn.
	/// </summary>
	/// <param name="name">The name to give the new gameobject.</param>
	/// <param name="pos">The position to give the new gameobject.</param>
	/// <param name="rotation">The rotation to give the new gameobject.</param>
	/// <returns>The new action button.</returns>
	public static UIActionBtn Create(string name,Vector3 pos,Quaternion rotation)
	{
		GameObject go = new GameObject(name);
		go.transform.position = pos;
		go.transform.rotation = rotation;
		return (UIActionBtn)go.AddComponent(typeof(UIActionBtn));
	}
}
