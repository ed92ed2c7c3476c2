/*
 * Stores inspector-edited settings for one puzzle: name, move count, falling and reassignment
 * flags, rows and consumable transforms.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleSetup : MonoBehaviour
{
	public string puzzleName;
	public int numberOfMoves;		
	public bool blocksCanBeReassigned;		
	public bool blocksFall = true;
	public List<Row> puzzleRows = new List<Row>();
	public List<Transform> puzzleConsumableItems = new List<Transform>();
}
