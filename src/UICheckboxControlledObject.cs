/*
 * When the checkbox reports a state, sets the target GameObject active or inactive, optionally
 * inverted. It then refreshes the nearest parent UIPanel so the panel updates its widgets.
 * OnEnable applies the checkbox's current state straight away, so the target agrees with it before
 * any click.
 */
using UnityEngine;

/// <summary>
/// This script, when added alongside a UICheckbox, makes it so that the UICheckbox toggles to active or inactive another game object when clicked.
/// It's useful if you want to have a behavior that is specific to one checkbox.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Checkbox Controlled Object")]
public class UICheckboxControlledObject : MonoBehaviour
{
	/// <summary>
	/// Game object that should receive SetActiveRecursively commands.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// If checked, the target's active state will simply be opposite of everything.
	/// </summary>

	public bool inverse = false;

	void OnEnable ()
	{
		UICheckbox c = GetComponent<UICheckbox>();
		if (c != null) OnActivate(c.isChecked);
	}

	void OnActivate (bool isActive)
	{
		if (target != null)
		{
			NGUITools.SetActive(target, inverse ? !isActive : isActive);

			// The search starts from the target, not from this object, so the panel refreshed is
			// the one that holds the toggled object.
			UIPanel panel = NGUITools.FindInParents<UIPanel>(target);

			if (panel != null)
				panel.Refresh();
		}
	}
}
