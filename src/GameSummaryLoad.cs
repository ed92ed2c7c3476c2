/*
 * Shows the end-of-puzzle summary. ShowGameSummary shifts the HUD, waits, plays the panel's
 * tweens, then fills in the title and stars and records the result. Stars come from comparing
 * PlayerMoves with PuzzleMinMoves. The best star count for each puzzle is kept in
 * GameState.PuzzlePackButtonData and saved to PlayerPrefs as JSON keyed by pack name. Update
 * watches the tweeners started by Play and calls VexTweenComplete once none is still enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSummaryLoad : MonoBehaviour {
	
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool resetOnPlay;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay;
	public AnimationOrTween.DisableCondition disableWhenFinished;
        public bool includeChildren;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public UITweener.OnFinished onFinished;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	
    /// <summary>
    /// Tweeners started by the last Play. Non-null means Update is still waiting for them to
    /// finish.
    /// </summary>
    UITweener[] mTweens;
    int _soundToggle;
	int rewardCoins;
	int tempCoinCount;
	GameState.GameMode _currentMode;
	/// <summary>
	/// Set by FillSummaryScreen and read by AddPuzzleToButtonData, so the screen must be filled
	/// first.
	/// </summary>
	int starCount;
	private static GameSummaryLoad _instance;
	public static GameObject hud;
	/// <summary>
	/// Base position of the star sprite, captured once in Start so each summary offsets from the
	/// same point.
	/// </summary>
	Vector3 _starPos;

	// Use this for initialization
	void Start () {
		_instance = this;
		
		if (tweenTarget == null) {
			tweenTarget = gameObject;
		}
		_starPos = GameObject.Find("Panel (Game Summary)/Sprite (3star)").transform.localPosition;
	}
	
	/// <summary>
	/// Requires Start to have run so that _instance is set.
	/// </summary>
	public static void ShowGameSummary(float waitTime) {
		_instance.StartCoroutine(_instance.LoadGameSummary(waitTime));
	}
	
	public IEnumerator LoadGameSummary(float waitTime) {
		hud = GameObject.Find("Panel (HUD)");
		Vector3 pos = hud.transform.position;
		// Shifts the HUD 10 world units left before the wait. The HUD is kept in the public static
		// hud field.
		pos.x -= 10f;
		hud.transform.position = pos;

		yield return new WaitForSeconds(waitTime);
		
		// Tweens start before the frame yield, and the labels are filled one frame later.
		Play(true);
		yield return null;
		FillSummaryScreen();
		AddPuzzleToButtonData();
	}

	// Update is called once per frame
	void Update () {
        if (mTweens != null)
        {
            bool finished = true;
            // Stops at the first tweener that is still enabled. The set counts as finished only
            // when all of them are disabled.
            for (int i = 0, imax = mTweens.Length; i < imax; ++i)
            {
                UITweener tw = mTweens[i];
                if (tw.enabled)
                {
                    finished = false;
                    break;
                }
            }
            if (finished)
            {
                VexTweenComplete();
                mTweens = null;
            }
        }
		
	}
	
	/// <summary>
	/// Starts every tweener on the target, or on its children, whose tweenGroup matches, enabling
	/// the target first if allowed. If the target is disabled and the setting is anything other
	/// than EnableThenPlay, the call does nothing. Reverse flips the requested direction and Toggle
	/// ignores it.
	/// </summary>
	public void Play(bool forward)
    {
        GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;
        if (!NGUITools.GetActive(go))
        {
            if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
            NGUITools.SetActive(go, true);
        }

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

            if (playDirection == AnimationOrTween.Direction.Reverse)
                forward = !forward;

            // Run through all located tween components
            for (int i = 0, imax = mTweens.Length; i < imax; ++i)
            {
                UITweener tw = mTweens[i];

                // If the tweener's group matches, we can process it
                if (tw.tweenGroup == tweenGroup)
                {
                    // Ensure that the game object is enabled
                    if (!activated && !NGUITools.GetActive(go))
                    {
                        activated = true;
                        NGUITools.SetActive(go, true);
                    }

                    // Toggle or activate the tween component
                    if (playDirection == AnimationOrTween.Direction.Toggle) tw.Toggle();
                    else tw.Play(forward);

                    // If we were asked to reset the tweeners, do so
                    if (resetOnPlay) tw.Reset();

                    tw.onFinished = onFinished;
					
                    if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                    {
                        tw.eventReceiver = eventReceiver;
                        tw.callWhenFinished = callWhenFinished;
                    }
                }
            }
        }
    }

	void VexTweenComplete() {
	}
	
	void FillSummaryScreen() {
		// Puzzle 80 drops the Next button. Every other puzzle drops the Puzzle Pack button
		// instead.
		if (GameState.PuzzleNumber == 80) {
			GameObject.Find("Panel (Game Summary)/Button (Next)").SetActiveRecursively(false);
		} else {
			GameObject.Find("Panel (Game Summary)/Button (Puzzle Pack)").SetActiveRecursively(false);
		}
		
		int minMoves = GameState.PuzzleMinMoves;
		int playerMoves = GameState.PlayerMoves;
		Transform summaryPanel = GameObject.Find("Panel (Game Summary)").transform;
		// With min 10: 10 or fewer moves gives 3 stars, up to 12 (10 plus 20%) gives 2, and 13 or
		// more gives 1.
		if (playerMoves <= minMoves) {
			summaryPanel.Find("Summary Title").GetComponent<UILabel>().text = "Perfect";
			summaryPanel.Find("Subtitle").GetComponent<UILabel>().text = "Excellent job";
			starCount = 3;
		} else if (playerMoves <= minMoves + minMoves*0.2f) {
			summaryPanel.Find("Summary Title").GetComponent<UILabel>().text = "Good";
			summaryPanel.Find("Subtitle").GetComponent<UILabel>().text = "but not quite perfect";
			starCount = 2;
		} else {
			summaryPanel.Find("Summary Title").GetComponent<UILabel>().text = "Complete";
			summaryPanel.Find("Subtitle").GetComponent<UILabel>().text = "but you can complete it in fewer moves";
			starCount = 1;
		}
		
		// fillAmount crops the three-star sprite down to one or two stars. The sprite is also
		// shifted right from the saved base, by 36 for one star and 18 for two.
		Transform stars = summaryPanel.Find("Sprite (3star)");
		switch (starCount) {
		case 1:
			stars.GetComponent<UISprite>().fillAmount = 0.33f;
			Vector3 pos = _starPos;
			pos.x += 36;
			stars.localPosition = pos;
			
			break;
		case 2:
			stars.GetComponent<UISprite>().fillAmount = 0.66f;
			pos = _starPos;
			pos.x += 18;
			stars.localPosition = pos;
			break;
		case 3:
			stars.GetComponent<UISprite>().fillAmount = 1f;
			stars.localPosition = _starPos;
			break;
		// Any other count shows no stars, at the base position.
		default:
			stars.GetComponent<UISprite>().fillAmount = 0f;
			stars.localPosition = _starPos;
			break;
		}
	}
	
	/// <summary>
	/// Converts the global puzzle number to 20-per-page coordinates. Puzzle 45 becomes page 3,
	/// puzzle 5, and puzzle 40 becomes page 2, puzzle 20.
	/// </summary>
	void AddPuzzleToButtonData() {
		DataContracts.PuzzlePackButtonData puzzle = new DataContracts.PuzzlePackButtonData();
		puzzle.PageNumber = 1;
		puzzle.PuzzleNumber = GameState.PuzzleNumber;
		puzzle.Stars = starCount;
		while (puzzle.PuzzleNumber > 20) {
			puzzle.PageNumber++;
			puzzle.PuzzleNumber-=20;
		}
		
        DataContracts.PuzzlePackButtonData puzzleSearch = GameState.PuzzlePackButtonData.Find(p => p.PageNumber == puzzle.PageNumber && p.PuzzleNumber == puzzle.PuzzleNumber);
		
		bool saveData = false;
		
		// A new record is always saved. An existing one is updated only when the new star count is
		// higher, so replays never lower a score.
		if (puzzleSearch == null) {
			GameState.PuzzlePackButtonData.Add(puzzle);
			saveData = true;
		} else if (puzzleSearch.Stars < puzzle.Stars) {
			puzzleSearch.Stars = puzzle.Stars;
			saveData = true;
		}
		
		if (saveData) {
			// create a smaller version of the puzzle pack data, save it, with short names
			List<DataContracts.PuzzlePackButtonDataSaveVersion> puzzlePackButtonData = new List<DataContracts.PuzzlePackButtonDataSaveVersion>();
			foreach (DataContracts.PuzzlePackButtonData p in GameState.PuzzlePackButtonData) {
				DataContracts.PuzzlePackButtonDataSaveVersion pp = new DataContracts.PuzzlePackButtonDataSaveVersion();
				pp.G = p.PageNumber;
				pp.Z = p.PuzzleNumber;
				pp.S = p.Stars;
				puzzlePackButtonData.Add(pp);
			}
			// The whole list is rewritten under a key made of the pack name plus ButtonData.
			PlayerPrefs.SetString((GameState.PuzzlePackName + "ButtonData"), JsonSerializer.SerializeToString(puzzlePackButtonData));
		}
		
		
	}
}
