/*
 * Shows a frame-rate box near the bottom-right corner of the screen, averaging per-frame rates
 * over intervals of about one second measured in real time.
 */
using UnityEngine;

public class FPSCounterZ : MonoBehaviour
{
	private float updateInterval = 1.0f;
	
	private float accum;
	private int frames;
	private float timeleft;
	private double lastSample;
	
	/// <summary>
	/// This value is shown until the first interval completes.
	/// </summary>
	private float fps = 15.0f;
	
	private int   gotIntervals;
	
	private Rect _rect;
	
	// Use this for initialization
	void Start()
	{
		timeleft = updateInterval;  
		lastSample = Time.realtimeSinceStartup;
		
		_rect = new Rect(Screen.width - 220, Screen.height - 40, 180, 20);
		
	}
	
	// Update is called once per frame
	void Update()
	{
		frames++;
		double now = Time.realtimeSinceStartup;
		double interval = now - lastSample;
    	
     	lastSample = now;
     	timeleft -= (float)interval;
     	// Averages instantaneous rates (1 / frame time) rather than dividing the frame count by
     	// elapsed time. For example, frames of 0.01 s and 0.03 s give (100 + 33.3) / 2 ≈ 66.7 fps.
     	accum += (1.0f / (float)interval);
	  	
    	if( timeleft <= 0.0 )
    	{
			fps = (accum / frames);
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
			++gotIntervals;
		}
	}
      
      
    
    private float GetFPS()
    {
    	return fps;
    }
	
	
	  
    private bool HasFPS()
    {
    	return gotIntervals > 2;
    }
	
	
	
	private void OnGUI()
	{
		GUI.Box(_rect, fps.ToString("f2") + " fps");
	}
}
