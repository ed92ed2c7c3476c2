/*
 * Stores inspector-edited settings for one puzzle: name, move count, grid size, falling and
 * reassignment flags, consumable item names and pieces.
 */
using UnityEngine;
using System.Collections.Generic;
using DataContracts;

public class ComplexPuzzleSetup : MonoBehaviour
{
	public string puzzleName;
	public int numberOfMoves;		
	public bool blocksCanBeReassigned;		
	public int columns;
	public int rows;		
	public bool blocksFall = true;
	public List<string> puzzleConsumableItems = new List<string>();
	public List<PuzzlePiece> puzzlePieces = new List<PuzzlePiece>();		
}
