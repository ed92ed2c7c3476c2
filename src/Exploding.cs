/*
 * Activates this object's collider for half a second when Explode is called, counting down in
 * fixed steps, and raises the shared GameState.ExplosionOccuring flag.
 */
using UnityEngine;

public class Exploding : MonoBehaviour {

	#region Variables and Props

	private float _countdownTimer;
	private float _explosionDuration = 0.5f;

	#endregion


	#region Standard Unity Methods

	void FixedUpdate()
	{
		if (_countdownTimer > 0)
		{
			_countdownTimer -= Time.fixedDeltaTime;
		}
		else
		{
			collider.enabled = false;
		}
	}

	#endregion


	#region Functions

	public void Explode()
	{
		collider.enabled = true;
		_countdownTimer = _explosionDuration;
		GameState.ExplosionOccuring = true;
	}

	#endregion
}
