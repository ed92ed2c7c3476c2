/*
 * Runs the main-menu start-up. On the first load it covers the menu with the splash object while
 * it applies the saved sound, background material, menu setup, quality level and background. It
 * yields a frame between steps and waits for the quality change to finish. Afterwards it puts the
 * splash back, waits, plays the intro tweens on `tweenTarget` and switches the music. Play gathers
 * the tweeners into `mTweens`, and Update polls that array until none is enabled, then calls
 * `VexTweenComplete` once and clears it. Settings come from the PlayerPrefs keys TransMenu,
 * VisualQuality, ActiveBackground and SoundToggle.
 */
using UnityEngine;
using System.Collections;

public class MenuLoad : MonoBehaviour {
	
	public GameObject spashScreen;
	
	/// <summary>
	/// Material put on every object named "Background Panel" when TransMenu is "N".
	/// </summary>
	public Material menuBGSimple;
	
	#region UITweener - Copied from UIPlayTween
	/// <summary>
    /// Which tweens will be affected.
    /// </summary>

    public GameObject tweenTarget;
    /// <summary>
    /// Only tweeners whose `tweenGroup` equals this value are played by Play.
    /// </summary>
    public int tweenGroup = 0;

    /// <summary>
    /// Direction to play the animation in.
    /// </summary>

    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;

    /// <summary>
    /// Whether the tweeners will be reset to the start of the animation when played.
    /// </summary>

    public bool resetOnPlay = false;

    /// <summary>
    /// Whether the tweener's state will be restored when the animation finishes.
    /// </summary>

    public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;

    /// <summary>
    /// Whether the target game object will be disabled when the animation finishes.
    /// </summary>

    public AnimationOrTween.DisableCondition disableWhenFinished =  AnimationOrTween.DisableCondition.DoNotDisable;

    /// <summary>
    /// Whether the children will be considered when searching for tweeners.
    /// </summary>

    public bool includeChildren = false;

    /// <summary>
    /// Object to notify when the tween finishes
    /// </summary>
    
    public GameObject eventReceiver;

    /// <summary>
    /// Function to call when the tween finishes
    /// </summary>
    
    public string callWhenFinished;

    /// <summary>
    /// Custom on-finished delegate.
    /// </summary>

    public UITweener.OnFinished onFinished;
    
    /// <summary>
    /// Non-null only between Play and the frame Update finds every tweener finished. Update polls
    /// it only in that window.
    /// </summary>
    UITweener[] mTweens = null;
	#endregion //UITweener
	
	void Start () {
		
		// Must be set before `LoadMainMenu` calls Play, which falls back to this object in the
		// same way.
		if (tweenTarget == null) tweenTarget = gameObject;
		// A one-second pause after set-up, and initialLoad true so all saved settings are applied.
		StartCoroutine(LoadMainMenu(1.0f, true));
	}
	
	public IEnumerator LoadMainMenu ( float waitTime, bool initialLoad ) {		
		 
		
		//save home position since tween will remove it
		Vector3 splashHomePosition = spashScreen.transform.position;
		
		if(initialLoad){
			
			// Parks the splash on this object so it hides the menu while the settings below change
			// it.
			spashScreen.transform.position = transform.position;
			
			SetSound();
			
			// Yielding a frame between steps lets the screen update before the next change.
			yield return null;
			
			SetMenuBackground();
			
			ButtonEvents.MenuSetup();
			
			yield return null;
			
			// Blocks until the quality coroutine finishes, including its label changes.
			yield return StartCoroutine(SetGameQuality());
			
			yield return null;
			
			
			SetBackground();
			
			
			yield return null;
			
		}else{
			// Later loads skip all saved-setting steps and only re-run the menu setup.
			ButtonEvents.MenuSetup();
		}//end if initialLoad
		
		// The splash returns home before the wait, so the menu is visible during waitTime.
		spashScreen.transform.position=splashHomePosition;
		yield return new WaitForSeconds(waitTime);
		
		// Plays forward (or backward when playDirection is Reverse), then Update begins polling
		// for completion.
		Play(true);
		
		ChangeMusic.ChangeMusicTrack(ChangeMusic.MusicFromTo.fromGameToMain);
		
	}//end LoadMainMenu
	
	private void Update () {
			
		
		//check the statment only if the tween object exist
		if(mTweens != null ){
        	bool done = true;
        	// Every gathered tweener is checked, not only the ones in tweenGroup, so an enabled
        	// tweener from another group keeps completion pending. An empty array counts as done
        	// at once.
        	for (int i = 0, imax = mTweens.Length; i < imax; ++i)
        	{	
        		UITweener twn = mTweens[i];
       		 	if (twn.enabled)
       		 	{
                	done = false;
                    break;
            	}
			}
			
			if (done){
				// Clearing `mTweens` afterwards makes this call happen only once per Play.
				VexTweenComplete();
				//clear up tween temp list
				mTweens = null;			
			}
		}
	}//end Update
	
