/*
 * Makes a sibling UICheckbox switch the target component's enabled flag, optionally inverted. When
 * a checkbox is present, Start subscribes to its onStateChange. It then sets mUsingDelegates so
 * that the OnActivate path, which is reached by name as a Unity message, is ignored and the state
 * is not applied twice.
 */
using UnityEngine;

/// <summary>
/// This script, when added alongside a UICheckbox, makes it so that the UICheckbox toggles to active or inactive another component when clicked.
/// It's useful if you want to have a behavior that is specific to one checkbox.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Checkbox Controlled Component")]
public class UICheckboxControlledComponent : MonoBehaviour
{
	/// <summary>
	/// Component that will be given the Behaviour.enabled parameter.
	/// </summary>

	public MonoBehaviour target;

	/// <summary>
	/// If checked, the target's active state will simply be opposite of everything.
	/// </summary>

	public bool inverse = false;

	bool mUsingDelegates = false;

	void Start ()
	{
		UICheckbox c = GetComponent<UICheckbox>();

		if (c != null)
		{
			mUsingDelegates = true;
			c.onStateChange += OnActivateDelegate;
		}
	}

	void OnActivateDelegate (bool isActive)
	{
		// Disabling this component stops the forwarding. With inverse set, a checked state of true
		// turns the target off.
		if (enabled && target != null)
			target.enabled = inverse ? !isActive : isActive;
	}

	void OnActivate (bool isActive)
	{
		if (!mUsingDelegates)
			OnActivateDelegate(isActive);
	}
}
