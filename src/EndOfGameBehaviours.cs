/*
 * Plays the end-of-puzzle animations and returns the board and GameState to the pre-game state.
 * EndGameRandom and GameOverEffects wait for the shared movement situation to leave None, detach
 * lightning bolts from chained pieces and start LaunchEndBehavior. LaunchEndBehavior clears the
 * powerup flags, sets the situation to Down and runs one of four animations picked at random. Each
 * animation waits for a situation other than None, sets None, moves the pieces, then calls
 * ResetGameBoard to destroy every piece and ResetGameToPreGameState to switch to the main-menu
 * mode. The movement situation serves as a handshake: None holds other waiting coroutines back,
 * and Down lets the next stage proceed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

// Puzzle
public class EndOfGameBehaviours : MonoBehaviour {
    private RunGameBoardUserFunctions _runGameBoardUserFunctions;
    private SoundController _soundController;
    /// <summary>
    /// Index from 0 to 3 that picks GameOverEffects' end animation.
    /// </summary>
    private int _random;
    private Transform _boundriesGameBoard;
    private HumSoundEffect _humEffect;
    private GameObject _camera;
    private RunGameBoardPuzzle _runGameBoardPuzzle;

    /// <summary>
    /// If this is set before GameOverEffects finishes its end animation, the main menu is shown
    /// instead of the stats screen, and the flag is cleared.
    /// </summary>
    public bool quitGame;

    // Use this for initialization
    public void Start() {
        _runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
        _runGameBoardPuzzle = GameObject.Find("Game Board").GetComponent<RunGameBoardPuzzle>();
        _soundController = GameObject.FindWithTag("MainCamera").GetComponent<SoundController>();
        _boundriesGameBoard = GameObject.Find("BoundriesGameBoard").transform;

        _camera = GameObject.FindWithTag("MainCamera");
        _humEffect = _camera.transform.FindChild("BlockHumEffect").GetComponent<HumSoundEffect>();

        quitGame = false;
    }

    // Puzzle
    public IEnumerator EndGameRandom() {
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }
        // Change LightningBlock anchors
        RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);

        foreach (GamePiece gp in RunGameBoardObjects.LitGamePieces) {
            if (gp.LightningAnchor) {
                gp.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;
            }
        }

        // The integer overload of Random.Range excludes its upper bound, so i runs from 0 to 3,
        // one value for each EndType.
        int i = UnityEngine.Random.Range(0, 4);

        switch (i) {
            case 0 :
                StartCoroutine(LaunchEndBehavior(EndType.Drop));
                break;
            case 1 :
                StartCoroutine(LaunchEndBehavior(EndType.FlyBack));
                break;
            case 2 :
                StartCoroutine(LaunchEndBehavior(EndType.Flyout));
                break;
            case 3 :
                StartCoroutine(LaunchEndBehavior(EndType.FlyRandom));
                break;
        }
    }

    public IEnumerator GameOverEffects() {
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }
        // Sets None so that other coroutines waiting on the movement situation hold while the
        // game-over effects play.
        GameState.CurrentMovementSituation = GameState.MovementSituation.None;

        _humEffect.HumStop();

        // Change LightningBlock anchors
        RunGameBoardObjects.LitGamePieces = RunGameBoardObjects.GamePieces.FindAll(g => g.InChain == true);

        foreach (GamePiece gp in RunGameBoardObjects.LitGamePieces) {
            if (gp.LightningAnchor) {
                gp.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;
            }
        }

        _soundController.SoundVoiceGameOver();

        // Play the Jelly animation
        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            // Only pieces with an Animation somewhere under them play the jelly animation; the
            // others are skipped.
            if (g.Piece.GetComponentInChildren<Animation>() != null) {
                g.Piece.GetComponentInChildren<Animation>().Play();
            }
        }
        yield return new WaitForSeconds(0.75f);

        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            if (g.Piece.GetComponentInChildren<Animation>() != null) {
                // After 0.75 s the wrap mode is switched to Once. The loop below then polls
                // isPlaying until the animations stop, and Loop is restored afterwards.
                g.Piece.GetComponentInChildren<Animation>().wrapMode = WrapMode.Once;
            }
        }

        yield return new WaitForSeconds(0.1f);

        // Repeats until no piece's animation is playing, re-checking every two frames.
        bool continueEffects = false;
        while (!continueEffects) {
            continueEffects = true;
            foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
                if (g.Piece.GetComponentInChildren<Animation>() != null && g.Piece.GetComponentInChildren<Animation>().isPlaying) {
                    continueEffects = false;
                }
            }
            if (!continueEffects) {
                yield return null;
                yield return null;
            }
        }

        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            if (g.Piece.GetComponentInChildren<Animation>() != null) {
                g.Piece.GetComponentInChildren<Animation>().wrapMode = WrapMode.Loop;
            }
        }

        _random = UnityEngine.Random.Range(0, 4);
        // Setting Down lets the chosen animation's wait on None pass straight away.
        GameState.CurrentMovementSituation = GameState.MovementSituation.Down;

        switch (_random) {
            case 0 :
                // Yielding on the started coroutine makes this method wait for the whole animation
                // and board reset before choosing the menu or the stats screen.
                yield return StartCoroutine(LaunchEndBehavior(EndType.Drop));
                break;
            case 1:
                yield return StartCoroutine(LaunchEndBehavior(EndType.Flyout));
                break;
            case 2 :
                yield return StartCoroutine(LaunchEndBehavior(EndType.FlyBack));
                break;
            case 3 :
                yield return StartCoroutine(LaunchEndBehavior(EndType.FlyRandom));
                break;
        }
        if (quitGame) { 
            quitGame = false;
            DisplayMainMenu(2);
        } else { 
            StartCoroutine(DisplayStatsScreen(1));
        }
    }

    /// <summary>
    /// Plays the no-moves voice line, waits 1.5 s, then runs the full game-over sequence.
    /// </summary>
    public IEnumerator NoMovesEffects() {
        _soundController.SoundVoiceNoMoves();
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(GameOverEffects());
    }

    /// <summary>
    /// Resets at once with no end animation, then starts the stats-screen coroutine.
    /// </summary>
    public void EndGamePuzzle() {
        ResetGameBoard();

        ResetGameToPreGameState();
        StartCoroutine(DisplayStatsScreen(2));
    }

    public void EndGamePuzzleReset() {
        ResetGameBoard();
        ResetGameToPreGameState();
    }

    public void EndGamePuzzleSetup() {
        ResetGameBoard();
        ResetGameToPreGameState();
    }

    /// <summary>
    /// Clears the metal blocks and the pieces but leaves the game mode and movement situation as
    /// they are, unlike the other reset entry points.
    /// </summary>
    public void RetryPuzzle() {
        _runGameBoardPuzzle.ClearMetalBlocks();
        ResetGameBoard();
    }

    public void QuitFromPause() {
    }

    // Puzzle methods //////////////////////////////////
    private IEnumerator LaunchEndBehavior(EndType endType) {
        RunGameBoardObjects.Powerup_BombBlock = false;
        RunGameBoardObjects.Powerup_PickOneColour = false;
        RunGameBoardObjects.Powerup_Xblocks = false;
        RunGameBoardObjects.Powerup_FireBlock = false;

        // Setting Down lets the animation coroutine's opening wait on None pass.
        GameState.CurrentMovementSituation = GameState.MovementSituation.Down;

        switch (endType) {
            case EndType.Drop :
                yield return StartCoroutine(BlockDrop());
                break;
            case EndType.Flyout:
                yield return StartCoroutine(BlockFlyout());
                break;
            case EndType.FlyBack:
                yield return StartCoroutine(BlockFlyBack());
                break;
            case EndType.FlyRandom:
                yield return StartCoroutine(BlockFlyRandom());
                break;
        }
    }

    private IEnumerator BlockDrop() {
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }
        GameState.CurrentMovementSituation = GameState.MovementSituation.None;
        _soundController.SoundEffectGameOver();

        List<GamePiece> gps = new List<GamePiece>();

        // Setup the positions to take GamePieces towards before the mayhem
        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            // Range(1, 6) gives 1 to 5. Values 1 to 4 shift the piece's target depth by +10, +8,
            // −4 or +4. Value 5 keeps the current position, so that piece counts as arrived on the
            // first frame.
            int randomDepth = UnityEngine.Random.Range(1, 6);
            switch (randomDepth) {
                case 1:
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z + 10);
                    break;
                case 2:
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z + 8);
                    break;
                case 3:
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 4);
                    break;
                case 4:
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z + 4);
                    break;
                default:
                    g.RandomizePowerupPosition = g.Piece.position;
                    break;
            }
            g.RandomizePowerupPositionReached = false;
            g.StartPosition = g.Piece.position;
            gps.Add(g);
        }
        // time counts down from 0.2 s. Lerp(target, start, time / originalTime) moves a piece from
        // its start toward its target as the ratio falls from 1 to 0. For example, at 60 fps the
        // ratio is about 0.5 after six frames, so pieces are halfway. Once time goes below zero
        // Lerp clamps to the target, the distance drops to 0.1 or less, and the piece is marked
        // reached.
        float time = 0.2f;
        float originalTime = time;

        // Having set up the GamePieces, perform the Randomize action
        while (gps.Count > 0) {
            time -= Time.deltaTime;

            foreach (GamePiece g in gps) {
                if (Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > 0.1) {
                    g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time / originalTime);
                } else {
                    g.Piece.position = g.RandomizePowerupPosition;
                    g.RandomizePowerupPositionReached = true;
                }
            }
            // Pieces that have arrived are dropped from the list, so the loop ends only when every
            // piece has reached its target.
            gps.RemoveAll(g => g.RandomizePowerupPositionReached);
            yield return null;
        }

        // Turn off the boundries
        _boundriesGameBoard.gameObject.SetActiveRecursively(false);

        // Third phase - back in their place, but "false" the built-in Position Randomizer
        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            g.Piece.rigidbody.isKinematic = false;
            g.Piece.rigidbody.useGravity = true;
            g.Piece.rigidbody.constraints = RigidbodyConstraints.None;
            if (g.LightningAnchor) {
                g.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;
            }
            // The 0.025 s wait after each piece staggers the drop, so releasing N pieces takes
            // about N × 0.025 s.
            yield return new WaitForSeconds(0.025f);
        }

        // The pieces fall for 4 s, then ResetGameBoard clears the explosion flag and timer set
        // here.
        GameState.ExplosionOccuring = true;
        GameState.ExplosionTimer = 15f;

        yield return new WaitForSeconds(4);
        ResetGameBoard();

        ResetGameToPreGameState();
    }

    /// <summary>
    /// Per-piece form of the depth move in BlockDrop, taking 0.9 s and yielding each frame until
    /// this one piece arrives.
    /// </summary>
    private IEnumerator BlockDrop_Section2(GamePiece g) {
        float time = 0.9f;
        float originalTime = time;

        while (g.RandomizePowerupPositionReached == false) {
            time -= Time.deltaTime;
            if (Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > 0.1) {
                g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time / originalTime);
            } else {
                g.Piece.position = g.RandomizePowerupPosition;
                g.RandomizePowerupPositionReached = true;
            }
            yield return null;
        }
    }

    private IEnumerator BlockFlyout() {
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }
        GameState.CurrentMovementSituation = GameState.MovementSituation.None;
        _soundController.SoundEffectGameOver();
        // Process for List<GamePiece> pieces
        List<GamePiece> pieces = RunGameBoardObjects.GamePieces.FindAll(g => g.Piece != null);
        // Initialize with dummy info.  If there is a GamePiece in Row 5, Column 3, it will .Add(g) to it
        GamePiece hitCameraPiece = new GamePiece();

        foreach (GamePiece g in pieces) {
            // The piece that rises depends on the row count: row 5, column 3 on a 9-row board,
            // otherwise row 4, column 3. That piece moves 50 up and 50 along −z; every other piece
            // only moves 50 along −z.
            if (RunGameBoardObjects.NumberOfRows == 9) {
                if (g.SnappingBox.Row == 5 && g.SnappingBox.Column == 3) {
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y + 50, g.Piece.position.z - 50);
                    hitCameraPiece = g;
                } else {
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 50);
                }
            } else {
                if (g.SnappingBox.Row == 4 && g.SnappingBox.Column == 3) {
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y + 50, g.Piece.position.z - 50);
                    hitCameraPiece = g;
                } else {
                    g.RandomizePowerupPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z - 50);
                }
            }
            
            g.RandomizePowerupPositionReached = false;
            g.StartPosition = g.Piece.position;
        }

        float time = 1f;
        float originalTime = time;

        // The chosen piece waits while the rest move, then makes its own 0.25 s move afterwards.
        pieces.Remove(hitCameraPiece);

        // Perform the Randomize action - excluding the GamePiece in Row5, Column3
        while (pieces.Count > 0) {
            time -= Time.deltaTime;

            foreach (GamePiece g in pieces) {
                // The exact comparisons here and in RemoveAll work because a piece within 0.1 of
                // its target is snapped onto it.
                if (g.Piece.position != g.RandomizePowerupPosition) {
                    if (Vector3.Distance(g.Piece.position, g.RandomizePowerupPosition) > 0.1) {
                        g.Piece.position = Vector3.Lerp(g.RandomizePowerupPosition, g.StartPosition, time / originalTime);
                    } else {
                        g.Piece.position = g.RandomizePowerupPosition;
                    }
                }
            }
            pieces.RemoveAll(p => p.Piece.position == p.RandomizePowerupPosition);

            yield return null;
        }

        time = 0.25f;
        originalTime = time;
        if (hitCameraPiece.Piece != null) {
            while (hitCameraPiece.Piece.position != hitCameraPiece.RandomizePowerupPosition) {
                time -= Time.deltaTime;
                if (Vector3.Distance(hitCameraPiece.Piece.position, hitCameraPiece.RandomizePowerupPosition) > 0.1) {
                    hitCameraPiece.Piece.position = Vector3.Lerp(hitCameraPiece.RandomizePowerupPosition, hitCameraPiece.StartPosition, time / originalTime);
                } else {
                    hitCameraPiece.Piece.position = hitCameraPiece.RandomizePowerupPosition;
                }
                yield return null;
            }
        }
        // After all pieces have moved, the coroutine waits 1 s before resetting.
        yield return new WaitForSeconds(1);
        ResetGameBoard();

        ResetGameToPreGameState();
    }

    private IEnumerator BlockFlyBack() {
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }
        GameState.CurrentMovementSituation = GameState.MovementSituation.None;
        _soundController.SoundEffectGameOver();
        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            // These random vectors serve as look directions for LookRotation, not as positions;
            // each component lies between −359 and 359.
            g.RandomizePowerupPosition = new Vector3(UnityEngine.Random.Range(-359f, 359f), UnityEngine.Random.Range(-359f, 359f), UnityEngine.Random.Range(-359f, 359f));
        }
        float speedMovement = 15f;
        float time = 4f;
        while (time > 0f) {
            time -= Time.deltaTime;
            foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
                // A Slerp factor of deltaTime turns each piece gradually toward its random
                // direction while it keeps moving forward. Speed grows by 0.4 each frame, so the
                // result depends on frame rate. At 60 fps, about 240 frames over 4 s bring the
                // speed from 15 to about 111.
                g.Piece.rotation = Quaternion.Slerp(g.Piece.rotation, Quaternion.LookRotation(g.RandomizePowerupPosition, g.Piece.up), 1 * Time.deltaTime);
                g.Piece.position += g.Piece.forward * speedMovement * Time.deltaTime;
            }
            speedMovement += 0.4f;
            yield return null;
        }
        ResetGameBoard();

        ResetGameToPreGameState();
    }

    private IEnumerator BlockFlyRandom() {
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }
        GameState.CurrentMovementSituation = GameState.MovementSituation.None;
        _soundController.SoundEffectGameOver();
        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            g.RandomizePowerupPosition = new Vector3(UnityEngine.Random.Range(-359f, 359f), UnityEngine.Random.Range(-359f, 359f), UnityEngine.Random.Range(-359f, 359f));
        }

        float speedMovement = 10f;
        float speedRotation = 10f;
        // First every piece turns toward its random direction for 0.25 s at a factor of 10 ×
        // deltaTime. Then the pieces fly straight for 4 s, gaining 0.5 speed each frame.
        float time = 0.25f;

        while (time > 0f) {
            time -= Time.deltaTime;
            foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
                g.Piece.rotation = Quaternion.Slerp(g.Piece.rotation, Quaternion.LookRotation(g.RandomizePowerupPosition, g.Piece.up), speedRotation * Time.deltaTime);
            }
            yield return null;
        }

        time = 4f;
        speedMovement = 15f;
        while (time > 0f) {
            time -= Time.deltaTime;
            foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
                g.Piece.position += g.Piece.forward * speedMovement * Time.deltaTime;
            }
            speedMovement += 0.5f;
            yield return null;
        }

        ResetGameBoard();

        ResetGameToPreGameState();
    }

    /// <summary>
    /// Frees every piece and blasts them from the first piece that has an object. That piece's
    /// explosion power is raised for the blast and restored after the 5 s wait, before the reset.
    /// </summary>
    private IEnumerator ExplodeOut() {
        _boundriesGameBoard.gameObject.SetActiveRecursively(false);

        // Third phase - back in their place, but "false" the built-in Position Randomizer
        foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
            g.Piece.rigidbody.isKinematic = false;
            g.Piece.rigidbody.constraints = RigidbodyConstraints.None;
            if (g.LightningAnchor) {
                g.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;
            }
        }

        // Fails if GamePieces holds no piece with an object, since gp is then null.
        GamePiece gp = RunGameBoardObjects.GamePieces.Find(g => g.Piece != null);
        ObjectPoolManager.CreatePooled(RunGameBoardObjects.twoXExplosionPrefab, gp.Piece.position, Quaternion.identity);

        float savedExplosionPower = gp.Piece.GetComponent<ForceApplication>().explosionPower;
        gp.Piece.GetComponent<ForceApplication>().explosionPower = 1000000;
        gp.Piece.GetComponent<ForceApplication>().Explode();

        GameState.ExplosionOccuring = true;
        GameState.ExplosionTimer = 15f;

        yield return new WaitForSeconds(5);

        gp.Piece.GetComponent<ForceApplication>().explosionPower = savedExplosionPower;

        ResetGameBoard();

        ResetGameToPreGameState();
    }

    /// <summary>
    /// Clears all explosion state, detaches bolts, makes each piece kinematic, passes it to
    /// DestroyGamePiece and decrements BlocksDestroyed once per piece. Finally it turns the
    /// boundaries back on after BlockDrop or ExplodeOut turned them off.
    /// </summary>
    private void ResetGameBoard() {
        GameState.ExplosionOccuring = false;
        GameState.ExplosionTimer = 0;
        GameState.BombBlockExplosionOccuring = false;

        // The loop walks a FindAll copy rather than GamePieces itself, so it stays valid even if
        // DestroyGamePiece changes that list.
        List<GamePiece> pieces = RunGameBoardObjects.GamePieces.FindAll(g => g.Piece != null);

        foreach (GamePiece gp in pieces) {
            if (gp.LightningAnchor) {
                gp.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;
            }
            gp.Piece.rigidbody.isKinematic = true;

            _runGameBoardUserFunctions.DestroyGamePiece(gp);

            RunGameBoardObjects.BlocksDestroyed -= 1;

        }
        _boundriesGameBoard.gameObject.SetActiveRecursively(true);
    }

    // Puzzle
    private void ResetGameToPreGameState() {
        // CorrectStartOrientation is cleared so that CheckForBombBlocks waits for a fresh
        // orientation in the next game.
        GameState.CurrentMovementSituation = GameState.MovementSituation.PreGame;
        GameState.CurrentGameMode = GameState.GameMode.MainMenu;
        GameState.CorrectStartOrientation = false;
    }

    /// <summary>
    /// Metal blocks are cleared unless gameMode is 1; the only call here passes 2. The board is
    /// reset again before the menu loads over 0.5 s.
    /// </summary>
    private void DisplayMainMenu(int gameMode) {
        GameState.CurrentMovementSituation = GameState.MovementSituation.PreGame;
        GameState.CurrentGameMode = GameState.GameMode.MainMenu;

        if (gameMode != 1) {
            _runGameBoardPuzzle.ClearMetalBlocks();
        }

        ResetGameToPreGameState();
        ResetGameBoard();
        // Requires an object with this exact name holding a MenuLoad component.
        StartCoroutine(GameObject.Find("Panel (Parent)").GetComponent<MenuLoad>().LoadMainMenu(0.5f, false));
    }

    // Puzzle
    private IEnumerator DisplayStatsScreen(int gameMode) {
        GameState.CurrentGameMode = GameState.GameMode.MainMenu;
        yield return new WaitForSeconds(0.50f);
    }

    /// <summary>
    /// The four end animations that LaunchEndBehavior can run.
    /// </summary>
    public enum EndType {
        Drop, Flyout, FlyBack, FlyRandom
    }
}
