/*
 * On click, starts the pack only if it has no store entry, or if its store entry's Unlockable is
 * unlocked. It then sets GameState.PuzzlePackName and reloads GameState.PuzzlePackButtonData from
 * JSON saved in PlayerPrefs under the pack name plus ButtonData.
 */
using UnityEngine;
using System.Collections.Generic;
using DataContracts;

public class StartPuzzlePack : MonoBehaviour
{
	public string puzzlePackName;
	
	private void Start()
	{
	}
	
	private void OnClick() 
	{
        bool startPack = false;
        StoreItem s = PurchaseItems.StoreItems.Find(p => p.PuzzlePackName == puzzlePackName);

        if(s != null)
        {
            // A store entry whose Unlockable is missing blocks the pack, just as a locked one
            // does.
            Unlockable u = PurchaseItems.UnlockableItems.Find(p => p.Name == s.EZName);
            if(u != null)
            {
                if(u.Unlocked)
                {
                    startPack = true;
                }
            }
        }
        else
        {
            startPack = true;
        }

		if(startPack)
        {
		    GameState.PuzzlePackName = puzzlePackName;

            if(GameState.PuzzlePackButtonData == null)
            {
                GameState.PuzzlePackButtonData = new List<PuzzlePackButtonData>();
            }

            string xmlData = PlayerPrefs.GetString(puzzlePackName + "ButtonData", string.Empty);
            // The shared list is cleared before loading, so a pack with nothing saved starts with
            // no records rather than another pack's.
            GameState.PuzzlePackButtonData.Clear();

            if(xmlData != string.Empty)
            {
                List<PuzzlePackButtonDataSaveVersion> puzzles = JsonSerializer.DeserializeFromString<List<PuzzlePackButtonDataSaveVersion>>(xmlData);
                // Each saved entry is copied into a PuzzlePackButtonData with a page, a puzzle
                // number and a star count.
                foreach(PuzzlePackButtonDataSaveVersion d in puzzles)
                {
                    PuzzlePackButtonData pbd = new PuzzlePackButtonData();
                    pbd.PageNumber = d.G;
                    pbd.PuzzleNumber = d.Z;
                    pbd.Stars = d.S;
                    GameState.PuzzlePackButtonData.Add(pbd);
                }
            }
        }
   }
}
