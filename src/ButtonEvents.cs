/*
 * Drives puzzle menu flow. It stores the selection-mode and colour-scheme toggles in PlayerPrefs
 * and static GameState fields, and hides all menu panels. It also runs the coroutines that reload
 * the current puzzle or load the next one behind a splash panel. Loading the next puzzle may first
 * show a local ad panel, which pauses the game until ResumeGameFromShowLocalAd changes the shared
 * ad-situation field, or it may request a full-screen MoPub ad. Both load paths then rebuild the
 * board, start puzzle mode, reload power-ups, wait for portrait orientation and play the HUD tween
 * before starting the tutorial. MenuSetup is static and reaches the panels through the instance
 * stored in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonEvents : MonoBehaviour {
	private const string SelectionModeKey = "SelectionModeToggle";
	private const string SettingsPanel = "Panel (Settings)";
	private const string AlternateColourCheckbox = "Panel (Settings)/Colour Mode/Checkbox (Alternate)";

	/// <summary>
	/// Child panel paths that MenuSetup deactivates. Each one must exist under this object, because
	/// a null result from Find makes the loop throw.
	/// </summary>
	private static readonly string[] _menuPanels = {
		"Panel (About)",
		"Panel (Instructions)",
		"Panel (Settings)",
		"Panel (Visual Quality Settings)",
		"Panel (Puzzle Packs)",
		"Panel (Puzzle Starter 1)",
		"Panel (Puzzle Starter 2)",
		"Panel (Puzzle Starter 3)",
		"Panel (Puzzle Starter 4)",
		"Panel (Pause)",
		"Panel (Instructions Pause Menu)",
		"Panel (Solve)",
		"Panel (Game Summary)",
		"Panel (Purchases 1)",
		"Panel (Purchases Solves)"
	};

	private GameState _gameState;
	private bool _colourSchemeSet;
	private int _qualitySettings;
	private static ButtonEvents _instance;
	private bool _exitPuzzleLoad;
	/// <summary>
	/// ShowLocalAd polls this every frame. Only ResumeGameFromShowLocalAd sets it to ResumeGame,
	/// and that ends the wait.
	/// </summary>
	private LocalAdSituation _currentAdStuation;
	/// <summary>
	/// StartNextPuzzle captures the splash position here before centring the splash. ShowLocalAd
	/// also reads it, so it has to be a field and not a local.
	/// </summary>
	private Vector3 _splashHomePos;
	/// <summary>
	/// -1 means the saved mode has not been read yet. UpdateSelectionModeToggle uses it to choose
	/// between a first-time load and reading the checkboxes.
	/// </summary>
	private int _selectionMode = -1;

	private enum LocalAdSituation {
		Paused = 0,
		ResumeGame = 1,
		GetMoreSolves = 2,
		GetMoreLevels = 3
	}

	void Awake () {
		_instance = this;
	}

	void Start () {
		_gameState = GameObject.Find("Game State Object").GetComponent<GameState>();
	}

	public void OnEnable () {
		StartCoroutine(ButtonSetup());
	}

	/// <summary>
	/// Acts only in puzzle mode. It gives the passed object to RunGameBoardPuzzle as its setup
	/// source, then switches GameState to puzzle mode.
	/// </summary>
	public void StartGame(GameObject go) {
		if (GameState.SelectedGameMode == GameState.GameMode.Puzzle) {
			RunGameBoardPuzzle.PuzzleSetupGameObject = go;
			_gameState.SetModePuzzle();
		}
	}

	/// <summary>
	/// Restores the saved mode only if one exists. With no key, the checkboxes and GameState are
	/// left unchanged.
	/// </summary>
	public void SetSelectionModeToggle() {
		if (PlayerPrefs.HasKey(SelectionModeKey)) {
			_selectionMode = PlayerPrefs.GetInt(SelectionModeKey);
			ApplySelectionMode(_selectionMode);
		}
	}

	/// <summary>
	/// The first call loads or initialises the saved mode. Later calls read the Draw checkbox
	/// instead and save it as 1 for Draw or 0 for Tap. With no saved key it stores 0 and applies
	/// mode 2, which ApplySelectionMode treats as Tap because only 1 selects Draw.
	/// </summary>
	public void UpdateSelectionModeToggle() {
		if (_selectionMode == -1) {
			if (!PlayerPrefs.HasKey(SelectionModeKey)) {
				PlayerPrefs.SetInt(SelectionModeKey, 0);
				_selectionMode = 2;
			} else {
				_selectionMode = PlayerPrefs.GetInt(SelectionModeKey);
			}
			ApplySelectionMode(_selectionMode);
		} else if (GameObject.Find(SettingsPanel) != null) {
			bool draw = GameObject.Find(SettingsPanel + "/Selection Mode/Checkbox (Draw)").GetComponent<UICheckbox>().isChecked;
			GameState.ModeForSelection = draw ? GameState.SelectionAbility.Draw : GameState.SelectionAbility.Tap;
			PlayerPrefs.SetInt(SelectionModeKey, draw ? 1 : 0);
		}
	}

	/// <summary>
	/// Any value other than 1 selects Tap. The checkbox is ticked only while the settings panel is
	/// active in the scene, but GameState is always updated.
	/// </summary>
	void ApplySelectionMode(int mode) {
		bool draw = mode == 1;
		if (GameObject.Find(SettingsPanel) != null) {
			string checkbox = draw ? "Checkbox (Draw)" : "Checkbox (Tap)";
			GameObject.Find(SettingsPanel + "/Selection Mode/" + checkbox).GetComponent<UICheckbox>().isChecked = true;
		}
		GameState.ModeForSelection = draw ? GameState.SelectionAbility.Draw : GameState.SelectionAbility.Tap;
	}

	/// <summary>
	/// Sets the checkbox from the current scheme and arms UpdateColourModeToggle, which ignores
	/// checkbox changes until this has run once.
	/// </summary>
	public void SetColourModeToggle() {
		GameObject.Find(AlternateColourCheckbox).GetComponent<UICheckbox>().isChecked = !BlockColourScheme.IsNormalBlockColourScheme();
		_colourSchemeSet = true;
	}

	public void UpdateColourModeToggle() {
		if (_colourSchemeSet) {
			bool alternate = GameObject.Find(AlternateColourCheckbox).GetComponent<UICheckbox>().isChecked;
			BlockColourScheme.UpdateBlockColourScheme(alternate);
		}
	}

	/// <summary>
	/// Only waits half a second and does nothing else. OnEnable starts it each time the object is
	/// enabled.
	/// </summary>
	public IEnumerator ButtonSetup() {
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Relies on _instance having been set in Awake. Deactivates each listed panel together with
	/// its children.
	/// </summary>
	public static void MenuSetup() {
		foreach (string panelName in _menuPanels) {
			_instance.transform.Find(panelName).gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Replays the current puzzle. The splash is centred to cover the board, and the board is reset
	/// through RetryPuzzle without changing PuzzleNumber. It is then rebuilt the same way as in
	/// StartNextPuzzle. The splash home position is kept in a local here because no ad step reads
	/// it.
	/// </summary>
	IEnumerator PlayPuzzleAgain() {
		GameState.CorrectStartOrientation = false;
		GameObject splash = transform.Find("Panel (Splash 2)").gameObject;
		Vector3 splashHomePos = splash.transform.localPosition;
		splash.transform.localPosition = Vector3.zero;
		yield return null;

		GameState.CurrentMovementSituation = GameState.MovementSituation.PuzzleModeReset;
		yield return new WaitForSeconds(0.25f);

		HUDPowerUpController.ResetPowerups();
		GameState.CurrentMovementSituation = GameState.MovementSituation.PuzzleModeReset;
		GameObject.Find("Game Board").transform.GetComponent<EndOfGameBehaviours>().RetryPuzzle();
		yield return new WaitForSeconds(0.2f);

		GameState.CurrentGameMode = GameState.GameMode.Puzzle;
		yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());
		yield return null;
		yield return null;
		yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().PuzzleMode());
		yield return null;
		HUDPowerUpController.LoadPowerUps();
		yield return null;
		yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().CheckGameOrientationIsPortrait(splash.transform));

		splash.transform.localPosition = splashHomePos;
		transform.GetComponent<HUDLoad>().Play(true);
		yield return null;
		Tutorial.StartTutorial();
		yield return new WaitForSeconds(0.25f);
		MenuSetup();
	}

	/// <summary>
	/// Loads puzzle PuzzleNumber+1 of the current pack from
	/// Resources/Puzzles/&lt;pack&gt;.&lt;number&gt;. It turns the recorded setup into a
	/// ComplexPuzzleSetup on this object and builds the board from it. The splash is moved to the
	/// origin while loading and returned to its stored position at the end.
	/// </summary>
	IEnumerator StartNextPuzzle() {
		GameState.CorrectStartOrientation = false;
		GameObject splash = transform.Find("Panel (Splash 2)").gameObject;
		_splashHomePos = splash.transform.localPosition;
		splash.transform.localPosition = Vector3.zero;
		yield return null;

		GameState.CurrentMovementSituation = GameState.MovementSituation.PuzzleModeReset;
		_exitPuzzleLoad = false;

		// ads appear on about half of the puzzles, split between the local ad and a full screen ad
		if (!PurchaseItems.AdFree && Random.Range(0, 2) == 0) {
			// Random.Range with int arguments excludes the upper bound, so each call gives 0 or 1.
			// Each ad type is therefore chosen on about a quarter of loads.
			if (Random.Range(0, 2) == 0) {
				// Holds this load until the player dismisses the local ad.
				yield return StartCoroutine(ShowLocalAd());
			} else {
				MoPubController mc = GameObject.Find("MoPub").GetComponent<MoPubController>();
				if (mc != null) {
					mc.LoadFullAds();
				}
			}
		}

		yield return new WaitForSeconds(0.35f);
		yield return null;
		HUDPowerUpController.ClearPowerUps();
		yield return null;

		// Abandons the load before PuzzleNumber changes, returning the splash to its home
		// position.
		if (_exitPuzzleLoad) {
			splash.transform.localPosition = _splashHomePos;
			yield break;
		}

		// Incremented before the resource name is built, so finishing puzzle 3 loads asset
		// <pack>.4.
		GameState.PuzzleNumber++;

		// The component is reused across loads. Its lists are cleared so pieces and power-ups from
		// the previous puzzle do not carry over.
		ComplexPuzzleSetup complexPuzzleSetup = gameObject.GetComponent<ComplexPuzzleSetup>();
		if (complexPuzzleSetup == null) {
			complexPuzzleSetup = gameObject.AddComponent<ComplexPuzzleSetup>();
		} else {
			complexPuzzleSetup.puzzlePieces.Clear();
			complexPuzzleSetup.puzzleConsumableItems.Clear();
		}

		string puzzleName = GameState.PuzzlePackName + "." + GameState.PuzzleNumber;
		TextAsset txt = Resources.Load("Puzzles/" + puzzleName) as TextAsset;
		// Resources.Load gives null when no asset matches, so txt.text throws if the next number
		// has no file.
		GameState.PuzzleData = JsonSerializer.DeserializeFromString<DataContracts.PuzzleData>(txt.text);
		yield return null;

		// PuzzleSetup is a JSON string nested inside PuzzleData, so it needs a second
		// deserialisation pass.
		DataContracts.RecordPuzzleSetup rps = JsonSerializer.DeserializeFromString<DataContracts.RecordPuzzleSetup>(GameState.PuzzleData.PuzzleSetup);
		yield return null;

		complexPuzzleSetup.numberOfMoves = rps.numberOfMoves;
		complexPuzzleSetup.rows = rps.rows;
		complexPuzzleSetup.columns = rps.columns;
		complexPuzzleSetup.puzzleName = rps.puzzleName;
		complexPuzzleSetup.blocksFall = rps.blocksFall;
		complexPuzzleSetup.blocksCanBeReassigned = rps.blocksCanBeReassigned;

		Transform[] blockPrefabs = GameObject.Find("TempBlockHolder").GetComponent<PuzzleBlockPrefabs>().BlockPrefabs;
		Transform blankSpaceBlock = GameObject.Find("Game Board Holder/Game Board").GetComponent<RunGameBoardPuzzle>().blankSpaceBlock;

		// Each recorded piece is matched to a prefab by name. If several prefabs share a name the
		// last one wins, and unknown names become blank-space blocks.
		foreach (DataContracts.RecorderSetupPiece piece in rps.puzzlePieces) {
			Transform block = null;
			foreach (Transform b in blockPrefabs) {
				if (b.name == piece.Name) {
					block = b;
				}
			}
			if (block == null) {
				block = blankSpaceBlock;
			}

			DataContracts.PuzzlePiece pp = new DataContracts.PuzzlePiece();
			pp.Block = block;
			pp.Column = piece.Column;
			pp.Row = piece.Row;
			complexPuzzleSetup.puzzlePieces.Add(pp);
		}

		// A null power-up record leaves the consumables list empty. Otherwise each power-up is
		// stored by its ToString name.
		List<DataContracts.RecorderPowerup> rp = JsonSerializer.DeserializeFromString<List<DataContracts.RecorderPowerup>>(GameState.PuzzleData.PowerupsRecord);
		if (rp != null) {
			foreach (DataContracts.RecorderPowerup r in rp) {
				complexPuzzleSetup.puzzleConsumableItems.Add(r.Powerup.ToString());
			}
		}
		yield return null;
		yield return null;

		// Must be set before MakeGameBoard so the board is built from this object's
		// ComplexPuzzleSetup. The snapping boxes are resized to the new grid first.
		RunGameBoardPuzzle.PuzzleSetupGameObject = gameObject;
		RunGameBoardFunctions.ReCreateSnappingBoxes(rps.rows, rps.columns);
		yield return null;

		GameState.CurrentGameMode = GameState.GameMode.Puzzle;
		yield return StartCoroutine(RunGameBoardPuzzle.MakeGameBoard());
		yield return null;
		yield return null;
		yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().PuzzleMode());
		yield return null;
		HUDPowerUpController.LoadPowerUps();
		yield return null;
		yield return StartCoroutine(GameObject.Find("Game State Object").GetComponent<GameState>().CheckGameOrientationIsPortrait(splash.transform));

		splash.transform.localPosition = _splashHomePos;
		transform.GetComponent<HUDLoad>().Play(true);
		yield return null;
		Tutorial.StartTutorial();
		yield return new WaitForSeconds(0.25f);
		// Hides all menu panels only once the board and tutorial are up.
		MenuSetup();
	}

	/// <summary>
	/// Shows the pause-ad panel at the origin and pauses time, audio and movement unless the game
	/// is already paused. It then waits until the ad situation becomes ResumeGame. Afterwards the
	/// ad panel goes back home and the splash returns to the origin, so it keeps covering the rest
	/// of the load.
	/// </summary>
	IEnumerator ShowLocalAd() {
		GameObject splash = transform.Find("Panel (Splash 2)").gameObject;
		splash.transform.localPosition = _splashHomePos;

		GameObject removeAds = transform.Find("Panel (Pause Ad)").gameObject;
		Vector3 removeAdsHomePos = removeAds.transform.localPosition;
		Vector3 removeAdsShowPos = Vector3.zero;
		removeAds.transform.localPosition = removeAdsShowPos;

		_currentAdStuation = LocalAdSituation.Paused;
		// This check stops an earlier pause's saved situation from being overwritten with Paused.
		if (GameState.CurrentMovementSituation != GameState.MovementSituation.Paused) {
			GameState.PauseSaveMovementSituation = GameState.CurrentMovementSituation;
			GameState.CurrentMovementSituation = GameState.MovementSituation.Paused;
			AudioListener.volume = 0f;
			Time.timeScale = 0f;
		}
		yield return null;

		// Yielding null still advances each frame while timeScale is 0, so this loop keeps
		// polling.
		while (_currentAdStuation != LocalAdSituation.ResumeGame) {
			yield return null;
		}
		yield return null;

		removeAds.transform.localPosition = removeAdsHomePos;
		splash.transform.localPosition = removeAdsShowPos;
		yield return null;
	}

	/// <summary>
	/// Ends ShowLocalAd's wait loop and clears the exit flag so StartNextPuzzle carries on loading.
	/// </summary>
	public void ResumeGameFromShowLocalAd() {
		_exitPuzzleLoad = false;
		_currentAdStuation = LocalAdSituation.ResumeGame;
	}
}
