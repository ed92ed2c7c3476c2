/*
 * Runs the black hole power-up: pieces near the board's center are pulled, nearest first, toward
 * points of a black hole prefab and then handed to DestroyGamePiece, after which an explosion is
 * spawned. Start caches the sibling RunGameBoardUserFunctions and the main camera with its
 * SoundController. Start also runs SpinUpParticles, which looks up the prefab's PHome and its four
 * points during its first, synchronous step. PowerUp_BlackHole is the entry point; it starts
 * Run_PowerUp_BlackHole, which finds the center, splits nearby pieces into three rings and starts
 * one falling coroutine per piece at spaced intervals. The ring tests and the sort comparer share
 * the _midPoint field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(RunGameBoardUserFunctions))]
public class PowerUpBlackHole : MonoBehaviour
{

    public GameObject blackHolePrefab;
    /////Private Variables
    private RunGameBoardUserFunctions _runGameBoardUserFunctions;
    private SoundController _soundController;
    private Transform _blackHolePHome;
    private Transform _blackHolePFace;
    /// <summary>
    /// Filled once in SpinUpParticles with P1 to P4; each falling piece picks one of these as its
    /// target.
    /// </summary>
    private List<Transform> _blackHolePoints = new List<Transform>();
    private Camera _camera;

    /// <summary>
    /// The board center is set by Run_PowerUp_BlackHole and is also read by
    /// SortGamePiecesByDistanceFromCenter, so it must be set before the rings are sorted.
    /// </summary>
    private Vector3 _midPoint = Vector3.zero;
    public void Start()
    {
        _runGameBoardUserFunctions = transform.GetComponent<RunGameBoardUserFunctions>();
        _camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        _soundController = _camera.GetComponent<SoundController>();	/////Access Sound Controller Script on MainCamera
        StartCoroutine(SpinUpParticles());
    }

    public void PowerUp_BlackHole()
    {
	// The power-up only starts while some movement situation is in progress; the coroutine later
	// switches the situation to None itself.
	if(GameState.CurrentMovementSituation != GameState.MovementSituation.None)
	{
        
        _soundController.SoundVoiceBlackHole();	/////Announce Power Up
        LabelVex.ShowPopupText("Black Hole");

        StartCoroutine(Run_PowerUp_BlackHole());
    }
	}

    private IEnumerator SpinUpParticles()
    {
        // The prefab has to be active for GameObject.Find to see PHome and its points, which are
        // looked up by path here, once.
        blackHolePrefab.SetActiveRecursively(true);
        _blackHolePHome = GameObject.Find("BlackHole/PHome").transform;
        // i runs from 1 to 4, giving exactly four points, which Random.Range(0, 4) in the falling
        // coroutine indexes.
        for (int i = 1; i < 5; i++)
        {
            _blackHolePoints.Add(GameObject.Find("BlackHole/PHome/P" + i).transform);
        }

        yield return new WaitForSeconds(3f);
        blackHolePrefab.SetActiveRecursively(false);
    }

    private IEnumerator Run_PowerUp_BlackHole()
    {
        /////Wait for Explosion Loop to end before setting to None
        while (GameState.CurrentMovementSituation == GameState.MovementSituation.None)
        {
            yield return null;
        }
        _camera.animation.Play("CameraFishEye");
        
        GameState.CurrentMovementSituation = GameState.MovementSituation.None;
        GameState.ConsumePowerUp = DataContracts.ConsumePowerUpState.Consume;

        List<GamePiece> blackHoleGamePieces1 = new List<GamePiece>();
        List<GamePiece> blackHoleGamePieces2 = new List<GamePiece>();
        List<GamePiece> blackHoleGamePieces3 = new List<GamePiece>();

        // The puzzle's own size is preferred; the general board row and column counts are used
        // when no ComplexPuzzleSetup is found under the puzzle object.
        ComplexPuzzleSetup puzzleSetup = RunGameBoardPuzzle.PuzzleSetupGameObject.GetComponentInChildren<ComplexPuzzleSetup>();
        float approxMiddleRow = 0;
        float approxMiddleCol = 0;

        if (puzzleSetup != null)
        {

            approxMiddleRow = puzzleSetup.rows/2f;
            approxMiddleCol = puzzleSetup.columns / 2f;
        }
        else
        {
            approxMiddleRow = RunGameBoardObjects.NumberOfRows/2f;
            approxMiddleCol = RunGameBoardObjects.NumberOfColumns/2f;
        }

        // Depth comes from the cell at column 1, row 1; x and y are found below from cells in that
        // column and row, with numbering starting at 1.
        _midPoint.z = RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider s) { return (s.Column == 1 && s.Row == 1); }).Position.z;
        
		// An even row count gives a whole half, so the center lies between two cells: with 8 rows
		// the half is 4, and y is halfway between rows 4 and 5. An odd count such as 7 gives 3.5,
		// and the center is row (int)3.5 + 1 = 4, the middle cell.
		if ((int)approxMiddleRow == approxMiddleRow)
        {
            //we just hit the middle
            int midSmall = (int)approxMiddleRow;
            int midLarge = midSmall + 1;

            _midPoint.y = RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider s) { return (s.Column == 1 && s.Row == midSmall); }).Position.y +
            (RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider s) { return (s.Column == 1 && s.Row == midLarge); }).Position.y -
            RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider s) { return (s.Column == 1 && s.Row == midSmall); }).Position.y)/2f;
        }
        else
        {

            _midPoint.y = RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider g) { return (g.Column == 1 && g.Row == (int)approxMiddleRow + 1); }).Position.y;
        }
        
		// The same choice is made for columns, measured along row 1: 6 columns gives the midpoint
		// of columns 3 and 4, while 5 columns gives column 3.
		if ((int)approxMiddleCol == approxMiddleCol)
        {
            //we just hit the middle
            int midSmall = (int)approxMiddleCol;
            int midLarge = midSmall + 1;

            _midPoint.x = RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider g) { return (g.Column == midSmall && g.Row == 1); }).Position.x +
            (RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider g) { return (g.Column == midLarge && g.Row == 1); }).Position.x -
            RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider g) { return (g.Column == midSmall && g.Row == 1); }).Position.x)/2f;
        }
        else
        {

            _midPoint.x = RunGameBoardObjects.SnappingBoxColliders.Find
            (delegate(SnappingBoxCollider g) { return (g.Column == (int)approxMiddleCol + 1 && g.Row == 1); }).Position.x;
        }
		
        // Pieces are sorted into rings by the distance from the center to their snapping box.
        // After the moves below, list 1 holds distances under 2, list 2 holds distances from 2 to
        // under 4, and list 3 holds distances from 4 to under 8.5. A piece at distance 3, for
        // example, ends up in list 2 only.
        foreach (GamePiece g in RunGameBoardObjects.GamePieces)
        {
            if (Vector3.Distance(_midPoint, g.SnappingBox.Position) < 8.5f)
            {
                blackHoleGamePieces3.Add(g);
            }
        }

        foreach (GamePiece g in blackHoleGamePieces3)
        {
            if (Vector3.Distance(_midPoint, g.SnappingBox.Position) < 4f)
            {
                blackHoleGamePieces2.Add(g);
            }
        }

        foreach (GamePiece g in blackHoleGamePieces2)
        {
            blackHoleGamePieces3.Remove(g);
        }

        foreach (GamePiece g in blackHoleGamePieces2)
        {
            if (Vector3.Distance(_midPoint, g.SnappingBox.Position) < 2f)
            {
                blackHoleGamePieces1.Add(g);
            }
        }

        foreach (GamePiece g in blackHoleGamePieces1)
        {
            blackHoleGamePieces2.Remove(g);
        }

        blackHoleGamePieces1.RemoveAll(delegate(GamePiece g) {return (g == null);});
        blackHoleGamePieces2.RemoveAll(delegate(GamePiece g) { return (g == null); });
        blackHoleGamePieces3.RemoveAll(delegate(GamePiece g) { return (g == null); });

        // Each ring is sorted nearest first, so pieces are pulled from the center outward, ring by
        // ring.
        blackHoleGamePieces1.Sort(SortGamePiecesByDistanceFromCenter);
        blackHoleGamePieces2.Sort(SortGamePiecesByDistanceFromCenter);
        blackHoleGamePieces3.Sort(SortGamePiecesByDistanceFromCenter);


        // This one fixed point is stored on every piece and is also where the explosion is created
        // at the end.
        Vector3 blackHolePosition = new Vector3(-7.74f, -1.63f, 151);

        /////Show Black Hole Animation
        blackHolePrefab.SetActiveRecursively(true);
		
		////Go through each list of game pieces, sorted by length from center
        foreach (GamePiece g in blackHoleGamePieces1)
        {
            g.InChain = true;					/////Set Each Item as part of the Exploding Chain
            // StartPosition is the far end of the lerp in the falling coroutine, and resetting
            // RandomizePowerupPositionReached is what lets that coroutine's loop run.
            g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);
            g.RandomizePowerupPosition = blackHolePosition;
            g.RandomizePowerupPositionReached = false;
        }

        foreach (GamePiece g in blackHoleGamePieces2)
        {
            g.InChain = true;					/////Set Each Item as part of the Exploding Chain
            g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);
            g.RandomizePowerupPosition = blackHolePosition;
            g.RandomizePowerupPositionReached = false;
        }

        foreach (GamePiece g in blackHoleGamePieces3)
        {
            g.InChain = true;					/////Set Each Item as part of the Exploding Chain
            g.StartPosition = new Vector3(g.Piece.position.x, g.Piece.position.y, g.Piece.position.z);
            g.RandomizePowerupPosition = blackHolePosition;
            g.RandomizePowerupPositionReached = false;
        }
		
		_soundController.SoundBlackHole();
		
        float totalTime = 1.3f;


        
        int totalPieces = blackHoleGamePieces1.Count + blackHoleGamePieces2.Count + blackHoleGamePieces3.Count;

        // The starts are spread over about 1.3 seconds: with 26 pieces, each one starts 0.05 s
        // after the previous one. With no pieces the float division gives infinity, but no loop
        // runs, so nothing waits on it.
        float delay = totalTime / totalPieces;

        foreach (GamePiece g in blackHoleGamePieces1)
        {
            StartCoroutine(Run_PowerUp_BlackHole_FallingBlock(g));
            yield return new WaitForSeconds(delay);
        }

        foreach (GamePiece g in blackHoleGamePieces2)
        {
            StartCoroutine(Run_PowerUp_BlackHole_FallingBlock(g));
            yield return new WaitForSeconds(delay);
        }

        foreach (GamePiece g in blackHoleGamePieces3)
        {
            StartCoroutine(Run_PowerUp_BlackHole_FallingBlock(g));
            yield return new WaitForSeconds(delay);
        }

        // The last falling coroutine started gets these 2 seconds before the explosion is created
        // and the black hole is hidden.
        yield return new WaitForSeconds(2f);

        /////Set Explosions to True
        ObjectPoolManager.CreatePooled(RunGameBoardObjects.twoXExplosionPrefab, blackHolePosition, Quaternion.identity);
        GameState.ExplosionOccuring = true;
        GameState.ExplosionTimer = .1f;
		
        blackHolePrefab.SetActiveRecursively(false);
    }

    private IEnumerator Run_PowerUp_BlackHole_FallingBlock(GamePiece g)
    {

        float time = 2f;
        float originalTime = time;

        // Constraints are cleared for the pull and set back to frozen rotation and z position once
        // the point is reached.
        g.Piece.rigidbody.constraints = RigidbodyConstraints.None;
        int pointIndex = Random.Range(0, 4);
        // The direction points from PHome through the piece (the difference times -1), and the
        // Slerp turns the piece a fraction Time.deltaTime of the way toward it each frame.
        Vector3 direction = (_blackHolePHome.position - g.Piece.position) * -1;

        while (g.RandomizePowerupPositionReached == false)
        {
            g.Piece.rotation = Quaternion.Slerp(g.Piece.rotation, Quaternion.LookRotation(direction, g.Piece.up), 1f * Time.deltaTime);
            // The piece moves along a straight line from StartPosition to the chosen point as time
            // runs from 2 down to 0, with t = time/2; at 1.5 s left it is a quarter of the way
            // there. Lerp clamps t at 0, so it then rests on the point. The loop ends once the
            // point's z minus the piece's z is 0.2 or less.
            if ((_blackHolePoints[pointIndex].position.z - g.Piece.position.z) > .2)
            {
                g.Piece.position = Vector3.Lerp(_blackHolePoints[pointIndex].position, g.StartPosition, (time / originalTime));
            }
            else
            {
                g.RandomizePowerupPositionReached = true;	
            }

            time -= Time.deltaTime;
            yield return null;
        }

        g.Piece.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        if (g.LightningAnchor)
            g.LightningAnchor.GetComponent<SimpleLightningBoltMaster>().Target = null;

        // The piece is handed over for destruction only after its loop has ended.
        _runGameBoardUserFunctions.DestroyGamePiece(g);
    }

    /// <summary>
    /// Orders pieces by distance from _midPoint, nearer first. Equal distances compare as 0, so
    /// List.Sort, which is not stable, may leave them in any order.
    /// </summary>
    private int SortGamePiecesByDistanceFromCenter(GamePiece x, GamePiece y)
    {

        if (Vector3.Distance(_midPoint, x.SnappingBox.Position) < Vector3.Distance(_midPoint, y.SnappingBox.Position))
        {
            return -1;
        }

        return Vector3.Distance(_midPoint, x.SnappingBox.Position) > Vector3.Distance(_midPoint, y.SnappingBox.Position) ? 1 : 0;

    }
}
