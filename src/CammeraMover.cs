/*
 * Slides the camera along z between a menu position and a play position whenever
 * GameState.CurrentGameMode changes, and moves a background camera in step. Update watches the
 * mode, picks the goal and starts one MoveCamera coroutine. DeactivateItems and ActivateItems hide
 * or show menu objects, and both wait until the countdown armed by StartTimer has run out.
 * SetOutline shows or hides the game outline object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CammeraMover : MonoBehaviour
{
	public float MenuPos;
    /// <summary>
    /// Base z for the play view; Start shifts it by screen aspect before any move, so an aspect of
    /// 0.66 gives the base plus 4.
    /// </summary>
    public float GamePos;
    public float SnapThreshold = 0.2f;
    public float LerpMoveInterval = 0.02f;

	/// <summary>
	/// Countdown in seconds set by StartTimer; both item coroutines wait until it drops to zero or
	/// below.
	/// </summary>
	private float _timer;
    public float TurnOffItemsAfter = 3;
	private List<GameObject> _itemsToTurnOffAtGameStart = new List<GameObject>();
    private List<GameObject> _itemsToTurnOffAtGameEnd = new List<GameObject>();
	public float aspect;
    private float goalPos;
    private GameState.GameMode _lastGameMode;
    private bool _cameraAtPosition;
    private int _cameraMoves;
	private Transform backgroundCamera;
	
	private Transform _vectorGameOutline;
	
    private void Start()
    {
        // Starting from the current z means the first Update's move, set off by the default false
        // _cameraAtPosition, keeps z where it is.
        goalPos = transform.position.z;

		_itemsToTurnOffAtGameStart.Add(GameObject.Find("MainMenu_BG"));
		_itemsToTurnOffAtGameStart.Add(GameObject.Find("GameCamPrefab/ColliderFront"));
	
		_lastGameMode = GameState.GameMode.MainMenu;
		StartCoroutine(SetOutline(false, 0.5f));
		
		if (GameObject.Find("Background/Background Camera"))
		{
			backgroundCamera = GameObject.Find("Background/Background Camera").transform;
		}
		
		//adjust gamepos for smaller devices
		aspect = Camera.main.aspect;
		// Ranges are checked in order, so an aspect of 0.55 takes only the first branch and gives
		// GamePos minus 5.
		if (aspect < 0.6f)
		{
			GamePos -= 5f;
		}
		else if (aspect < 0.63f)
		{
			GamePos += 2f;
		}
		else if (aspect < 0.68f)
		{
			GamePos += 4f;
		}
		else if (aspect > 0.68f && aspect < 0.74f)
		{
			GamePos += 4f;
		}
		else if (aspect >= 0.74f)
		{
			GamePos += 4f;
		}
    }

    private void Update()
    {
		if (_timer > 0)
		{
			_timer -= Time.deltaTime;
		}

        // Acts only when the mode changes, so the switch runs once per transition; Pause leaves
        // the goal and the items as they are.
        if (_lastGameMode != GameState.CurrentGameMode)
        {
            _lastGameMode = GameState.CurrentGameMode;
            switch (GameState.CurrentGameMode)
            {
                case GameState.GameMode.MainMenu:
                    goalPos = MenuPos;
                    _cameraAtPosition = false;
                    StartCoroutine(ActivateItems());
					StartCoroutine(SetOutline(false, 0));
                    break;
                case GameState.GameMode.Pause:
                    break;
                case GameState.GameMode.Timed:
                case GameState.GameMode.Freeplay:
                case GameState.GameMode.Arcade:
                case GameState.GameMode.Puzzle:
                    goalPos = GamePos;
                    _cameraAtPosition = false;
                    StartCoroutine(DeactivateItems());
					StartCoroutine(SetOutline(true, 0));
                    break;
            }
        }

        // The flag is set when the coroutine starts, not when the camera arrives; a mode change
        // during a move starts another MoveCamera, which ends the one still running.
        if (!_cameraAtPosition)
        {
            StartCoroutine(MoveCamera());
            _cameraAtPosition = true;
        }
    }

    public void StartTimer()
    {
        _timer = TurnOffItemsAfter;
    }
	
	IEnumerator DeactivateItems()
	{
		// Waits out StartTimer's countdown, then acts only if the first listed item exists and is
		// still active.
		while (_timer > 0)
		{
			yield return null;
		}
				
		if (_itemsToTurnOffAtGameStart[0] != null)
		{
			if (_itemsToTurnOffAtGameStart[0].active)
			{
	            if (GameState.CurrentGameMode == GameState.GameMode.Puzzle)
	            {
	                foreach (GameObject item in _itemsToTurnOffAtGameStart)
	                {
	                    // In Puzzle mode any item named nGUIHome is left active.
	                    if (item != null && item.name != "nGUIHome")
	                    {
	                       item.SetActiveRecursively(false);
	                    }
	                }
	            }
	            else
	            {
					foreach (GameObject item in _itemsToTurnOffAtGameStart)
	                {
	                    if (item != null)
	                    {
	                       item.SetActiveRecursively(false);
	                    }
	                }
	            }
			}
		}
	}
	
	IEnumerator ActivateItems()
    {
        while (_timer > 0)
        {
            yield return null;
        }

        foreach (GameObject item in _itemsToTurnOffAtGameStart)
        {
            if (item != null)
            {
                item.SetActiveRecursively(true);
            }
        }

        foreach (GameObject g in _itemsToTurnOffAtGameEnd)
        {
            g.SetActiveRecursively(false);
        }
    }
    IEnumerator MoveCamera()
    {
        // The move lasts 0.75 s: time counts down and Lerp runs from start at t = 1 to goal at t =
        // 0. After 0.375 s t is 0.5, halfway; once time passes zero, Lerp clamps t to 0, lands
        // exactly on the goal and ends the loop.
        float time = 0.75f;
        float originalTime = time;
        int move = ++_cameraMoves;

        Vector3 startPosition = transform.position;
        Vector3 goalPosition = new Vector3(transform.position.x, transform.position.y, goalPos);
		
		// On aspects above 0.63 the play view also sits 0.9 higher in y, and a return to the menu
		// drops y by 0.9 unless the camera already matches the goal.
		if (aspect >= 0.74f)
		{
			if (goalPos != MenuPos)
			{
				goalPosition.y += 0.9f;
			}
			else if (transform.position != goalPosition)
			{
				goalPosition.y -= 0.9f;
			}
		}
		else if (aspect > 0.63f && aspect < 0.74f)
		{
			if (goalPos != MenuPos)
			{
				goalPosition.y += 0.9f;
			}
			else if (transform.position != goalPosition)
			{
				goalPosition.y -= 0.9f;
			}
		}
		Vector3 bgStartPos = Vector3.zero;
		Vector3 bgGoalPos = Vector3.zero;
		
		if (backgroundCamera != null)
		{
			bgStartPos = backgroundCamera.position;
			bgGoalPos = new Vector3(backgroundCamera.position.x, backgroundCamera.position.y, goalPos);
		}

        while (transform.position != goalPosition && move == _cameraMoves)
        {
            time -= Time.deltaTime;
            transform.position = Vector3.Lerp(goalPosition, startPosition, time / originalTime);
			
			if (backgroundCamera != null)
			{
				backgroundCamera.position = Vector3.Lerp(bgGoalPos, bgStartPos, time / originalTime);
			}

            yield return null;
        }
    }
	
	IEnumerator SetOutline(bool turnOn, float waitTime)
	{
		if (waitTime > 0)
		{
			yield return new WaitForSeconds(waitTime);
		}
		
		
		// The outline is found by name once it exists and cached for later calls.
		if (_vectorGameOutline == null)
		{
			if (GameObject.Find("Vector Game Outline") == null) yield break;
			 _vectorGameOutline = GameObject.Find("Vector Game Outline").transform;
		}
		
		if (turnOn)
		{
			_vectorGameOutline.gameObject.SetActiveRecursively(true);
		}
		else
		{
			_vectorGameOutline.gameObject.SetActiveRecursively(false);
		}
	}
	

}
