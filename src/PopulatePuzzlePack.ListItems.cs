using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class PopulatePuzzlePack
{
	/// <summary>
	/// Reads the packs saved under "PuzzlePacks" when the list is still empty, then builds the rows
	/// a frame after the panel became visible.
	/// </summary>
	private IEnumerator CreateListItems()
	{
		if (puzzlePacks.Count == 0 && PlayerPrefs.HasKey("PuzzlePacks"))
			puzzlePacks = JsonSerializer.DeserializeFromString<List<PuzzlePack>>(PlayerPrefs.GetString("PuzzlePacks"));

		yield return null;
		BuildListItems();
	}
}
