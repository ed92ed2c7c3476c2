/*
 * Swaps board pieces for pooled bomb prefabs, runs their timers and explodes them in puzzle mode.
 * ReplaceWithBombBlock2 and ReplaceWithBombBlock3 return the piece's current object to the pool
 * and spawn a bomb prefab at its snapping-box position with the old scale. They repoint the
 * GamePiece at the new object and start a coroutine that binds the child BombTimer a frame later
 * and starts the matching timer stage. CheckForBombBlocks waits for a correct start orientation
 * and an unpaused game, then ignites the first stage. Run_BombBlock_Explode destroys the current
 * chain, turns the surrounding 3x3 area into dead blocks, then frees every rigidbody and spawns a
 * pooled explosion that pushes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (RunGameBoardUserFunctions))]
public class BombBlock : MonoBehaviour {
    private RunGameBoardUserFunctions _runGameBoardUserFunctions;
    private Transform _gamePieceContainer;
    private SoundController _soundController;
    /// <summary>
    /// Timer of whichever bomb was bound most recently. Each check coroutine overwrites it, so with
    /// several bombs on the board it refers only to the last one.
    /// </summary>
    private BombTimer _bombTimerScript;

    /// <summary>
    /// Set true when the first timer stage ignites and false about 0.1 s after an explosion is
    /// spawned.
    /// </summary>
    private bool _bombsRunning;
    public bool BombsRunning { get { return _bombsRunning; } set { _bombsRunning = value; } }

    // Use this for initialization
	public void Start () {
        _runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
        // New bomb objects are parented here beside the other pieces. The object must exist under
        // this path in the scene, or reading its transform in Start throws.
        _gamePieceContainer = GameObject.Find("Game Board Holder/GamePieceContainer").transform;
        _soundController = GameObject.FindWithTag("MainCamera").GetComponent<Camera>().GetComponent<SoundController>();
    }

    public void ReplaceWithBombBlock2(GamePiece gp) {
        // Scale is read before the old object goes back to the pool, so the bomb matches the size
        // of the piece it replaces.
        Vector3 currentScale = gp.Piece.localScale;
        ObjectPoolManager.DestroyPooled(gp.Piece.gameObject);
        GameObject bombBlock = ObjectPoolManager.CreatePooled(RunGameBoardObjects.bombGamePiecePrefab2,
            gp.SnappingBox.Position, Quaternion.identity);
        bombBlock.transform.parent = _gamePieceContainer;
        bombBlock.transform.localScale = currentScale;

        gp.Piece = bombBlock.transform;
        gp.GamePieceName = bombBlock.transform.name;
        gp.TheBlock = gp.Piece.GetComponent<Block>();

        // The replaced object is gone, so its anchor is cleared. Code that clears bolt targets
        // checks this field before using it.
        gp.LightningAnchor = null;

        // Timer setup runs in a coroutine and waits one frame after the spawn.
        StartCoroutine(CheckForBombBlocks2(gp));
    }

    /// <summary>
    /// Same steps as ReplaceWithBombBlock2, using the third bomb prefab, the second switch sound
    /// and the third timer stage.
    /// </summary>
    public void ReplaceWithBombBlock3(GamePiece gp) {
        Vector3 currentScale = gp.Piece.localScale;
        ObjectPoolManager.DestroyPooled(gp.Piece.gameObject);
        GameObject bombBlock = ObjectPoolManager.CreatePooled(RunGameBoardObjects.bombGamePiecePrefab3,
            gp.SnappingBox.Position, Quaternion.identity);
        bombBlock.transform.parent = _gamePieceContainer;
        bombBlock.transform.localScale = currentScale;

        gp.Piece = bombBlock.transform;
        gp.GamePieceName = bombBlock.transform.name;
        gp.TheBlock = gp.Piece.GetComponent<Block>();

        gp.LightningAnchor = null;

        StartCoroutine(CheckForBombBlocks3(gp));
    }

    /// <summary>
    /// Does nothing in the PuzzleCreator scene. Elsewhere it waits 0.1 s, then for a correct start
    /// orientation, then for the pause to end. It then re-checks the mode, the reset state and the
    /// bomb shape, because any of these may have changed during the waits.
    /// </summary>
    public IEnumerator CheckForBombBlocks(GamePiece gp) {
        if (Application.loadedLevelName != "PuzzleCreator") {
            yield return new WaitForSeconds(0.1f);

            while (!GameState.CorrectStartOrientation) {
                yield return null;
            }

            while (GameState.CurrentMovementSituation == GameState.MovementSituation.Paused) {
                yield return null;
            }

            if (GameState.CurrentGameMode == GameState.GameMode.Puzzle && GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset &&
                gp.TheBlock.TheBlockShape == Block.BlockShape.Bomb) {
                _bombTimerScript = gp.Piece.GetComponentInChildren<BombTimer>();
                _bombTimerScript.BombBlockLocationSet(gp);

                _soundController.SoundBombIgnite();
                StartCoroutine(_bombTimerScript.BombBlockTimer1());
                _bombsRunning = true;
            }
        }
    }

    private IEnumerator CheckForBombBlocks2(GamePiece gp) {
        // The child BombTimer is fetched only on the frame after the bomb object was spawned.
        yield return null;
        _bombTimerScript = gp.Piece.GetComponentInChildren<BombTimer>();
        _bombTimerScript.BombBlockLocationSet(gp);

        _soundController.SoundBombSwitch1();
        StartCoroutine(_bombTimerScript.BombBlockTimer2());
    }

    private IEnumerator CheckForBombBlocks3(GamePiece gp) {
        yield return null;
        _bombTimerScript = gp.Piece.GetComponentInChildren<BombTimer>();
        _bombTimerScript.BombBlockLocationSet(gp);

        _soundController.SoundBombSwitch2();
        StartCoroutine(_bombTimerScript.BombBlockTimer3());
    }

    public void Run_BombBlock_Explode(GamePiece gamePiece) {
        StartCoroutine(Run_BombBlock_Explode_I(gamePiece));
    }

    private IEnumerator Run_BombBlock_Explode_I(GamePiece gamePiece) {
        // Waits until some other phase sets a movement situation other than None.
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None) {
            yield return null;
        }

        if (GameState.CurrentGameMode == GameState.GameMode.Puzzle && GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset) { 
            if (gamePiece.Piece != null && gamePiece.TheBlock.TheBlockShape == Block.BlockShape.Bomb) {
                // In the PuzzleCreator scene the timer's active flag is ignored, so a bomb there
                // explodes as soon as this runs.
                if (gamePiece.Piece.GetComponentInChildren<BombTimer>().BombActive ||
                    Application.loadedLevelName == "PuzzleCreator") {

                    // Setting None here makes other coroutines that wait while the situation is
                    // None hold until the explosion finishes.
                    GameState.CurrentMovementSituation = GameState.MovementSituation.None;
                    _runGameBoardUserFunctions.DestroyChain(false, true, true);
                    RunGameBoardObjects.BombBlock_Explode = false;

                    // The blast covers every piece within one row and one column of the bomb, the
                    // bomb included. For example, a bomb at row 4, column 3 hits rows 3–5 and
                    // columns 2–4, up to nine pieces, and fewer at a board edge.
                    List<GamePiece> blastAreaPieces = RunGameBoardObjects.GamePieces.FindAll(g => g.SnappingBox.Row >= gamePiece.SnappingBox.Row - 1 &&
                        g.SnappingBox.Row <= gamePiece.SnappingBox.Row + 1 && g.SnappingBox.Column <= gamePiece.SnappingBox.Column + 1 &&
                        g.SnappingBox.Column >= gamePiece.SnappingBox.Column - 1);

                    foreach (GamePiece g in blastAreaPieces) {
                        _runGameBoardUserFunctions.ReplaceWithDeadBlock(g, true);
                    }
                    StartCoroutine(Run_BombBlock_Explode_II(gamePiece));
                }
            }
        }
    }

    private IEnumerator Run_BombBlock_Explode_II(GamePiece gamePiece) {
        // The sound plays, then the coroutine waits while any earlier explosion is still marked as
        // occurring.
        if (GameState.CurrentGameMode == GameState.GameMode.Puzzle && GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset) {
            _soundController.SoundBombExplode();
            yield return null;

            while (GameState.ExplosionOccuring) {
                yield return null;
            }
        }

        if (GameState.CurrentGameMode == GameState.GameMode.Puzzle && GameState.CurrentMovementSituation != GameState.MovementSituation.PuzzleModeReset) { 
            // Every piece on the board becomes non-kinematic, not just the blast area, so the
            // explosion force can move the whole board.
            foreach (GamePiece g in RunGameBoardObjects.GamePieces) {
                g.Piece.rigidbody.isKinematic = false;
            }
            GameState.CurrentMovementSituation = GameState.MovementSituation.None;
            GameState.BombBlockExplosionOccuring = true;
            // The explosion flag and a 0.3 s timer are set for the code that watches GameState;
            // BombBlockExplosionOccuring is cleared again by the end-of-game board reset.
            GameState.ExplosionTimer = 0.3f;

            GameObject explosion = ObjectPoolManager.CreatePooled(RunGameBoardObjects.bombBlockExplosionPrefab, gamePiece.SnappingBox.Position, Quaternion.identity);
            explosion.GetComponent<ForceApplication>().Explode();
            // BombsRunning stays true for 0.1 s after the explosion is spawned.
            yield return new WaitForSeconds(0.1f);
            _bombsRunning = false;
        }
    }
}
