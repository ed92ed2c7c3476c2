/*
 * A behaviour with empty Start and Update; it does nothing at runtime.
 */
using UnityEngine;

public class SimpleLightningBoltSpot : MonoBehaviour 
{
	void Start ()
	{
	
	}
	
	void Update () 
	{
	
	}
}
