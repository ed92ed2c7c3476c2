using UnityEngine;

public class PuzzleMap : MonoBehaviour 
{
	public enum PuzzleBlocks 
	{
		greenCircleBlock,
		greenMoonBlock,
		greenSwirlBlock,
		greenTriangleBlock,
		purpleCircleBlock,
		purpleMoonBlock,
		purpleSwirlBlock,
		purpleTriangleBlock,
		redCircleBlock,
		redMoonBlock,
		redSwirlBlock,
		redTriangleBlock,
		yellowCircleBlock,
		yellowMoonBlock,
		yellowSwirlBlock,
		yellowTriangleBlock,
		deadBlock,
		bombBlock1,
		MetalBlock
	}
	

	public PuzzleBlocks puzzleBlock;
	
	// Map configuration
	public int Rows;                    // Height of map
	public int Columns;                 // Width of map
	[HideInInspector] public float TileWidth = 1.0f;      // Width of each tile in world space
	[HideInInspector] public float TileHeight = 1.0f;     // Height, of each tile in world space
	
	// Constructor to initialize defaults
	public PuzzleMap() 
	{
		Columns = 5;
		Rows = 7;
	}

	public string puzzleString;
	public string solutionString;
	
	// Used for Editor gizmo display
	[HideInInspector] public Vector3 MarkerPosition;
	
	private void OnDrawGizmosSelected() {
		float mapWidth = Columns*TileWidth;
		float mapHeight = Rows*TileHeight;
		
		Vector3 pos = transform.position; 
		
		Gizmos.color = Color.white;
		// Draw map outline
		Gizmos.DrawLine(pos, pos+new Vector3(mapWidth,0,0));
		Gizmos.DrawLine(pos, pos+new Vector3(0,mapHeight,0));
		Gizmos.DrawLine(pos+new Vector3(mapWidth,0,0), pos+new Vector3(mapWidth,mapHeight,0));
		Gizmos.DrawLine(pos+new Vector3(0,mapHeight,0), pos+new Vector3(mapWidth,mapHeight,0));
		
		// Draw map tiles
		Gizmos.color = Color.grey;
		// Draw column lines
		for(float i = 1; i < Columns; i++)
			Gizmos.DrawLine(pos+new Vector3(i*TileWidth,0,0), pos+new Vector3(i*TileWidth,mapHeight,0));
		// Draw Row lines
		for(float j = 1; j < Rows; j++)
			Gizmos.DrawLine(pos+new Vector3(0,j*TileHeight,0), pos+new Vector3(mapWidth,j*TileHeight,0));
		
		// Draw Position Marker
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(MarkerPosition, new Vector3(TileWidth,TileHeight,1)*1.1f);
	}

	private void FillGamePiece()
	{
		
	}
}
