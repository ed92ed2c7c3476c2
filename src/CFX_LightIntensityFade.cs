/*
 * Fades the light to finalIntensity over duration seconds after an optional delay, then can
 * destroy its object.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class CFX_LightIntensityFade : MonoBehaviour 
{
	public float duration = 1f;
	public float delay;
	public float finalIntensity;
	private float baseIntensity;
	public bool autodestruct;
	private float lifetime;

	void Start () 
	{
		baseIntensity = light.intensity;
		if(delay>0)
			light.enabled=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(delay>0)
		{
			delay-=Time.deltaTime;
			if(delay<=0)
				light.enabled=true;
			
			return;
		}
		
		if(lifetime/duration<1)
		{
			// With base 8, final 0, duration 1 and lifetime 0.25, the intensity is 6.
			light.intensity = Mathf.Lerp(baseIntensity, finalIntensity, lifetime/duration);
			lifetime+= Time.deltaTime;
		}
		else
		{
			if(autodestruct)
				Destroy(gameObject);
		}		
	}
}
