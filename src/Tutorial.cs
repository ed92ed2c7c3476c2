/*
 * Runs a short sequence of tooltips when certain puzzles of the "Casual_Pack" pack begin. The
 * static StartTutorial picks a TutorialLevel from GameState.PuzzleNumber and starts RunTutorial on
 * the instance that Awake registered. RunTutorial pauses board movement, runs the demo coroutine
 * for that level, then restores the tooltip label and resumes movement. Each demo chains
 * DisplayPopup calls: ShowPopup opens a UITooltip and sets PopupCheck's flag, DisplayPopup may
 * draw a green Vectrosity outline and waits until the flag changes, and ShowBlockerPopup briefly
 * moves the "ToolTipTutorialPause" object over the tooltip spot. Scene objects and positions are
 * looked up once and cached in instance fields, so Awake must run before StartTutorial.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;




/// <summary>
/// A static method cannot start a coroutine, so StartTutorial runs the tutorial through the
/// Tutorial instance that Awake stores in _instance.
/// </summary>
public class Tutorial : MonoBehaviour {

    /// <summary>
    /// None means no tutorial. Every other value has its own case in RunTutorial's switch, which
    /// maps it to one demo coroutine, so the order of the values does not matter.
    /// </summary>
    public enum TutorialLevel {None, GUIandSimpleChain, MatchByColorOrSymbol, Rotation, LongChains, GlassBlock, BombBlock, SurroundBlocks, Powerups};
    /// <summary>
    /// Public and static, so other code can read which tutorial was chosen. StartTutorial resets it
    /// on every call, and nothing shown sets it back to None when a tutorial ends.
    /// </summary>
    public static TutorialLevel level = TutorialLevel.None;



    /// <summary>
    /// Holds the last Tutorial to run Awake. If none has awoken, StartTutorial throws a
    /// NullReferenceException when a tutorial level matches.
    /// </summary>
    private static Tutorial _instance;
    /// <summary>
    /// World position of the "ToolTipPosition" object. Vector3.zero marks "not looked up yet", so
    /// an object placed exactly at the origin is searched for again each time.
    /// </summary>
    private Vector3 _toolTipPos;
    /// <summary>
    /// Found on the first ShowBlockerPopup call and moved back and forth between the tooltip spot
    /// and its home position.
    /// </summary>
    private Transform _blockerPopup;
    private Transform _toolTipPopupLabel;
    /// <summary>
    /// Where the blocker sat when it was first found; ShowBlockerPopup always returns it here.
    /// </summary>
    private Vector3 _blockerPopupHomePos;
    /// <summary>
    /// The only outline on screen at a time. DisplayPopup creates it and destroys its vectorObject
    /// when the tooltip is dismissed.
    /// </summary>
    private Vectrosity.VectorLine _outline;



    /// <summary>
    /// Registers this object as the singleton used by StartTutorial; a later Tutorial that awakes
    /// replaces it.
    /// </summary>
    public void Awake() {
        _instance = this;
    }

    private void Start() {

    }


    // Starts the tutorial that belongs to the current puzzle, if there is one.
    public static void StartTutorial() {
        // Reset first so that a puzzle without a tutorial, or from any other pack, leaves None
        // rather than the previous puzzle's level.
        level = TutorialLevel.None;

        // Fire the correct demo based on the PuzzleNumber.
        if(GameState.PuzzlePackName.Equals("Casual_Pack")) {
            // Only eight puzzle numbers have a tutorial. For example, PuzzleNumber 21 gives
            // SurroundBlocks, 26 gives BombBlock, and 22 falls to default and gives None.
            switch(GameState.PuzzleNumber) {
                case 1:
                    level = TutorialLevel.GUIandSimpleChain;
                    break;
                case 3:
                    level = TutorialLevel.MatchByColorOrSymbol;
                    break;
                case 6:
                    level = TutorialLevel.Rotation;
                    break;
                case 11:
                    level = TutorialLevel.LongChains;
                    break;
                case 16:
                    level = TutorialLevel.GlassBlock;
                    break;
                case 21:
                    level = TutorialLevel.SurroundBlocks;
                    break;
                case 26:
                    level = TutorialLevel.BombBlock;
                    break;
                case 31:
                    level = TutorialLevel.Powerups;
                    break;
                default:
                    level = TutorialLevel.None;
                    break;
            }

            // Start the demo.
            if(level != TutorialLevel.None) {
                // StartCoroutine returns at once, so StartTutorial's caller goes on while the
                // tutorial plays over the following frames.
                _instance.StartCoroutine(_instance.RunTutorial(level));
            }
        }
        
    }



    /// <summary>
    /// The parameter hides the static field of the same name; StartTutorial passes that field's
    /// current value in.
    /// </summary>
    private IEnumerator RunTutorial(TutorialLevel level) {
        // Pause comes before anything is shown, so board movement is already stopped when the
        // blocker and the first tooltip appear.
        Pause();

        // Find these only once.
        if(_toolTipPopupLabel == null) {
            // GameObject.Find returns null when no object has that path, and reading .transform on
            // null then throws.
            _toolTipPopupLabel = GameObject.Find("ToolTip/Label").transform;
        }

        // Looked up here as well as in ShowPopup because ShowBlockerPopup, called just below, uses
        // _toolTipPos before any ShowPopup call.
        if(_toolTipPos == Vector3.zero) {
            _toolTipPos = GameObject.Find("ToolTipPosition").transform.position;
        }

        // The text is a little long for the ToolTip so we increased the width of the panel.
        _toolTipPopupLabel.GetComponent<UILabel>().lineWidth = 160;

        // The blocker covers the tooltip spot for 0.6 seconds before the first tooltip opens.
        yield return StartCoroutine(ShowBlockerPopup(0.6f));

        // Each case uses yield return StartCoroutine, so the code after the switch runs only after
        // the demo's last tooltip has been dismissed.
        switch(level) {
            case TutorialLevel.GUIandSimpleChain:
                yield return StartCoroutine(GUIandSimpleChainDemo());
                break;
            case TutorialLevel.MatchByColorOrSymbol:
                yield return StartCoroutine(MatchByColorOrSymbolDemo());
                break;
            case TutorialLevel.Rotation:
                yield return StartCoroutine(RotationDemo());
                break;
            case TutorialLevel.LongChains:
                yield return StartCoroutine(LongChainsDemo());
                break;
            case TutorialLevel.GlassBlock:
                yield return StartCoroutine(GlassBlockDemo());
                break;
            case TutorialLevel.BombBlock:
                yield return StartCoroutine(BombBlockDemo());
                break;
            case TutorialLevel.SurroundBlocks:
                yield return StartCoroutine(SurroundBlocksDemo());
                break;
            case TutorialLevel.Powerups:
                yield return StartCoroutine(PowerupsDemo());
                break;
            default:
                break;
        }

        // Resore the ToolTip Label.
        _toolTipPopupLabel.GetComponent<UILabel>().lineWidth = 0;

        // Resume runs last, after the demo and the label reset, so movement restarts only once the
        // whole tutorial is over.
        Resume();
    }



    // Note: Any current movement will be saved and resumed when your tutorial is over.
    private void Pause() {
        // If movement is already Paused, the saved situation is left as it is, so Resume later
        // restores whatever was last saved rather than Paused.
        if(GameState.CurrentMovementSituation != GameState.MovementSituation.Paused) {
            GameState.PauseSaveMovementSituation = GameState.CurrentMovementSituation;
            GameState.CurrentMovementSituation = GameState.MovementSituation.Paused;
        }
    }
    /// <summary>
    /// Sets the movement situation back to the saved value without any check, so it should only
    /// follow a Pause.
    /// </summary>
    private void Resume() {
        GameState.CurrentMovementSituation = GameState.PauseSaveMovementSituation;
    }


    
    /// <summary>
    /// Opens the tooltip for a message key and sets CurrentActivePopup to UIToolTip, the flag
    /// DisplayPopup polls to tell when the tooltip is closed. Keys must match a case exactly. A key
    /// with no case opens no tooltip but still sets the flag.
    /// </summary>
    private void ShowPopup(string message) {
        PopupCheck.CurrentActivePopup = PopupCheck.ActivePopup.UIToolTip;

        // Find this only once.
        if(_toolTipPos == Vector3.zero) {
             // _toolTipPos is normally already set by RunTutorial; this check covers a call made
             // before that lookup.
             _toolTipPos = GameObject.Find("ToolTipPosition").transform.position;
        }

        // The bracketed codes are NGUI color tags: [RRGGBB] starts a color and [-] ends it. The
        // third argument differs per message and is passed straight to UITooltip.ShowText.
        switch(message) {
            case "Time Bar":
                UITooltip.ShowText("[A1C9DF]Time Circle[-] \n\nThe [A1C9DF]Time Circle[-] is [00CC00]GREEN[-] when you select a block.  You must select your next block before it turns fully [FF0000]RED[-] or your chain will explode.\n\n[FFDE00]Tap to continue.",_toolTipPos,"QuestionBlock"); 
                break;
            case "Solve Button":
                UITooltip.ShowText("[A1C9DF]Solve Button[-] \n\nTap on the [A1C9DF]SOLVE[-] Button to show a DEMO of how to solve the puzzle.\n\nGreat way to solve puzzles you are stumped on.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve"); 
                break;
            case "Reset Button":
                UITooltip.ShowText("[A1C9DF]Reset Button[-] \n\nTap on the [A1C9DF]RESET[-] Button to reset the puzzle to its original state.  \n\nUse it anytime.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"EncircleBlock"); 
                break;
            case "Pause Button":
                UITooltip.ShowText("[A1C9DF]Pause Button[-] \n\nTap the [A1C9DF]PAUSE[-] Button to mute the game and display the Pause Menu.\n\nYou can return to the [A1C9DF]Main Menu[-] from here.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PauseBlock"); 
                break;
            case "FPS Button":
                UITooltip.ShowText("[A1C9DF]FPS Low[-] \n\nThis button is only visible if your frame rate is consistently below 30.\n\n[FF0000]FPS below 30 will result in lower quality gameplay.[-]\n\nThis can be fixed.  Go to the [A1C9DF]Settings[-] page from the [A1C9DF]Main Menu[-] and adjust the [A1C9DF]Visual Quality Settings[-] to achieve a better frame rate.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"QuestionBlock"); 
                break;
            case "Chain of 4":
                UITooltip.ShowText("[A1C9DF]Chains[-] \n\nYou must select a [A1C9DF]MINIMUM of FOUR blocks[-] to get your chain to explode.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve"); 
                break;
            case "Color or Symbol":
                UITooltip.ShowText("[A1C9DF]Matching Blocks[-] \n\nYou can match blocks by COLOR or by SYMBOL.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"QuestionBlock"); 
                break;
            case "Any Angle":
                UITooltip.ShowText("[A1C9DF]Linking Blocks[-] \n\nYou can create chains at any angle, you can even cross your chain.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve"); 
                break;
            case "Rotation":
                UITooltip.ShowText("[A1C9DF]Rotation[-] \n\nSome puzzles require you to ROTATE your device.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve"); 
                break;
            case "Long Chains":
                UITooltip.ShowText("[A1C9DF]Long Chains[-] \n\nChains of 10 or more blocks explode adjacent dead blocks (black blocks).\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve");
                break;
            case "Glass Block":
                UITooltip.ShowText("[A1C9DF]Glass Block[-] \n\nTap a Glass Block to break it.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve");
                break;
            case "Surround Blocks":
                UITooltip.ShowText("[A1C9DF]Surround Blocks[-] \n\nLoop your chain back to the starting block to create a lasso, grabbing all the blocks in the middle.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve");
                break;
            case "Bomb Block":
                UITooltip.ShowText("[A1C9DF]Bomb Block[-] \n\nBomb Blocks EXPLODE in time.  Usually, you must solve the puzzle before they explode.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"bombBlock1");
                break;
            case "Bomb Block 2":
                UITooltip.ShowText("[A1C9DF]Bomb Block[-] \n\nYou can SURROUND (lasso) a bomb block with your chain to destroy it.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve");
                break;
            case "Powerups 1":
                UITooltip.ShowText("[A1C9DF]Powerups[-] \n\nSome puzzles use special Powerups.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"QuestionBlock"); 
                break;
            case "Powerups 2":
                UITooltip.ShowText("[A1C9DF]Powerups[-] \n\nSome powerups fire as soon as you click on them.  Some powerups require you to select a block.\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"QuestionBlock"); 
                break;
            case "Powerups 3":
                UITooltip.ShowText("[A1C9DF]Powerups[-] \n\nIf you see powerups, try them out to see what they do.  You can always RESET the puzzle.\n\n[00CC00]After the puzzle begins click on the SOLVE Button to view a FREE Demo.[-]\n\n[FFDE00]Tap to continue.[-]",_toolTipPos,"PuzzleSolve");
                break;
        }
    }



    // Show the Blocker Popup (the image with "Tap to continue.").
    private IEnumerator ShowBlockerPopup(float time) {

        // Find this only once.
        if(_blockerPopup == null) {
            // Found only once. Its position at that moment is kept as the home it returns to after
            // every display.
            _blockerPopup = GameObject.Find("ToolTipTutorialPause").transform;
            _blockerPopupHomePos = _blockerPopup.position;
        }

        // Relies on _toolTipPos being set; RunTutorial sets it before the first call.
        _blockerPopup.position = _toolTipPos;
        // WaitForSeconds counts scaled game time, so the wait grows longer if Time.timeScale is
        // lowered.
        yield return new WaitForSeconds(time);
        _blockerPopup.position = _blockerPopupHomePos;
    }



    // DisplayPopup is used to show ToolTips.
    // Versions of DisplayPopup with and without a VectorLine outline allow you to draw a colored VectorLine around the element on screen you are describing.
    private IEnumerator DisplayPopup(string popup) {
        // Passing null outline points makes the two-argument version skip the outline step.
        yield return StartCoroutine(DisplayPopup(popup, null));
    }
    /// <summary>
    /// Shows one tooltip, waits a short grace period, draws an optional outline, waits for the
    /// tooltip to close, removes the outline, and then shows the blocker. Each demo chains these
    /// calls in sequence.
    /// </summary>
    private IEnumerator DisplayPopup(string popup, Vector3[] outlinePoints) {
        // Grace period in seconds before the outline is drawn. At 60 frames per second, 0.2
        // seconds is about 12 frames.
        float time = 0.2f;
        bool outlineDisplayed = false;

        ShowPopup(popup);

        // Allow the popup to come up.
        while(time > 0.0f && PopupCheck.CurrentActivePopup == PopupCheck.ActivePopup.UIToolTip) {
            time -= Time.deltaTime;
            yield return null;
        }

        // Show the outline for the item.
        if(PopupCheck.CurrentActivePopup == PopupCheck.ActivePopup.UIToolTip && outlinePoints != null) {
            _outline = new Vectrosity.VectorLine("Game Outline", outlinePoints, Color.green, null, 3.0f, Vectrosity.LineType.Continuous);
            _outline.layer = 8;
            // Draw3D uses the camera last passed to VectorLine.SetCamera3D, which is why every
            // demo switches to the nGUI camera before its first tooltip.
            _outline.Draw3D();
            outlineDisplayed = true;
        }

        // Wait for the user to exit the ToolTip.
        while(PopupCheck.CurrentActivePopup == PopupCheck.ActivePopup.UIToolTip) {
            yield return null;
        }

        // Remove the outline when the ToolTip is tapped.
        if(outlineDisplayed) {
            // Destroys the line's game object; _outline still refers to the old line until the
            // next outline replaces it.
            Destroy(_outline.vectorObject);
            outlineDisplayed = false;
        }

        // Show the "Tap to continue".
        yield return StartCoroutine(ShowBlockerPopup(0.4f));
    }



    /// <summary>
    /// Walks through the HUD in a fixed order: time circle, Solve, Reset, Pause and FPS buttons,
    /// then the four-block chain rule.
    /// </summary>
    private IEnumerator GUIandSimpleChainDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show the Time Circle to the user.
        Vector3 pos = GameObject.Find("Panel (HUD)/Progress Bar (Selection Timeout)").transform.position;
        // The box spans pos.x-0.02 to pos.x+0.16 and pos.y-0.1 to pos.y+0.1. For pos (1, 2, 0),
        // the corners are (1.16, 2.1), (0.98, 2.1), (0.98, 1.9) and (1.16, 1.9), then back to
        // (1.16, 2.1), and the last point is the tooltip position.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.16f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.02f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.02f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.16f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.16f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Time Bar", outlinePoints));

        // Show the Solve button to the user.
        pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Button boxes are centered on the button: 0.18 wide (±0.09) and 0.2 tall (±0.1).
        outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Solve Button", outlinePoints));

        // Show the Reset button to the user.
        pos = GameObject.Find("Panel (HUD)/Button (Reset Puzzle)").transform.position;
        outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Reset Button", outlinePoints));

        // Show the Pause button.
        pos = GameObject.Find("Panel (HUD)/Button (Pause)").transform.position;
        outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Pause Button", outlinePoints));

        // Show the FPS button.
        pos = GameObject.Find("Panel (HUD)/Button (FPS)").transform.position;
        outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        // The FPS button is forced visible only while its tooltip is open and is hidden again once
        // the tooltip is dismissed.
        MenuFPSDisplayHUD.ShowFPSButtonForTutorial();
        yield return StartCoroutine(DisplayPopup("FPS Button", outlinePoints));
        MenuFPSDisplayHUD.HideFPSButtonForTutorial();

        // Show the Solve button.
        pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        // The chain rule tooltip reuses a Solve button outline because its text tells the player
        // to use that button for a demo.
        yield return StartCoroutine(DisplayPopup("Chain of 4", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        // The voice cue and the "Begin" text mark the start of play; RunTutorial calls Resume
        // right after this demo ends.
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// Two tooltips: the matching rule with no outline, then the any-angle rule with an outline
    /// around the Solve button.
    /// </summary>
    private IEnumerator MatchByColorOrSymbolDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show Colors or Symbols tip.
        yield return StartCoroutine(DisplayPopup("Color or Symbol"));

        // Show the Solve button.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Same Solve button box as in the other demos, centered ±0.09 by ±0.1 with a segment
        // leading to the tooltip.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Any Angle", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// A single tooltip about rotating the device, with an outline around the Solve button.
    /// </summary>
    private IEnumerator RotationDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show the Solve button.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Solve button box built the same way as in the other demos.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Rotation", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// A single tooltip about long chains, with an outline around the Solve button.
    /// </summary>
    private IEnumerator LongChainsDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show the Solve button.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Solve button box built the same way as in the other demos.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Long Chains", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// A single tooltip about glass blocks, with an outline around the Solve button.
    /// </summary>
    private IEnumerator GlassBlockDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show the Solve button.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Solve button box built the same way as in the other demos.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Glass Block", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// A single tooltip about lassoing blocks, with an outline around the Solve button.
    /// </summary>
    private IEnumerator SurroundBlocksDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show the Solve button.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Solve button box built the same way as in the other demos.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Surround Blocks", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// Two tooltips: the bomb timer with no outline, then lassoing a bomb with an outline around
    /// the Solve button.
    /// </summary>
    private IEnumerator BombBlockDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show Bomb Block tip.
        yield return StartCoroutine(DisplayPopup("Bomb Block"));

        // Show the Solve button.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        // Solve button box built the same way as in the other demos.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Bomb Block 2", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }



    /// <summary>
    /// Three tooltips: two framed around the first powerup button, then one framed around the Solve
    /// button.
    /// </summary>
    private IEnumerator PowerupsDemo() {
        // Set the camera to the nGUI camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("nGUI/Camera").GetComponent<Camera>());

        // Show Powerups tip.
        Vector3 pos = GameObject.Find("Panel (HUD)/Button (Powerup 1)").transform.position;
        // This box reaches from pos.y+0.1 down to pos.y-0.5, so it is 0.6 tall instead of 0.2. For
        // pos.y = 2, it spans y 2.1 to 1.5.
        Vector3[] outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.5f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.5f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        yield return StartCoroutine(DisplayPopup("Powerups 1", outlinePoints));
        // The same points are used again; DisplayPopup draws a fresh outline from them, since the
        // first one was destroyed when its tooltip closed.
        yield return StartCoroutine(DisplayPopup("Powerups 2", outlinePoints));

        // Show the Solve button.
        pos = GameObject.Find("Panel (HUD)/Button (Solve Puzzle)").transform.position;
        outlinePoints = new Vector3[] { new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y + 0.1f, pos.z), new Vector3(pos.x - 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y - 0.1f, pos.z), new Vector3(pos.x + 0.09f, pos.y + 0.1f, pos.z), _toolTipPos };
        // The last powerup tooltip points at the Solve button instead of the powerup button.
        yield return StartCoroutine(DisplayPopup("Powerups 3", outlinePoints));

        // Switch the camera back to the game camera.
        Vectrosity.VectorLine.SetCamera3D(GameObject.Find("GameCamPrefab").GetComponent<Camera>());
        // As in the other demos, the voice cue and the "Begin" text follow the last tooltip, and
        // then RunTutorial resumes movement.
        SoundController.SoundVoiceBeginStatic();
        LabelVex.ShowPopupText("Begin");
    }
}
