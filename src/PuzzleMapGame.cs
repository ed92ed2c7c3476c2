/*
 * Draws the puzzle editor's grid and a movable selection box with Vectrosity lines. Start waits
 * one second and then builds the map. Missing Columns or Rows are read from two popup lists, and
 * any earlier lines are destroyed. A white outline, grey row and column lines and a red one-tile
 * box are then drawn from transform.position, spanning Columns*TileWidth to the right and
 * Rows*TileHeight upward. The box is bound to a new GameObject that Update moves to MarkerPosition
 * every frame, so setting MarkerPosition moves the selection.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class PuzzleMapGame : MonoBehaviour 
{
	public enum PuzzleBlocks 
	{
		blueCircleBlock,
		blueDotBlock,
		blueMoonBlock,
		blueSwirlBlock,
		blueTriangleBlock,
		greenCircleBlock,
		greenDotBlock,
		greenMoonBlock,
		greenSwirlBlock,
		greenTriangleBlock,
		purpleCircleBlock,
		purpleDotBlock,
		purpleMoonBlock,
		purpleSwirlBlock,
		purpleTriangleBlock,
		redCircleBlock,
		redDotBlock,
		redMoonBlock,
		redSwirlBlock,
		redTriangleBlock,
		yellowCircleBlock,
		yellowDotBlock,
		yellowMoonBlock,
		yellowSwirlBlock,
		yellowTriangleBlock,
		deadBlock,
		BombBlock,
		MetalBlock,
		GlassBlock,
	}
	
	public Transform[] BlockPrefabs;
	
	public static PuzzleBlocks puzzleBlock;
	
	// Map configuration
	[HideInInspector] public int Rows;                    // Height of map
	[HideInInspector] public int Columns;                 // Width of map
	[HideInInspector] public float TileWidth = 1.0f;      // Width of each tile in world space
	[HideInInspector] public float TileHeight = 1.0f;     // Height, of each tile in world space
	
	public string puzzleString;
	public string solutionString;
	
	// Used for Editor gizmo display
	[HideInInspector] public Vector3 MarkerPosition;
	
	// Vectrosity map lines
	private Vector3[] _outlinePoints     = new Vector3[5];
	/// <summary>
	/// These are kept between builds so a later SetPuzzleMap can destroy the previous line objects.
	/// </summary>
	private VectorLine _outline;
	private VectorLine _innerRow;
	private Vector3[] _innerRowPoints;
	private VectorLine _innerColumn;
	private Vector3[] _innerColumnPoints;
	private VectorLine _selectorBox;
	private Vector3[] _selectorBoxPoints = new Vector3[5];
	private GameObject _selectorBoxObject;
	
	public void Start () {
		StartCoroutine(SetPuzzleMap(1f));
	}
	
	public void Update () {
		// The box object exists only after the first build has run.
		if(_selectorBoxObject != null) {
			_selectorBoxObject.transform.position = MarkerPosition;
		}
	}
		
	
	public IEnumerator SetPuzzleMap(float delay) {
		yield return new WaitForSeconds(delay);
		// The build is started without yielding, so this coroutine ends without waiting for it.
		StartCoroutine(SetPuzzleMap());
	}
	
	public IEnumerator SetPuzzleMap () {
		// A zero size counts as unset. A size that is already set is kept, so changing the popups
		// alone does not resize a built map. A non-numeric selection makes Convert.ToInt32 throw.
		if(Columns == 0) {
			Columns = Convert.ToInt32(GameObject.Find("Popup List (Col)").GetComponent<UIPopupList>().selection);
		}
		if(Rows == 0) {
			Rows = Convert.ToInt32(GameObject.Find("Popup List (Row)").GetComponent<UIPopupList>().selection);
		}
		
		float mapWidth = Columns*TileWidth;
		float mapHeight = Rows*TileHeight;
		Vector3 position = transform.position;
		
		// Destroy old map geometry
		if(_outline != null) {
			Destroy(_outline.vectorObject);
			Destroy(_innerRow.vectorObject);
			Destroy(_innerColumn.vectorObject);
			Destroy(_selectorBox.vectorObject);
			// A parameterless GameObject is named "New Game Object", so this finds the selector
			// box object created by the previous build.
			Destroy(GameObject.Find("New Game Object"));
		}
		
		VectorLine.SetCamera(GameObject.Find("Build Puzzle Camera").GetComponent<Camera>());
		VectorLine.SetVectorCamDepth(0);
		
		// The fifth point repeats the first so that the continuous line closes the rectangle.
		_outlinePoints[0] = position;
		_outlinePoints[1] = position + new Vector3(mapWidth, 0, 0);
		_outlinePoints[2] = position + new Vector3(mapWidth, mapHeight, 0);
		_outlinePoints[3] = position + new Vector3(0, mapHeight, 0);
		_outlinePoints[4] = position;
		_outline = new VectorLine("Outline", _outlinePoints, Color.white, null, 2.0f, LineType.Continuous);
		
		_outline.Draw();
		
		// Build row lines
		_innerRowPoints = new Vector3[(Rows-1)*2];
        // Each pair of points forms one discrete segment: 7 rows give 12 points, drawn as six
        // lines at heights of 1 to 6 tiles.
        var arrayCounter = 0;
        for (var i = 1; i < Rows; i++) {
            _innerRowPoints[arrayCounter] = position + new Vector3(0, i*TileHeight, 0);
			arrayCounter++;
			_innerRowPoints[arrayCounter] = position +  new Vector3(mapWidth, i*TileHeight, 0);
			arrayCounter++;
        }
		_innerRow = new VectorLine("Rows", _innerRowPoints, Color.grey, null, 1.0f, LineType.Discrete);
		_innerRow.Draw();
		
		// Build Column Lines
		_innerColumnPoints = new Vector3[(Columns-1)*2];
		// In the same way, 5 columns give 8 points, drawn as four vertical lines at 1 to 4 tile
		// widths.
		arrayCounter = 0;
        for (var i = 1; i < Columns; i++) {
            _innerColumnPoints[arrayCounter] = position + new Vector3(i*TileWidth, 0, 0);
			arrayCounter++;
			_innerColumnPoints[arrayCounter] = position + new Vector3(i*TileWidth, mapHeight, 0);
			arrayCounter++;
        }
		_innerColumn = new VectorLine("Columns", _innerColumnPoints, Color.grey, null, 1.0f, LineType.Discrete);
		_innerColumn.Draw();
		
		// Build Selector Box
		_selectorBoxPoints[0] = position;
		_selectorBoxPoints[1] = position + new Vector3(TileWidth, 0, 0);
		_selectorBoxPoints[2] = position + new Vector3(TileWidth, TileHeight, 0);
		_selectorBoxPoints[3] = position + new Vector3(0, TileHeight, 0);
		_selectorBoxPoints[4] = position;
		_selectorBox = new VectorLine("SelectionBox", _selectorBoxPoints, Color.red, null, 2.0f, LineType.Continuous);
		_selectorBox.depth = 1;
		_selectorBox.Draw();
		
		// Attach to _selectorBoxObject;
		_selectorBoxObject = new GameObject();
		// Binding the box line to the object lets the object's transform, moved in Update, carry
		// the box.
		VectorManager.ObjectSetup(_selectorBoxObject, _selectorBox, Visibility.Always, Brightness.None, true);
		
		yield return null;
	}
}
