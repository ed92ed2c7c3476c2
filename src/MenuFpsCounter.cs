/*
 * Measures frame rate and raises a low-fps flag for the menu. Awake stores the instance behind the
 * static `CurrentFPS` and caps the target frame rate at 40. Update averages per-frame rates
 * (timeScale/deltaTime) over intervals. A coroutine samples that value every half second and sets
 * `FPSBelowThreshold` from the count of low samples.
 */
using UnityEngine;
using System.Collections;

public class MenuFpsCounter : MonoBehaviour
{
	private float fps = 15.0F; 
    public float updateInterval = 1.0f;
    private float timeleft = 1.0f; 
    private float accum = 0; 
    private int frames = 0; 
    /// <summary>
    /// Starting at 0.5 offsets the second counter's intervals. With a one-second interval, `fps` is
    /// refreshed roughly every half second: at 0.5 s, 1 s, 1.5 s and so on.
    /// </summary>
    private float timeleft2 = 0.5f; 
    private float accum2 = 0; 
    private int frames2 = 0;
	
	private static MenuFpsCounter mInstance;
    public static float CurrentFPS{
    	get{
    		return mInstance.fps;
    	}
    	set{
    		
    	}
    }
	
	public static bool FPSBelowThreshold {
		get;
		set;
	}
	
	public void Awake () {
		mInstance = this;
		Application.targetFrameRate = 40;
	}
	
	// Use this for initialization
	void Start () 
    { 
        timeleft = this.updateInterval; 
		
		StartCoroutine(CheckFPS());
    } 

    // Update is called once per frame
    void Update () 
    { 
        timeleft -= Time.deltaTime; 
        // Each frame adds its own rate, for example 50 for a 0.02 s frame at timeScale 1. A paused
        // timeScale of 0 adds nothing, so pauses pull the average toward zero.
        accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0; 
        frames++; 
     
        // Interval ended - store the average and start new interval 
        if (timeleft <= 0) 
        { 
            // The average of per-frame rates: frames of 0.02 s and 0.04 s give (50+25)/2 = 37.5.
            fps = (accum/frames); 
            timeleft = this.updateInterval; 
            accum = 0.0f; 
            frames = 0;
        } 
     
        // Extra FPS counter for higher precision 
        timeleft2 -= Time.deltaTime; 
        accum2 += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0; 
        frames2++; 
     
        // Interval ended - store the average and start new interval 
        if (timeleft2 <= 0)
        {     
            fps = (accum2/frames2);
            timeleft2 = this.updateInterval; 
            accum2 = 0.0f; 
            frames2 = 0; 
        }
    } 
	
	IEnumerator CheckFPS() {
		int loopCount = 6;
		int loop = 0;
		float threshold = 27f;
		int countThreshold = 6;
		int countBelowThreshold = 0;
		
		//initial timeout to give fps time to stabilize
		yield return new WaitForSeconds(2);
		
		while(true) {	
			yield return new WaitForSeconds(2);
			
			// Six samples half a second apart. A sample counts as low when `CurrentFPS` is under
			// 27.
			while( loop < loopCount ) {
				if( CurrentFPS < threshold ) {
					countBelowThreshold++;
				}
				loop++;
				yield return new WaitForSeconds(0.5f);
			}
			
			if( countBelowThreshold >= countThreshold ) {
				FPSBelowThreshold = true;
			} else {
				FPSBelowThreshold = false;
			}
			
			// Counters are cleared so each cycle is judged only on its own samples.
			loop = 0;
			countBelowThreshold=0;
		}
	}
}
