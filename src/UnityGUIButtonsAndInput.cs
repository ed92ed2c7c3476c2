using System;
using System.Collections;
using UnityEngine;
using DataContracts;

/// <summary>
/// The developer's controls of the set-puzzle window, on the 480×800 layout scaled to the screen: user
/// name (which picks the folder ReadWritePuzzles uses) and password, a found puzzle's ID, the pack and
/// number to map it to, whether a local file holds that pack and number, and Map and Delete buttons.
/// </summary>
public class UnityGUIButtonsAndInput : MonoBehaviour
{
	public static string userName = string.Empty;

	private string password = string.Empty;
	private string puzzleID = string.Empty;
	private string puzzlePackName = string.Empty;
	private string puzzleNumber = string.Empty;
	private float rx;
	private float ry;

	void Start()
	{
		rx = Screen.width / SetupPuzzlePacksGlobal.native_width;
		ry = Screen.height / SetupPuzzlePacksGlobal.native_height;
	}

	void OnGUI()
	{
		GUI.depth = 2;
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1));
		GUI.Label(new Rect(10, 200, 150, 21), "User Name");
		userName = GUI.TextField(new Rect(10, 220, 150, 20), userName);
		GUI.Label(new Rect(170, 200, 150, 21), "Password");
		password = GUI.PasswordField(new Rect(170, 220, 150, 20), password, '*');

		GUI.Label(new Rect(10, 250, 100, 21), "Puzzle ID");
		puzzleID = GUI.TextField(new Rect(10, 270, 100, 20), puzzleID);
		GUI.Label(new Rect(120, 250, 170, 21), "Pack");
		puzzlePackName = GUI.TextField(new Rect(120, 270, 170, 20), puzzlePackName);
		GUI.Label(new Rect(300, 250, 100, 21), "Number");
		puzzleNumber = GUI.TextField(new Rect(300, 270, 60, 20), puzzleNumber);

		// The local list marks a pack and number without a file by the "e." prefix.
		PuzzleData local = SetupPuzzlePacksGlobal.PuzzleListFromLocalFile == null ? null : SetupPuzzlePacksGlobal.PuzzleListFromLocalFile.Find(p =>
			p.PuzzleNumber.ToString() == puzzleNumber && (p.PuzzlePackName == puzzlePackName || p.PuzzlePackName == "e." + puzzlePackName));
		GUI.Label(new Rect(10, 300, 280, 21), local == null ? string.Empty : local.PuzzlePackName + "." + local.PuzzleNumber);

		if (GUI.Button(new Rect(10, 330, 100, 30), "Map"))
			StartCoroutine(MapPuzzle());
		if (GUI.Button(new Rect(120, 330, 100, 30), "Delete"))
		{
			ReadWritePuzzles.DeleteFile(puzzlePackName + "." + puzzleNumber);
			SetupPuzzlePacksGlobal.LocalListStatus = SetupPuzzlePacksGlobal.FillListStatus.reload;
		}
	}

	// Maps the found puzzle to the pack and number and, once the server agrees, writes it as that pack's file.
	private IEnumerator MapPuzzle()
	{
		int id = Convert.ToInt32(puzzleID);
		int number = Convert.ToInt32(puzzleNumber);
		string packName = puzzlePackName;
		PuzzleData pd = ServerInteractions.RequestPuzzleDataFromServerList.Find(p => p.ID == id);

		yield return WebInteractions.MapPuzzle(JsonSerializer.DeserializeFromString<RecordPuzzleSetup>(pd.PuzzleSetup), packName, number, id, userName, password);

		if (ServerInteractions.MapPuzzleReturn == ErrorType.Success)
		{
			pd.PuzzlePackName = packName;
			pd.PuzzleNumber = number;
			ReadWritePuzzles.WriteFile(packName + "." + number, JsonSerializer.SerializeToString(pd));
			SetupPuzzlePacksGlobal.LocalListStatus = SetupPuzzlePacksGlobal.FillListStatus.reload;
		}
	}
}
