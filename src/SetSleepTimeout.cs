using UnityEngine;

public class SetSleepTimeout : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
