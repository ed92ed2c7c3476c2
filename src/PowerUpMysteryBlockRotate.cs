/*
 * Spins the object in place about the world vertical axis at 800 degrees per second, scaled by
 * frame time, using the transform cached in Awake.
 */
using UnityEngine;

public class PowerUpMysteryBlockRotate : MonoBehaviour {
	
	private Transform 	_transform;
	
	private Vector3 	_center;
	
	private float 		rotateVelocity = 800;

	// Use this for initialization
	private void Awake () {
		_transform = transform;
	}
	
	// Update is called once per frame
	private void Update () {
		_transform.RotateAround(_transform.position, Vector3.up * -1, rotateVelocity * Time.deltaTime);   // in world space
	}
}
