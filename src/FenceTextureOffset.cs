/*
 * Scrolls this object's main texture sideways by Time.time times scrollSpeed plus initialOffset,
 * each physics step.
 */
using UnityEngine;

public class FenceTextureOffset : MonoBehaviour {

	public float scrollSpeed = .25f;
	public float initialOffset = 0.0f;
	
	public void FixedUpdate () {
		float offset = Time.time * scrollSpeed + initialOffset;
		renderer.material.mainTextureOffset = new Vector2 (offset, 0);
	}
}
