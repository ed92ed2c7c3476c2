/*
 * Pushes nearby game pieces away from this object. Explode first calls GameState.Explode, then
 * finds colliders with an overlap sphere of radius 4 and applies explosion force, with an upward
 * modifier of 3, to every rigidbody tagged Game Piece.
 */
using UnityEngine;

public class ForceApplication : MonoBehaviour
{
	#region Variables and Props
	
	private GameState _gameState;

	public float explosionPower = 500000.0f;
	public float radius = 4.0f;
	
	#endregion
	
    #region Standard Unity functions
	
	public void Awake()
	{
		_gameState = GameObject.Find("Game State Object").GetComponent<GameState>();	
	}
	
	#endregion
	

	
	#region Functions
	
	public void Explode()
	{
		_gameState.Explode();

		var explosionPos = transform.position;

		var colliders = Physics.OverlapSphere(explosionPos, radius);

		foreach(Collider hit in colliders)
		{
			if (hit.rigidbody && hit.tag.Equals("Game Piece"))
			{
				hit.rigidbody.AddExplosionForce(explosionPower, explosionPos, radius, 3.0f);
			}
		}
	}
	
	#endregion
}
