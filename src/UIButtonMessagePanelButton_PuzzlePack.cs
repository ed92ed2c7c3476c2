using UnityEngine;

/// <summary>
/// Holds the pack number of a puzzle pack list row's button (PopulatePuzzlePack).
/// </summary>
public class UIButtonMessagePanelButton_PuzzlePack : MonoBehaviour
{
	public string puzzlePack;
}
