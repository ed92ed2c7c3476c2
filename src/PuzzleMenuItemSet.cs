/*
 * Runs a puzzle editor panel in two modes by switching GameObjects on and off. In build mode,
 * popup lists and layout labels are shown and a build camera with line objects is active. In play
 * or record mode, rotate, explode and powerup buttons, the game board and the game camera are
 * active. Awake stores the component in a static field, Start sorts the panel's children by name
 * prefix and hides the play controls, and a coroutine gathers scene objects over about five
 * seconds before it enables Record. Static handlers such as RecordClick and ResetClick then switch
 * between the modes, looking up each control by its exact object name on every call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PuzzleMenuItemSet : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awoken component, and every static handler below goes through it, so
    /// an instance whose Awake has run must exist; with two in a scene, the later Awake wins.
    /// </summary>
    private static PuzzleMenuItemSet _instance;

    private Transform _panel;

    /// <summary>
    /// Filled once in FillArrays by name prefix; handlers then pick entries with Find on exact
    /// names such as "Button (Reset)".
    /// </summary>
    private List<Transform> _buttons;
    private List<Transform> _popupLists;
    private List<Transform> _labels;

    /// <summary>
    /// _gameCam is found again each time InitialObjectSetup runs; only its Camera component is
    /// toggled, so the object stays findable by name.
    /// </summary>
    private Transform _gameCam;
    private Transform _gameBoard;
    private Transform _puzzleCam;

    /// <summary>
    /// Line-drawing objects that ResetClick reactivates; built in InitialObjectSetup and rebuilt by
    /// ColumnOrRowChange, and loops over it skip entries that read as null, as Unity reports for
    /// destroyed objects.
    /// </summary>
    private List<Transform> _vectorStuff;

    /// <summary>
    /// Cached by RecordClickHideBuildPuzzle a frame after RecordClick; ResetClick reactivates it,
    /// so that coroutine has to run before ResetClick does.
    /// </summary>
    private Transform _buildPuzzle;

    void Awake()
    {
        _instance = this;
        GameState.EditPuzzleMode = true;
    }

	// Use this for initialization
	void Start ()
    {
        _panel = transform;

        // FillArrays must run before InitialButtonSetup, which searches the lists it fills.
        FillArrays();

        InitialButtonSetup();

        // Start returns at once while this coroutine keeps running for several seconds; Record
        // stays hidden until it ends.
        StartCoroutine(InitialObjectSetup());

        GameState.ModeForSelection = GameState.SelectionAbility.Tap;
	}

    void FillArrays()
    {
        _buttons = new List<Transform>();
        _popupLists = new List<Transform>();
        _labels = new List<Transform>();

        // Without the includeInactive argument this returns only active objects, plus the panel's
        // own transform, so children already inactive when Start runs are never listed and none of
        // the handlers can reach them.
        Transform[] children = _panel.GetComponentsInChildren<Transform>();

        foreach (Transform child in children)
        {
            // Prefixes are tested in order and each child lands in at most one list; "Button
            // (Rotate Left)" goes to _buttons, "Popup List (PowerUp1)" goes to _popupLists, and a
            // name with none of the prefixes is ignored.
            if (child.name.StartsWith("Button"))
                _buttons.Add(child);
            else if (child.name.StartsWith("Label"))
                _labels.Add(child);
            else if (child.name.StartsWith("Popup"))
                _popupLists.Add(child);
        }
    }

    /// <summary>
    /// Puts the panel into build mode by hiding every button whose name contains "Rotate" (Left,
    /// Right, Flip), plus the Rotate label, Reset, both Explode buttons, the three powerup buttons,
    /// Replay, Save, Set Puzzles and the cameras under the two nGUI roots. Each named object must
    /// exist, because List.Find returns null otherwise and the .gameObject access throws.
    /// </summary>
    void InitialButtonSetup()
    {
        _labels.Find(b => b.name == "Label (Rotate)").gameObject.SetActiveRecursively(false);

        List<Transform> rotateButtons = _buttons.FindAll(b => b.name.Contains("Rotate"));

        foreach (Transform button in rotateButtons)
            button.gameObject.SetActiveRecursively(false);

        _buttons.Find(b => b.name == "Button (Reset)").gameObject.SetActiveRecursively(false);

        _buttons.Find(b => b.name == "Button (Explode)").gameObject.SetActiveRecursively(false);
        _buttons.Find(b => b.name == "Button (Explode Bomb Blocks)").gameObject.SetActiveRecursively(false);

        _buttons.Find(b => b.name == "Button (Powerup 1)").gameObject.SetActiveRecursively(false);
        _buttons.Find(b => b.name == "Button (Powerup 2)").gameObject.SetActiveRecursively(false);
        _buttons.Find(b => b.name == "Button (Powerup 3)").gameObject.SetActiveRecursively(false);

        _instance._buttons.Find(b => b.name == "Button (Replay)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Save)").gameObject.SetActiveRecursively(false);

        // Set Puzzles
        GameObject.Find("nGUISubmitPuzzle").transform.Find("Camera").gameObject.SetActiveRecursively(false);
        // GameObject.Find only sees active objects, so both roots must be active whenever this
        // runs, including when ShowAllForSetPuzzlesComplete runs it again.
        GameObject.Find("nGUISetPuzzle_EDITOR_ONLY").transform.Find("Camera").gameObject.SetActiveRecursively(false);
        _buttons.Find(b => b.name == "Button (Set Puzzles)").gameObject.SetActiveRecursively(false);

    }

    /// <summary>
    /// Gathers scene references in stages separated by frame and timed waits, about five seconds in
    /// all, and only then shows Record again, since RecordClick reads _gameBoard, _gameCam and
    /// _vectorStuff.
    /// </summary>
    IEnumerator InitialObjectSetup()
    {
        // disable record until we are ready.
        _instance._buttons.Find(b => b.name == "Button (Record)").gameObject.SetActiveRecursively(false);

        yield return null;

        // On a second run the board has already been deactivated by ResetClick and GameObject.Find
        // would not see it, so the cached reference is kept.
        if (_gameBoard == null)
            _gameBoard = GameObject.Find("Game Board Holder").transform;

        _gameCam = GameObject.Find("GameCamPrefab").transform;
        // Disabling only the Camera component leaves the object and its children active.
        _gameCam.GetComponent<Camera>().enabled = false;

        yield return null;

        // A new list replaces any earlier one, so a second run does not add duplicates.
        _instance._vectorStuff = new List<Transform>();

        // Pausing for a few seconds to give the vector stuff time to make the lines.
        yield return new WaitForSeconds(2f);

        // Each lookup must succeed: GameObject.Find returns null for a missing or inactive object,
        // and .transform then throws, which ends the coroutine before Record is shown again.
        _vectorStuff.Add(GameObject.Find("VectorCam").transform);
        _vectorStuff.Add(GameObject.Find("Vector Columns").transform);
        _vectorStuff.Add(GameObject.Find("Vector Outline").transform);
        _vectorStuff.Add(GameObject.Find("Vector Rows").transform);
        _vectorStuff.Add(GameObject.Find("Vector SelectionBox").transform);

        // This pauses to give the powerups time to be generated
        yield return new WaitForSeconds(3f);
        _gameBoard.gameObject.SetActiveRecursively(false);

        yield return null;

        _instance._buttons.Find(b => b.name == "Button (Record)").gameObject.SetActiveRecursively(true);
    }

    // Button_Record calls this.
    static public void RecordClick(bool disableRecordButton = true)
    {
        // Switches to play or record mode, the reverse of ResetClick. Map editing turns off, the
        // rotate, reset, explode and powerup controls appear, build popups and labels hide, the
        // board and game camera come on and the build camera goes off. Passing false keeps Record
        // visible; HideAllForSetPuzzles uses the default true.
        PuzzleMapGameEditor.ActiveMapEditor = false;

        _instance._labels.Find(b => b.name == "Label (Rotate)").gameObject.SetActiveRecursively(true);

        _instance._buttons.Find(b => b.name == "Button (Rotate Left)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Rotate Right)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Rotate Flip)").gameObject.SetActiveRecursively(true);

        _instance._buttons.Find(b => b.name == "Button (Reset)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Powerup 1)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Powerup 2)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Powerup 3)").gameObject.SetActiveRecursively(true);

        // assign powerup and display in rotate buttons
        _instance._buttons.Find(b => b.name == "Button (Powerup 1)").Find("Label").GetComponent<UILabel>().text =
            _instance._popupLists.Find(p => p.name == "Popup List (PowerUp1)").GetComponent<UIPopupList>().selection;
        // Button N takes the current selection of Popup List (PowerUpN), and the label text set
        // here is what ShowRotateButtons tests later.
        _instance._buttons.Find(b => b.name == "Button (Powerup 2)").Find("Label").GetComponent<UILabel>().text =
            _instance._popupLists.Find(p => p.name == "Popup List (PowerUp2)").GetComponent<UIPopupList>().selection;
        _instance._buttons.Find(b => b.name == "Button (Powerup 3)").Find("Label").GetComponent<UILabel>().text =
            _instance._popupLists.Find(p => p.name == "Popup List (PowerUp3)").GetComponent<UIPopupList>().selection;

        // A label of "None" hides its button; any other text becomes that button's powerUpName.
        // With PowerUp2 on "None" and the other two set, only buttons 1 and 3 stay visible.
        if (_instance._buttons.Find(b => b.name == "Button (Powerup 1)").Find("Label").GetComponent<UILabel>().text == "None")
            _instance._buttons.Find(b => b.name == "Button (Powerup 1)").gameObject.SetActiveRecursively(false);
        else
            _instance._buttons.Find(b => b.name == "Button (Powerup 1)").GetComponent<ButtonPowerUp>().powerUpName =
                    _instance._buttons.Find(b => b.name == "Button (Powerup 1)").Find("Label").GetComponent<UILabel>().text;

        if (_instance._buttons.Find(b => b.name == "Button (Powerup 2)").Find("Label").GetComponent<UILabel>().text == "None")
            _instance._buttons.Find(b => b.name == "Button (Powerup 2)").gameObject.SetActiveRecursively(false);
        else
            _instance._buttons.Find(b => b.name == "Button (Powerup 2)").GetComponent<ButtonPowerUp>().powerUpName =
                    _instance._buttons.Find(b => b.name == "Button (Powerup 2)").Find("Label").GetComponent<UILabel>().text;

        if (_instance._buttons.Find(b => b.name == "Button (Powerup 3)").Find("Label").GetComponent<UILabel>().text == "None")
            _instance._buttons.Find(b => b.name == "Button (Powerup 3)").gameObject.SetActiveRecursively(false);
        else
            _instance._buttons.Find(b => b.name == "Button (Powerup 3)").GetComponent<ButtonPowerUp>().powerUpName =
                    _instance._buttons.Find(b => b.name == "Button (Powerup 3)").Find("Label").GetComponent<UILabel>().text;


        _instance._buttons.Find(b => b.name == "Button (Explode)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Explode Bomb Blocks)").gameObject.SetActiveRecursively(true);

        // The selections were read above, before this loop deactivates the popups.
        foreach (Transform popupList in _instance._popupLists)
            popupList.gameObject.SetActiveRecursively(false);

        _instance._labels.Find(b => b.name == "Label (Cols Rows)").gameObject.SetActiveRecursively(false);
        _instance._labels.Find(b => b.name == "Label (Background)").gameObject.SetActiveRecursively(false);
        _instance._labels.Find(b => b.name == "Label (Block)").gameObject.SetActiveRecursively(false);

        if (disableRecordButton)
            _instance._buttons.Find(b => b.name == "Button (Record)").gameObject.SetActiveRecursively(false);

        // Activating the board recursively also turns on every child, so BlackHole and
        // FireBlockFlame are switched off again straight after.
        _instance._gameBoard.gameObject.SetActiveRecursively(true);
        _instance._gameBoard.Find("BlackHole").gameObject.SetActiveRecursively(false);
        _instance._gameBoard.Find("FireBlockFlame").gameObject.SetActiveRecursively(false);

        _instance._gameCam.GetComponent<Camera>().enabled = true;

        // The vector cams are child actives to the puzzle cam. so hiding the puzzle cam will do this.
        if (_instance._puzzleCam == null)
            _instance._puzzleCam = GameObject.Find("Build Puzzle Camera").transform;
        // The build camera is found by name while still active and then cached, because
        // GameObject.Find would not see it after this deactivation; ResetClick reuses the cached
        // reference.
        _instance._puzzleCam.gameObject.SetActiveRecursively(false);
        // for safety. just in case changes later on switch things around.
        foreach (Transform t in _instance._vectorStuff)
            if (t != null && ! t.name.StartsWith("VectorCam"))
                t.gameObject.SetActiveRecursively(false);

        // A static method cannot start a coroutine itself, so it is started on the instance; it
        // caches _buildPuzzle one frame later.
        _instance.StartCoroutine(_instance.RecordClickHideBuildPuzzle());
    }

    /// <summary>
    /// Hides only Record and changes nothing else.
    /// </summary>
    static public void RecordClick2()
    {
        _instance._buttons.Find(b => b.name == "Button (Record)").gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Waits one frame, caches the object at the hierarchy path "Build Puzzle/Puzzle" the first
    /// time, then enables the game camera again; the path lookup needs both objects to be active.
    /// </summary>
    public IEnumerator RecordClickHideBuildPuzzle()
    {
        yield return null;
        if (_buildPuzzle == null)
            _buildPuzzle = GameObject.Find("Build Puzzle/Puzzle").transform;

        _instance._gameCam.GetComponent<Camera>().enabled = true;
    }

    static public void ResetClick()
    {


        // Returns to build mode by undoing RecordClick: map editing turns on, the play controls
        // hide, the popups, layout labels and Record come back, the board and game camera go off
        // and the build camera and line objects return. It uses _puzzleCam and _buildPuzzle, which
        // RecordClick and its coroutine cache, so RecordClick must have run at least a frame
        // earlier.
        PuzzleMapGameEditor.ActiveMapEditor = true;

        // Clear replay buttons
        _instance._buttons.Find(b => b.name == "Button (Replay)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Save)").gameObject.SetActiveRecursively(false);

        _instance._labels.Find(b => b.name == "Label (Rotate)").gameObject.SetActiveRecursively(false);

        _instance._buttons.Find(b => b.name == "Button (Rotate Left)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Rotate Right)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Rotate Flip)").gameObject.SetActiveRecursively(false);

        _instance._buttons.Find(b => b.name == "Button (Reset)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Explode)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Explode Bomb Blocks)").gameObject.SetActiveRecursively(false);
        // This also hides the PowerUps label and the three powerup buttons, which the lines above
        // leave as they are.
        HideRotateButtons();

        foreach (Transform popupList in _instance._popupLists)
            popupList.gameObject.SetActiveRecursively(true);

        _instance._labels.Find(b => b.name == "Label (Cols Rows)").gameObject.SetActiveRecursively(true);
        _instance._labels.Find(b => b.name == "Label (Background)").gameObject.SetActiveRecursively(true);
        _instance._labels.Find(b => b.name == "Label (Block)").gameObject.SetActiveRecursively(true);


        // Put back the record button
        _instance._buttons.Find(b => b.name == "Button (Record)").gameObject.SetActiveRecursively(true);


        _instance._gameBoard.gameObject.SetActiveRecursively(false);

        _instance._gameCam.GetComponent<Camera>().enabled = false;

        _instance._puzzleCam.gameObject.SetActiveRecursively(true);

        // Unlike the loop in RecordClick, this one includes the VectorCam entry.
        foreach (Transform v in _instance._vectorStuff)
            if (v != null)
                v.gameObject.SetActiveRecursively(true);

        _instance._buildPuzzle.gameObject.SetActiveRecursively(true);

        // Line drawing goes back to the build camera, which GameObject.Find can now locate because
        // _puzzleCam was reactivated a few lines above.
        Vectrosity.VectorLine.SetCamera(GameObject.Find("Build Puzzle Camera").GetComponent<Camera>());
        Vectrosity.VectorLine.SetVectorCamDepth(0);

        RunGameBoardFunctions.DestroyOutline();
    }

    // Shared functions for powerup scripts as well
    static public void ShowReplayButton()
    {
        // Shows Replay, Save, Reset and Help together, and HideReplayButton hides the same four;
        // Help is not hidden in InitialButtonSetup, but it must still exist under the panel.
        _instance._buttons.Find(b => b.name == "Button (Replay)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Save)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Reset)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Help)").gameObject.SetActiveRecursively(true);
    }

    static public IEnumerator HideReplayButton()
    {
        // As an iterator this does nothing until it is passed to StartCoroutine; the buttons then
        // hide one frame after it starts.
        yield return null;
        _instance._buttons.Find(b => b.name == "Button (Replay)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Save)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Reset)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Help)").gameObject.SetActiveRecursively(false);
    }

    static public void HideRotateButtons()
    {
        // Hides the play controls as a group, without touching Reset, Record or the popups.
        _instance._buttons.Find(b => b.name == "Button (Rotate Left)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Rotate Right)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Rotate Flip)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Explode)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Explode Bomb Blocks)").gameObject.SetActiveRecursively(false);
        _instance._labels.Find(b => b.name == "Label (PowerUps)").gameObject.SetActiveRecursively(false);
        _instance._labels.Find(b => b.name == "Label (Rotate)").gameObject.SetActiveRecursively(false);

        _instance._buttons.Find(b => b.name == "Button (Powerup 1)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Powerup 2)").gameObject.SetActiveRecursively(false);
        _instance._buttons.Find(b => b.name == "Button (Powerup 3)").gameObject.SetActiveRecursively(false);
    }

    static public void ShowRotateButtons()
    {
        _instance._buttons.Find(b => b.name == "Button (Rotate Left)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Rotate Right)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Rotate Flip)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Explode)").gameObject.SetActiveRecursively(true);
        _instance._buttons.Find(b => b.name == "Button (Explode Bomb Blocks)").gameObject.SetActiveRecursively(true);
        _instance._labels.Find(b => b.name == "Label (PowerUps)").gameObject.SetActiveRecursively(true);
        _instance._labels.Find(b => b.name == "Label (Rotate)").gameObject.SetActiveRecursively(true);

        // A powerup button comes back only if its label, set by RecordClick from the popups, is
        // not "None", the same rule RecordClick uses.
        if (_instance._buttons.Find(b => b.name == "Button (Powerup 1)").Find("Label").GetComponent<UILabel>().text !=  "None")
            _instance._buttons.Find(b => b.name == "Button (Powerup 1)").gameObject.SetActiveRecursively(true);
        if (_instance._buttons.Find(b => b.name == "Button (Powerup 2)").Find("Label").GetComponent<UILabel>().text != "None")
            _instance._buttons.Find(b => b.name == "Button (Powerup 2)").gameObject.SetActiveRecursively(true);
        if (_instance._buttons.Find(b => b.name == "Button (Powerup 3)").Find("Label").GetComponent<UILabel>().text != "None")
            _instance._buttons.Find(b => b.name == "Button (Powerup 3)").gameObject.SetActiveRecursively(true);
    }

    // a selection box can be activated in the final powerup handler (RunGameBoardFunctions). But since active stuff in the vector camera
    // are the lines being drawn, need to clear out the array.
    static public void ColumnOrRowChange()
    {
        // Clearing the list and looking the objects up again keeps ResetClick working on the
        // current line objects; each of the five must exist and be active, or .transform on a null
        // result throws.
        _instance._vectorStuff.Clear();
        _instance._vectorStuff.Add(GameObject.Find("VectorCam").transform);
        _instance._vectorStuff.Add(GameObject.Find("Vector Columns").transform);
        _instance._vectorStuff.Add(GameObject.Find("Vector Outline").transform);
        _instance._vectorStuff.Add(GameObject.Find("Vector Rows").transform);
        _instance._vectorStuff.Add(GameObject.Find("Vector SelectionBox").transform);

    }


    // disable all current buttons for the set puzzle screen
    static public IEnumerator HideAllForSetPuzzles()
    {
        // RecordClick puts the scene in play mode and starts its one-frame coroutine, which
        // finishes well within the half-second wait below.
        RecordClick();

        yield return new WaitForSeconds(0.5f);

        // After the wait every listed button is hidden, Record and Reset included, and only Set
        // Puzzles is turned back on.
        foreach (Transform t in _instance._buttons)
            t.gameObject.SetActiveRecursively(false);

        _instance._buttons.Find(b => b.name == "Button (Set Puzzles)").gameObject.SetActiveRecursively(true);

        foreach (Transform t in _instance._popupLists)
            t.gameObject.SetActiveRecursively(false);
    }


    static public IEnumerator ShowAllForSetPuzzlesComplete()
    {
        // ResetClick returns the scene to build mode, and after the wait InitialButtonSetup hides
        // the play buttons and Set Puzzles again.
        ResetClick();

        yield return new WaitForSeconds(0.5f);

        _instance.InitialButtonSetup();
        // Yielding on the started coroutine keeps this one running until InitialObjectSetup ends
        // about five seconds later with Record showing, so a caller that waits on this coroutine
        // resumes only then.
        yield return _instance.StartCoroutine(_instance.InitialObjectSetup());
    }

}
