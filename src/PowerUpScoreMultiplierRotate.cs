/*
 * Spins the object in place about the world vertical axis at 500 degrees per second, but
 * deactivates itself in Awake, so it stays hidden until reactivated.
 */
using UnityEngine;

public class PowerUpScoreMultiplierRotate : MonoBehaviour {
	
	private Transform 	_transform;
	
	private Vector3 	_center;
	
	private float 		rotateVelocity = 500;

	// Use this for initialization
	private void Awake () {
		_transform = transform;
		gameObject.active = false;
	}
	
	// Update is called once per frame
	private void Update () {
		_transform.RotateAround(_transform.position, Vector3.up * -1, rotateVelocity * Time.deltaTime);   // in world space
	}
}