	public void Play (bool forward)
    {
    	//local object to prevent conflict with global object
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;

        // A disabled target is skipped unless ifDisabledOnPlay is EnableThenPlay, in which case it
        // is activated first.
        if (!NGUITools.GetActive(go))
        {
            // If the object is disabled, don't do anything
            if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;

            // Enable the game object before tweening
            NGUITools.SetActive(go, true);
        }

        // Gather the tweening components
        mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();

        if (mTweens.Length == 0)
        {
            // No tweeners found -- should we disable the object?
            if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
                NGUITools.SetActive(tweenTarget, false);
        }
        else
        {
            bool activated = false;

            // Reverse flips the requested direction, so Play(true) runs the tweens backward.
            if (playDirection == AnimationOrTween.Direction.Reverse)
                forward = !forward;

            // Run through all located tween components
            for (int i = 0, imax = mTweens.Length; i < imax; ++i)
            {
                UITweener tw = mTweens[i];

                // If the tweener's group matches, we can process it
                if (tw.tweenGroup == tweenGroup)
                {
                    // Ensure that the game objects are enabled
                    if (!activated && !NGUITools.GetActive(go))
                    {
                        activated = true;
                        NGUITools.SetActive(go, true);
                    }

                    // Toggle or activate the tween component
                    if (playDirection == AnimationOrTween.Direction.Toggle)
					{
                        // Toggle ignores forward and lets each tweener reverse its current
                        // direction.
                        tw.Toggle();
					}
                    else tw.Play(forward);

                    // If we were supposed to reset the tweeners, do so
                    if (resetOnPlay) tw.Reset();

                    // Use the callback specified on the panel
                    tw.onFinished = onFinished;

                    // If we have a specific object expecting the callback, use it
                    if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                    {
                        // Set only when both the receiver and a method name are given; otherwise
                        // the tweener keeps its previous receiver.
                        tw.eventReceiver = eventReceiver;
                        tw.callWhenFinished = callWhenFinished;
                    }
                }
            }
        }
    }//end Play
	
	private void VexTweenComplete () {
				
		
	}
		
	private void SetMenuBackground () {
		// A missing TransMenu key, or any value other than "N", leaves every material unchanged.
		if (PlayerPrefs.HasKey("TransMenu")) { 
			if ( PlayerPrefs.GetString("TransMenu") == "N") {
			
			
				//all scenes - runs first on load
				Transform[] descendants = GetComponentsInChildren<Transform>();
				// Searches this object's hierarchy, "Panel (HUD)" and the Label Vex Holder panel.
				// The two named objects must exist, because GameObject.Find returns null when
				// nothing matches.
				foreach (Transform trans in descendants) {
					//found the background render panel so change the material
					if( trans.name == "Background Panel"){
						trans.gameObject.renderer.material = menuBGSimple;
					}
				}
	
				//all scenes
				descendants = GameObject.Find("Panel (HUD)").GetComponentsInChildren<Transform>();
				foreach (Transform trans in descendants) {
					//found the background render panel so change the material
					if( trans.name == "Background Panel"){
						trans.gameObject.renderer.material = menuBGSimple;
					}
				}
				
				//main and puzzle select
				descendants = GameObject.Find("Label Vex Holder/Label Offset/Panel").GetComponentsInChildren<Transform>();
				foreach (Transform trans in descendants) {
					//found the background render panel so change the material
					if( trans.name == "Background Panel"){
						trans.gameObject.renderer.material = menuBGSimple;
					}
				}
			}
		}
	}
	
	private IEnumerator SetGameQuality() {
		
		// Without a saved VisualQuality the current level is kept.
		if ( PlayerPrefs.HasKey("VisualQuality") ) {
			
			
			
			// The switch happens only when the levels differ, for example a saved 2 while the
			// current level is 5.
			if( PlayerPrefs.GetInt("VisualQuality") != QualitySettings.GetQualityLevel() ){
				
				spashScreen.transform.FindChild("Label Top").GetComponent<UILabel>().text = "Loading Custom Quality Settings";
				spashScreen.transform.FindChild("Label Bottom").GetComponent<UILabel>().text = "Please wait. This may take some time.";
	
				// One frame is yielded so the new splash text can show before the quality change
				// runs.
				yield return null;
				
				QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("VisualQuality"));
				
				// The default splash text is restored once the level is applied.
				spashScreen.transform.FindChild("Label Top").GetComponent<UILabel>().text = "LOADING";
				spashScreen.transform.FindChild("Label Bottom").GetComponent<UILabel>().text = "PLEASE WAIT";
			}
			
		}
	}//end SetGameQuality
	
	private void SetBackground () {
		if ( PlayerPrefs.HasKey("ActiveBackground")) {
			// Needs the key, a "Background Camera" in the scene and the value "N" before the
			// background is set to "none"; any other value leaves it as it is.
			if(GameObject.Find("Background Camera")!=null){
				if(PlayerPrefs.GetString("ActiveBackground")=="N"){
					BackgroundController.SetBackground("none");
				}
			}
		}
	}//end SetBackground
	
	private void SetSound () {
		// 0 or a missing key means full volume; any other stored value mutes all audio.
		if ( PlayerPrefs.GetInt("SoundToggle", 0) == 0 ) {
			AudioListener.volume = 1f;
		} else {
			AudioListener.volume = 0f;
		}
	}//end SetSound
	
		
}//end MenuLoad
