/*
 * Destroys its object once this particle system, its children included, is no longer alive.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

	void Update() {

		if(!particleSystem.IsAlive(true))
			Destroy(gameObject);
	}
}
