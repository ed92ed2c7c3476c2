/*
 * Spawns a randomly picked pooled effect prefab at a given position, through a static entry point
 * that relies on Awake having already stored an instance.
 */
using UnityEngine;

public class LastBlockSelectedEffect : MonoBehaviour
{
	public Transform[] effectPrefabs;
	
	private static LastBlockSelectedEffect _instance;
	
	public void Awake()
	{
		_instance = this;
	}
	
	public void Start()
	{
		
	}
	
	//Static method for use with game code
	public static void SelectedBlockEffect(Vector3 position)
	{
		_instance.RunSelectedBlockEffect(position);
	}
	
	//Instantiate Random Effect
	private void RunSelectedBlockEffect(Vector3 position)
	{
		if(effectPrefabs.Length > 0)
		{
			// The integer overload of Random.Range excludes its upper bound, so the index always
			// stays inside the array.
			int randomIndex = Random.Range(0, effectPrefabs.Length);
			
			ObjectPoolManager.CreatePooled(effectPrefabs[randomIndex].gameObject, position, Quaternion.identity);
		}
	}
	
	
}
