/*
 * Fills the object pool once at startup with explosion effects and a score HUD pop-up. All are
 * created 2000 units along z from the black hole prefab's position and parented under this object.
 */
using UnityEngine;

[RequireComponent (typeof (RunGameBoardUserFunctions))]
public class PreSpawnObjects : MonoBehaviour
{
	#region Variables

	public GameObject powerUpScoreMultiplierHUDPopPrefab;

	#endregion

	#region Code

	void Start()
	{
		CreateExplosions();
	}

	//pre-spawn explosion objects into the object pool
	private void CreateExplosions()
	{
		// Every prefab except the HUD pop comes from static fields on RunGameBoardObjects, which
		// must already be assigned when Start runs.
		Vector3 position = RunGameBoardObjects.blackHolePrefab.transform.position;
		position.z += 2000f;

		// create mega explosion
		GameObject go = ObjectPoolManager.CreatePooled(RunGameBoardObjects.bombBlockExplosionPrefab, position, Quaternion.identity);
		go.transform.parent = transform;

		// create 20 2x explosions
		for (int i = 0; i < 20; i++)
		{
			go = ObjectPoolManager.CreatePooled(RunGameBoardObjects.twoXExplosionPrefab, position, Quaternion.identity);
			go.transform.parent = transform;
		}

		// create 9 normal explosions
		for (int i = 0; i < 9; i++)
		{
			go = ObjectPoolManager.CreatePooled(RunGameBoardObjects.explosionPrefab, position, Quaternion.identity);
			go.transform.parent = transform;
		}

		// create real time score HUD Pop
		GameObject hudPop = ObjectPoolManager.CreatePooled(powerUpScoreMultiplierHUDPopPrefab, position, Quaternion.identity);
		hudPop.transform.parent = transform;
	}

	#endregion
}
