/*
 * Passes press, drag and scroll events from this collider to a UIDraggableCamera. The events go
 * through only while this component is enabled, its GameObject is active and a camera is set.
 * Awake resolves which camera to use, from the legacy target field if one is set, otherwise from
 * the nearest parent.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a UI collider makes it so you can mouse-drag and mouse-wheel manipulate the specified camera.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Drag Camera")]
[ExecuteInEditMode]
public class UIDragCamera : IgnoreTimeScale
{
	/// <summary>
	/// Target camera to be rotated.
	/// </summary>

	public UIDraggableCamera draggableCamera;

	// COMPATIBILITY
	[HideInInspector][SerializeField] Component target;

	void Awake ()
	{
		// COMPATIBILITY: Legacy functionality
		if (target != null)
		{
			// If the legacy target's object has no UIDraggableCamera, one is added to it. Because
			// of ExecuteInEditMode, this can also happen in the editor.
			if (draggableCamera == null)
			{
				draggableCamera = target.GetComponent<UIDraggableCamera>();

				if (draggableCamera == null)
					draggableCamera = target.gameObject.AddComponent<UIDraggableCamera>();
			}
			// Clearing target means this migration runs only once, and later Awakes go straight to
			// the other branch.
			target = null;
		}
		else if (draggableCamera == null)
			draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
	}

	void OnPress (bool isPressed)
	{
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null) draggableCamera.Press(isPressed);
	}

	void OnDrag (Vector2 delta) { if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null) draggableCamera.Drag(delta); }
	void OnScroll (float delta) { if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null) draggableCamera.Scroll(delta); }
}
