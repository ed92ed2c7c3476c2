using UnityEngine;

public class SnappingBoxCollider {
	
	public string Name {get; set;} //Complete Name of the box in Unity
	public int Row {get; set;} //Row of the box
	public int Column {get; set;} //Column of the box
	public Vector3 Position {get; set;} //Actual position of the snapping box in the editor
	public bool HoldingGamePiece {get; set;} //Is there a game piece in this box currently?
	public Transform SnappingBox  {get; set;} //Transform of the box - used to determing distance from GameObject (Block) in PuzzleScript.cs
}
