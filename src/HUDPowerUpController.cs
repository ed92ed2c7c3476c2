/*
 * Drives the HUD bar of power-up slots. LoadPowerUps fills one slot per spot from
 * GameState.SelectedConsumableItems and spawns each slot's pooled model. Clicking a filled slot
 * starts the matching board power-up, then waits for GameState.ConsumePowerUp to leave Waiting. On
 * success the slot's item and model are removed, and later models slide one slot left over half a
 * second. ConsumePowerUp also acts as a lock: clicks need Complete, and every consume ends by
 * setting it back to Complete. The static methods forward to the single instance stored in Awake.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DataContracts;

public class HUDPowerUpController : MonoBehaviour {

	private static HUDPowerUpController _instance;

	public GameObject[] powerUpSpots;
	public GameObject[] powerUpPrefabs;

	private List<HUDPowerUp> _HUDPowerUps = new List<HUDPowerUp>();

	private Transform _gameBoard;

	public void Awake()
	{
		_instance = this;
	}
	
	public void Start()
	{
		_gameBoard = GameObject.Find("Game Board").transform;
	}
	
	public static void LoadPowerUps()
	{
		_instance.LoadPowerUpSpots();
	}
	
	public static void ClearPowerUps()
	{
		_instance.ClearPowerUpSpots();
	}

	public static void ResetPowerups()
	{
		_instance.ResetPowerupSpots();
	}

	public void OnDisable()
	{
		ResetPowerupSpots();
	}

	public void Powerup1_Click()
	{
		// Needs LoadPowerUps to have built the slot list, since the slot is indexed directly.
		// Clicks are ignored while pieces move, while another power-up is in progress, when the
		// slot is empty, and in solve mode.
		if(GameState.CurrentMovementSituation != GameState.MovementSituation.None &&
		   GameState.ConsumePowerUp == ConsumePowerUpState.Complete &&
		   _HUDPowerUps[0].Consumable != null &&
		   !GameState.GameSolveMode)
		{
			ExecutePowerUp(_HUDPowerUps[0]);
			StartCoroutine(ConsumePowerUp(_HUDPowerUps[0]));
		}
	}

	public void Powerup2_Click()
	{
		if(GameState.CurrentMovementSituation != GameState.MovementSituation.None &&
		   GameState.ConsumePowerUp == ConsumePowerUpState.Complete &&
		   _HUDPowerUps[1].Consumable != null &&
		   !GameState.GameSolveMode)
		{
			ExecutePowerUp(_HUDPowerUps[1]);
			StartCoroutine(ConsumePowerUp(_HUDPowerUps[1]));
		}
	}

	public void Powerup3_Click()
	{
		if(GameState.CurrentMovementSituation != GameState.MovementSituation.None &&
		   GameState.ConsumePowerUp == ConsumePowerUpState.Complete &&
		   _HUDPowerUps[2].Consumable != null &&
		   !GameState.GameSolveMode)
		{
			ExecutePowerUp(_HUDPowerUps[2]);
			StartCoroutine(ConsumePowerUp(_HUDPowerUps[2]));
		}
	}

	public static void SolvePuzzleConsumePowerup(string powerUpName)
	{
		// Consumes the named item without running its effect, since ExecutePowerUp is not called;
		// the first slot whose item has that name is used.
		var powerUpConsume = _instance._HUDPowerUps.Find(p => p.Consumable != null && p.Consumable.Name == powerUpName);
		_instance.StartCoroutine(_instance.ConsumePowerUp(powerUpConsume));
	}

	#region PrivateStuff

	private void ResetPowerupSpots()
	{
		foreach(var pu in _HUDPowerUps)
		{
			if(pu.PowerUpPiece != null)
			{
				ObjectPoolManager.DestroyPooled(pu.PowerUpPiece.gameObject);
			}
		}

		_HUDPowerUps.Clear();
		GameState.SelectedConsumableItems.Clear();
		GameState.ConsumePowerUp = ConsumePowerUpState.Waiting;
	}
	
	private void ClearPowerUpSpots()
	{
		foreach(var spot in powerUpSpots)
		{
			// GetComponentsInChildren includes the holder's own transform, so the holder is
			// skipped by name and only its children are destroyed.
			var transformList = spot.transform.FindChild("Powerup Holder").GetComponentsInChildren<Transform>();
			
			foreach(Transform t in transformList)
			{
				if(t.name != "Powerup Holder")
				{
					Destroy(t.gameObject);
				}
			}
		}
		
		_HUDPowerUps.Clear();
		
		GameState.SelectedConsumableItems.Clear();
	}

	private void LoadPowerUpSpots()
	{
		_HUDPowerUps.Clear();
		
		// Creates one entry per spot up to GameState.MaxPowerUpCount, so powerUpSpots needs at
		// least that many elements; items fill from slot 0 and any later slots stay empty.
		for (int i = 0; i < GameState.MaxPowerUpCount; i++)
		{
			HUDPowerUp hudPowerUp = new HUDPowerUp();
			hudPowerUp.PowerUpSpot = powerUpSpots[i].transform;
			hudPowerUp.PowerUpBlock = powerUpSpots[i].transform.FindChild("Powerup Holder");
			hudPowerUp.AtSpot = true;
			
			if (i < GameState.SelectedConsumableItems.Count)
			{     
				hudPowerUp.Consumable = GameState.SelectedConsumableItems[i];
			}
			else
			{
				hudPowerUp.Consumable = null;
			}
			
			_HUDPowerUps.Add(hudPowerUp);
		}
		
		foreach (var hudPowerUp in _HUDPowerUps)
		{
			if (hudPowerUp.Consumable != null)
			{
				var powerUpPiece = new PowerUpPiece();
				
				foreach (var prefab in powerUpPrefabs)
				{
					// Prefabs are matched to the item by exact name; if several share a name, the
					// last match is kept.
					if (prefab.name == hudPowerUp.Consumable.Name)
					{
						powerUpPiece.transform = prefab.transform;
						powerUpPiece.name = prefab.name;
					}
				}
				
				GameObject newBlock = ObjectPoolManager.CreatePooled(powerUpPiece.transform.gameObject, 
				                                                   hudPowerUp.PowerUpBlock.transform.position,
				                                                   hudPowerUp.PowerUpBlock.transform.rotation);
				
				newBlock.transform.parent = hudPowerUp.PowerUpBlock.transform;

				newBlock.transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
				
				newBlock.layer = 8;
				
				var transforms = newBlock.GetComponentsInChildren<Transform>();
				
				foreach (Transform t in transforms)
				{
					t.gameObject.layer = 8;
				}
				
				hudPowerUp.PowerUpPiece = newBlock.transform;
			}
		}

		GameState.ConsumePowerUp = ConsumePowerUpState.Complete;
	}

	void ExecutePowerUp(HUDPowerUp hudPowerUp)
	{
		if (GameState.ConsumePowerUp == ConsumePowerUpState.Complete)
		{
			// Setting Waiting blocks further clicks until ConsumePowerUp finishes. A name not
			// listed below starts no effect and leaves the state Waiting until the timeout.
			GameState.ConsumePowerUp = ConsumePowerUpState.Waiting;

			switch (hudPowerUp.Consumable.Name)
			{
				case "PowerUpClearColor":
				{  
				    _gameBoard.GetComponent<PowerUpClearOneColour>().PowerUp_ClearOneColour();
					break;
				}  
					
				case "PowerUpBlackHole":
				{  
				    _gameBoard.GetComponent<PowerUpBlackHole>().PowerUp_BlackHole();
					break;
				}  
					
				case "PowerUpXBlock":
				{  
				    _gameBoard.GetComponent<PowerUpXBlocks>().PowerUp_Xblocks();
					break;
				}  
					
				case "PowerUpBomb":
				{  
				    _gameBoard.GetComponent<PowerUpBombBlock>().PowerUp_BombBlock();
					break;
				}  
					
				case "PowerUpNuke":
				{  
				    _gameBoard.GetComponent<PowerUpNuke>().PowerUp_Nuke();
					break;
				} 
			}
		}
	}

	IEnumerator ConsumePowerUp(HUDPowerUp hudPowerUp)
	{		
		var startTime = Time.time;
		
		while (GameState.ConsumePowerUp == ConsumePowerUpState.Waiting)
		{
			yield return null;

			// After 10 seconds in Waiting the state is set to Cancel, which ends the wait and
			// skips the removal below.
			if((Time.time - startTime) > 10)
			{
				GameState.ConsumePowerUp = ConsumePowerUpState.Cancel;
			}
		}
		
		if (GameState.ConsumePowerUp == ConsumePowerUpState.Consume)
		{
			GameState.SelectedConsumableItems.Remove(hudPowerUp.Consumable);
			hudPowerUp.Consumable = null;
			
			ObjectPoolManager.DestroyPooled(hudPowerUp.PowerUpPiece.gameObject);
			hudPowerUp.PowerUpPiece = null;
			
			// One pass moves each model at most one slot left into the gap. Example: using slot 0
			// of A, B, C moves B to slot 0 at i = 0, which empties slot 1, so C moves to slot 1 at
			// i = 1.
			for (int i = 0; i < _HUDPowerUps.Count - 1; i++)
			{
				if(_HUDPowerUps[i].PowerUpPiece == null && _HUDPowerUps[i+1].PowerUpPiece != null)
				{
					_HUDPowerUps[i].PowerUpPiece = _HUDPowerUps[i+1].PowerUpPiece;
					_HUDPowerUps[i].AtSpot = false;
					// The moved model keeps its world position as the start of its slide and is
					// reparented to its new holder.
					_HUDPowerUps[i].StartPosition = _HUDPowerUps[i].PowerUpPiece.position;
					_HUDPowerUps[i].Consumable = _HUDPowerUps[i+1].Consumable;
					
					_HUDPowerUps[i].PowerUpPiece.transform.parent = _HUDPowerUps[i].PowerUpBlock;
					_HUDPowerUps[i+1].PowerUpPiece = null;
					_HUDPowerUps[i+1].Consumable = null;
				}
			}
			
			foreach(var p in _HUDPowerUps)
			{
				if(p.PowerUpPiece == null)
				{
					// Empty slots have nothing to slide and count as arrived, so the wait below
					// can end.
					p.AtSpot = true;
				}
			}

			float time = 0.5f;
			float originalTime = time;
			
			while (_HUDPowerUps.Find(h=> h.AtSpot == false) != null)
			{  
				time -= Time.deltaTime;
				
				foreach (var h in _HUDPowerUps)
				{
					if(h.PowerUpPiece != null)
					{
						if(h.PowerUpPiece.position != h.PowerUpBlock.position)
						{  
							if(Vector3.Distance(h.PowerUpPiece.position, h.PowerUpBlock.position) > 0.01)
							{
								// time falls from 0.5 to 0, so the Lerp factor runs from 1 at the
								// start position to 0 at the holder; after 0.25 s a model is
								// halfway. Lerp clamps the factor, so once time goes negative the
								// model stays at the holder.
								h.PowerUpPiece.position = Vector3.Lerp(h.PowerUpBlock.position, h.StartPosition, time / originalTime);
							}
							else
							{
								// Within 0.01 units the model snaps to the holder; the next frame
								// finds the positions equal and marks it arrived.
								h.PowerUpPiece.position = h.PowerUpBlock.position;
							}
						}
						else
						{  
							h.AtSpot = true;
						}
					}
				}
				
				yield return null;
			}
		}
		
		GameState.ConsumePowerUp = ConsumePowerUpState.Complete;
	}

	#endregion
}
