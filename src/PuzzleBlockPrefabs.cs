/*
 * Holds block prefab references that StartPuzzleGame matches by name when building a puzzle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleBlockPrefabs : MonoBehaviour
{
    public Transform [] BlockPrefabs;
    public Transform QuestionBlock;
    public List<Transform> PopupBlocks;
}
