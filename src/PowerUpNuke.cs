/*
 * Runs the nuke power-up, which clears the whole board without any piece being selected. Once
 * movement leaves None, Run_PowerUp_Nuke records consumption and sorts board cells into five rings
 * spreading out from the centre. It marks every piece as chained and gives each a target 50 units
 * along −z. NukeExplosion plays sound, a camera animation and an explosion prefab alongside. After
 * a pause, each ring gets its own Run_PowerUp_Nuke_BlockFlyout coroutine, which slides the pieces
 * out and destroys each one on arrival. Finally the shared explosion state is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataContracts;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class PowerUpNuke : MonoBehaviour
{
	/// <summary>
	/// Prefab that NukeExplosion instantiates one second after the nuke starts; it must be assigned
	/// on the component.
	/// </summary>
	public GameObject detonateExplosionPrefab;

	private RunGameBoardUserFunctions _runGameBoardUserFunctions;
	private Camera _camera;
	private SoundController _soundController;

	/// <summary>
	/// Caches the required sibling component, the camera tagged MainCamera and its SoundController;
	/// the camera is needed again for its animation.
	/// </summary>
	public void Start()
	{
		_runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
		_camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		_soundController = _camera.GetComponent<SoundController>();
	}

	public void PowerUp_Nuke()
	{
		// Ignored while movement is None; unlike the bomb and colour power-ups, no selection flags
		// are touched here.
		if (GameState.CurrentMovementSituation != GameState.MovementSituation.None)
		{
			_soundController.SoundVoiceDetonate();
			LabelVex.ShowPopupText("N U K E", 1f);
			StartCoroutine(Run_PowerUp_Nuke());
		}
	}

	private IEnumerator Run_PowerUp_Nuke()
	{
		while (GameState.CurrentMovementSituation == GameState.MovementSituation.None)
			yield return null;

		// Movement is set to None and consumption recorded before any piece is gathered or moved.
		GameState.CurrentMovementSituation = GameState.MovementSituation.None;
		GameState.ConsumePowerUp = ConsumePowerUpState.Consume;

		// The rings are built from fixed (column, row) cells spreading outward from the centre
		// pair (3,4) and (3,5). For example, ring 2 holds the six cells beside that pair, and ring
		// 5 holds the corners and all of row 9. Each cell in columns 1–5, rows 1–9 belongs to
		// exactly one ring.
		List<GamePiece> nukeGamePieces1 = new List<GamePiece>();
		List<GamePiece> nukeGamePieces2 = new List<GamePiece>();
		List<GamePiece> nukeGamePieces3 = new List<GamePiece>();
		List<GamePiece> nukeGamePieces4 = new List<GamePiece>();
		List<GamePiece> nukeGamePieces5 = new List<GamePiece>();

		nukeGamePieces1.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 4)));
		nukeGamePieces1.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 5)));

		nukeGamePieces2.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 3)));
		nukeGamePieces2.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 6)));
		nukeGamePieces2.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 4)));
		nukeGamePieces2.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 5)));
		nukeGamePieces2.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 4)));
		nukeGamePieces2.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 5)));

		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 2)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 7)));

		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 3)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 4)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 5)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 3)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 4)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 5)));
		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 6)));

		nukeGamePieces3.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 6)));

		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 1)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 2)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 2)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 3)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 3)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 6)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 6)));

		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 7)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 7)));
		nukeGamePieces4.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 3 && g.SnappingBox.Row == 8)));

		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 1)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 1)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 1)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 1)));

		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 2)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 2)));

		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 7)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 7)));

		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 1 && g.SnappingBox.Row == 8)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 2 && g.SnappingBox.Row == 8)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 4 && g.SnappingBox.Row == 8)));
		nukeGamePieces5.Add(RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Column == 5 && g.SnappingBox.Row == 8)));
		nukeGamePieces5.AddRange(RunGameBoardObjects.GamePieces.FindAll(g => (g.SnappingBox.Row == 9)));

		// Find returns null for an empty cell; dropping those entries keeps the flyout loop from
		// reading a null piece.
		nukeGamePieces1.RemoveAll(g => (g == null));
		nukeGamePieces2.RemoveAll(g => (g == null));
		nukeGamePieces3.RemoveAll(g => (g == null));
		nukeGamePieces4.RemoveAll(g => (g == null));
		nukeGamePieces5.RemoveAll(g => (g == null));

		// Every board piece is chained and given a flyout target, including any outside the ring
		// cells; only ring members are moved and destroyed by this class.
		foreach (GamePiece g in RunGameBoardObjects.GamePieces)
		{
			g.InChain = true;
			g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);
			g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 50f);
			g.RandomizePowerupPositionReached = false;
		}

		// The centre piece also rises 5 units in y; a 9-row board uses row 5, and any other row
		// count uses row 4.
		if (RunGameBoardObjects.NumberOfRows == 9)
		{
			GamePiece gp = RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Row == 5 && g.SnappingBox.Column == 3));

			if (gp != null)
				gp.RandomizePowerupPosition = new Vector3(gp.Piece.position.x, gp.Piece.position.y + 5f, gp.Piece.position.z - 50f);
		}
		else
		{
			GamePiece gp = RunGameBoardObjects.GamePieces.Find(g => (g.SnappingBox.Row == 4 && g.SnappingBox.Column == 3));

			if (gp != null)
				gp.RandomizePowerupPosition = new Vector3(gp.Piece.position.x, gp.Piece.position.y + 5f, gp.Piece.position.z - 50f);
		}

		// NukeExplosion runs alongside this coroutine. After 2 s the rings start about 0.02 s
		// apart, innermost first. Each flyout takes about 0.2 s, so the last 2 s wait outlasts
		// them all before the explosion state is set.
		StartCoroutine(NukeExplosion());
		yield return new WaitForSeconds(2f);

		StartCoroutine(Run_PowerUp_Nuke_BlockFlyout(nukeGamePieces1));
		yield return new WaitForSeconds(.02f);

		StartCoroutine(Run_PowerUp_Nuke_BlockFlyout(nukeGamePieces2));
		yield return new WaitForSeconds(.02f);

		StartCoroutine(Run_PowerUp_Nuke_BlockFlyout(nukeGamePieces3));
		yield return new WaitForSeconds(.02f);

		StartCoroutine(Run_PowerUp_Nuke_BlockFlyout(nukeGamePieces4));
		yield return new WaitForSeconds(.02f);

		StartCoroutine(Run_PowerUp_Nuke_BlockFlyout(nukeGamePieces5));

		yield return new WaitForSeconds(2f);

		GameState.ExplosionOccuring = true;
		GameState.ExplosionTimer = 0.1f;
	}

	/// <summary>
	/// Uses the same shared countdown as the colour power-up, but over 50 units: after 0.1 s a
	/// piece is 25 units along −z. Lerp clamps once time is negative, so every piece reaches its
	/// target and the loop ends.
	/// </summary>
	private IEnumerator Run_PowerUp_Nuke_BlockFlyout(List<GamePiece> nukeGamePieces)
	{

		float time = 0.2f;
		float originalTime = time;

		while (nukeGamePieces.Count > 0)
		{
			time -= Time.deltaTime;

			foreach (GamePiece g in nukeGamePieces)
			{
				// Unity's Vector3 equality is approximate, so a piece already snapped to its
				// target is left alone.
				if (g.Piece.position != g.RandomizePowerupPosition)
				{
					if (Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > .1f)
					{
						g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time / originalTime);
					}
					else
					{
						g.Piece.position = g.RandomizePowerupPosition;
					}
				}
			}

			// Arrived pieces are collected first and destroyed, then removed from the ring with
			// the same test, so the next frame only moves pieces still in flight.
			List<GamePiece> gps = nukeGamePieces.FindAll(p => (p.Piece.position == p.RandomizePowerupPosition));

			foreach (GamePiece g in gps)
			{
				// Clears the lightning bolt's target before the piece is destroyed.
				if (g.LightningAnchor)
					g.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;

				_runGameBoardUserFunctions.DestroyGamePiece(g);
			}

			nukeGamePieces.RemoveAll(p => (p.Piece.position == p.RandomizePowerupPosition));

			yield return null;
		}

	}

	private IEnumerator NukeExplosion()
	{
		_soundController.SoundDetonateExplode();

		// Plays the camera animation and waits one second before spawning the explosion.
		_camera.animation.Play("CameraDetonateGlow");
		yield return new WaitForSeconds(1f);
		// The explosion is spawned at a fixed world position, not at any piece.
		Instantiate(detonateExplosionPrefab, new Vector3(-7.74f, -44f, 140f), Quaternion.identity);
	}


}
