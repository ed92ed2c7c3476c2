using UnityEngine;

public class GamePiece
{
	//This is the game piece in game;
	//It is snapped to SnappingBoxCollider	
	
	public string GamePieceName {get; set;} //Complete name of the game object piece
	public string SnappingBoxName {get; set;} //Name of the snapping box this game piece is currently asigned to
	public bool AssignedToSnappingBox {get; set;}
	public Transform Piece {get; set;} //Reference to the game object itself
	public SnappingBoxCollider SnappingBox {get; set;} //SnappingBoxCollider this game piece is attached to
	public Transform LightningAnchor {get; set;} //A blank game object that always stays with the model and the lightning transform attaches to
	public bool InChain{get; set;} //The game piece will light up when it is in a completed chain
	public Block TheBlock{get; set;} //The block component that carries all Electric, Exploding Electric, Alternating, and Alternating Exploding logic
	public bool InSurround{get; set;} //The game piece will light up when it is in a box 3 blocks around the foward moving block in an electric puzzle
	public bool PlayNewBlockSound {get; set;} //Should the new block sound be played?
	public Vector3 RandomizePowerupPosition {get; set;} //This is a random position that this game piece will be told to get to - only if this is a power up game piece that is not attached to a block
	public bool RandomizePowerupPositionReached {get; set;}
	public Vector3 StartPosition {get; set;} //This is the starting position of the block within the snapping box for the first time the block falls down
}

public class GamePieceSnappingBoxRealignment
{
	public SnappingBoxCollider SB {get; set;} //This SB will be re-assigned to the GP
	public GamePiece GP {get; set;} //This GP will be re-assigned to the SB
	public float Distance {get; set;} //How far is this option compared to its previous option - tha lowest distance wins
}
