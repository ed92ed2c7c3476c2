/*
 * Builds an in-memory list of every puzzle in six packs by reading local files named after each
 * pack and puzzle number, deserializing each with ServiceStack.Text. Puzzles whose file read comes
 * back empty get a placeholder entry, so the list always has exactly 80 entries per pack in a
 * fixed order. The loader runs as a coroutine that waits while another fill is in progress or
 * done, then yields once per pack. The static status values and the single scene instance
 * coordinate the loading.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;
using ServiceStack.Text;
using DataContracts;

public class SetupPuzzlePacksGlobal : MonoBehaviour
{

    public enum FillListStatus { empty, listFilling, listFilled, comboBoxFilling, comboBoxFilled, reload };

    public enum PuzzlePackName
    {
		Casual_Pack, Advanced_Pack, Expert_Pack,
		Casual_Pack_2, Advanced_Pack_2, Expert_Pack_2
    };

    /// <summary>
    /// Reference layout size; GUI scripts divide the screen size by these to scale their fixed
    /// coordinates.
    /// </summary>
    public static float native_width = 480f;
    public static float native_height = 800f;

    private static FillListStatus localListStatus;
    public static FillListStatus LocalListStatus { get { return localListStatus; } set { instance.FillLocalPuzzleList(value); } }

    public static FillListStatus ServerListStatus { get; set; }

    public static List<PuzzleData> PuzzleListFromLocalFile { get; set; }

    private static SetupPuzzlePacksGlobal instance;

    void Start()
    {
        // Must be set before LocalListStatus is assigned, because that setter calls a method on
        // instance.
        instance = this;
        LocalListStatus = FillListStatus.empty;
        ServerListStatus = FillListStatus.empty;
    }

    private void FillLocalPuzzleList(FillListStatus status)
    {
        localListStatus = status;
        if (status == FillListStatus.empty || status == FillListStatus.reload)
            StartCoroutine(FillPuzzlListFromLocalFile());
    }

    private IEnumerator FillPuzzlListFromLocalFile()
    {
        // Waits one frame at a time while a fill is running or finished, or while a combo box is
        // filling.
        while (LocalListStatus == FillListStatus.listFilling ||
            LocalListStatus == FillListStatus.listFilled ||
            LocalListStatus == FillListStatus.comboBoxFilling)
        {
            yield return null;
        }
        LocalListStatus = FillListStatus.listFilling;

        string[] puzzlePackNames = Enum.GetNames(typeof(PuzzlePackName));
        // Six packs of 80 puzzles give a capacity of 480.
        int puzzleCount = puzzlePackNames.Length * 80;

        PuzzleListFromLocalFile = new List<PuzzleData>(puzzleCount);
        string puzzleName = string.Empty;
        string puzzleContent = string.Empty;

        for (int i = 0; i < puzzlePackNames.Length; i++)
        {
            for(int j=1; j<=80; j++)
            {

                // File names run from "Casual_Pack.1" through "Expert_Pack_2.80".
                puzzleName = puzzlePackNames[i] +"."+ j;
                puzzleContent = ReadWritePuzzles.ReadFile (puzzleName); 
                if(puzzleContent != string.Empty)
                {
                    // ServiceStack.Text used instead of UnityEngine.
                    PuzzleListFromLocalFile.Add (JsonSerializer.DeserializeFromString<PuzzleData>(puzzleContent));
                }
                else
                {
                    // The placeholder keeps positions fixed: pack i, puzzle j sits at index i*80 +
                    // j - 1, so Advanced_Pack.3 is at 80 + 2 = 82; the "e." prefix marks it.
                    PuzzleData puzzleData = new PuzzleData(); 
                    puzzleData.PuzzlePackName = "e." + puzzlePackNames[i]; //no file existed
                    puzzleData.PuzzleNumber = j; 
                    PuzzleListFromLocalFile.Add (puzzleData);
                }

            }
            // Yields after each pack, spreading the 480 reads over six frames.
            yield return null;
        }
        LocalListStatus = FillListStatus.listFilled;
    }
}
