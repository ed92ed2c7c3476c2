// The puzzle editor scene: map and its camera, the menu panel, the submit and set-puzzle windows, help.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

static class PuzzleCreator
{
	// Map tiles are 1x1 from the world origin; the build camera looks along +Z from CameraDepth in front of it.
	public const float CameraDepth = 14f;
	/// <summary>
	/// The columns run 5 to 10 and the rows 7 to 16. The set-puzzle window prepends "0" to each
	/// list.
	/// </summary>
	static readonly string[] Cols = { "5", "6", "7", "8", "9", "10" };
	static readonly string[] Rows = { "7", "8", "9", "10", "11", "12", "13", "14", "15", "16" };
	/// <summary>
	/// "None" comes first, so every power-up popup starts with no power-up selected.
	/// </summary>
	static readonly string[] PowerUps = { "None", "C Clear", "B Hole", "X Block", "Bomb", "Nuke" };
	static readonly string[] Difficulties = { "Easy", "Medium", "Hard" };

	public static void Build()
	{
		// Common.Build must run first, because BlockModels and PuzzleNoBlock are null until it
		// does.
		Common.Build();

		// Map, its camera (CameraPosition.MoveCamera values for the default 5 x 7)
		var puzzle = B.Go("Puzzle", B.Go("Build Puzzle"));
		// The map gets the same model array as the recorder's PuzzleBlockPrefabs.
		B.Add<PuzzleMapGame>(puzzle, "BlockPrefabs", Common.BlockModels);
		B.Add<PuzzleMapGameEditor>(puzzle);
		var cam = B.Go("Build Puzzle Camera");
		cam.transform.position = new Vector3(1.25f, 5.75f, -CameraDepth);
		B.Add<Camera>(cam, "orthographic", true, "orthographicSize", 10f);
		B.Add<CameraPosition>(cam);

		// Menu panel: PuzzleMenuItemSet first so its Start hides the set-puzzle window before PuzzleMenuEvents looks up "Popup List (Col)"
		var gui = B.Go("Panel (GUI)");
		B.Add<PuzzleMenuItemSet>(gui);
		B.Add<PuzzleMenuEvents>(gui);
		foreach (var l in new[] { "Rotate", "Cols Rows", "Background", "Block", "PowerUps" }) B.Go("Label (" + l + ")", gui);
		// Only these four popups report changes to the panel by function name. The power-up popups
		// are given no receiver.
		Popup(gui, "Col", Cols, gui, "OnColChange");
		Popup(gui, "Row", Rows, gui, "OnRowChange");
		Popup(gui, "Block", Enum.GetNames(typeof(PuzzleMapGame.PuzzleBlocks)), gui, "OnBlockChange");
		Popup(gui, "Background", new[] { "Blue", "Dark", "Purple", "Red", "Green", "None" }, gui, "OnBackgroundChange");
		for (int i = 1; i <= 3; i++) Popup(gui, "PowerUp" + i, PowerUps);
		// blankSpaceBlock is assigned directly, not by name, so a rename is caught by the
		// compiler.
		B.Go("Button (Record)", gui).AddComponent<ButtonRecordPuzzle>().blankSpaceBlock = Common.PuzzleNoBlock;
		B.Go("Button (Rotate Left)", gui, typeof(ButtonRotateLeft));
		B.Go("Button (Rotate Right)", gui, typeof(ButtonRotateRight));
		B.Go("Button (Rotate Flip)", gui, typeof(ButtonRotateFlip));
		B.Go("Button (Explode)", gui, typeof(ButtonExplodeSelectedBlocks));
		B.Go("Button (Explode Bomb Blocks)", gui, typeof(ButtonExplodeBombBlocks));
		for (int i = 1; i <= 3; i++)
		{
			var p = B.Go("Button (Powerup " + i + ")", gui);
			// Each button starts as "None" with a matching label, in line with the default
			// selection of the power-up popups.
			B.Add<ButtonPowerUp>(p, "powerUpName", "None");
			B.Add<UILabel>(B.Go("Label", p), "text", "None");
		}
		B.Go("Button (Reset)", gui, typeof(ButtonResetPuzzle));
		B.Go("Button (Replay)", gui, typeof(ButtonReplay));
		B.Go("Button (Save)", gui, typeof(ButtonSave));
		B.Go("Button (Set Puzzles)", gui, typeof(ButtonSetPuzzles));
		B.Add<PuzzleCreatorHelp>(B.Go("Button (Help)", gui), "displayType", PuzzleCreatorHelp.PuzzleCreatorHelpDisplay.show);

		// Submit window (ButtonSave slides it in)
		var submit = B.Go("Panel (Submit Puzzle)", Window("nGUISubmitPuzzle"));
		B.Go("Button (CloseSubmitPanel)", submit, typeof(UIButton), typeof(ButtonCloseSaveWindow));
		B.Go("Button (Submit)", submit, typeof(UIButton), typeof(ButtonSubmitPuzzleToServer));
		B.Add<UILabel>(B.Go("Label (Submit Status)", submit));
		TextInput(submit, "Contributor", "Anonymous");
		Popup(submit, "Difficulty", Difficulties);
		// The window is moved 600 units right only after its contents are built.
		submit.transform.parent.localPosition = new Vector3(600f, 0f, 0f);

		// Set-puzzle window (editor only)
		var setRoot = B.Go("nGUISetPuzzle_EDITOR_ONLY");
		B.Add<SetupPuzzlePacksGlobal>(setRoot);
		B.Add<ReadWritePuzzles>(setRoot);
		var setup = B.Go("Panel (PuzzlePackSetup)", Window(setRoot));
		B.Add<UnityGUIAssignedToGameColRow>(setup);
		B.Add<UnityGUIButtonsAndInput>(setup);
		B.Add<UILabel>(B.Go("Label (Submit Status)", setup));
		// Prepending "All" makes it index 0, and so the default filter.
		Popup(setup, "DifficultLevel", new[] { "All" }.Concat(Difficulties).ToArray());
		Popup(setup, "AssignedToGame", new[] { "All", "Assigned", "Unassigned" });
		Popup(setup, "Col", new[] { "0" }.Concat(Cols).ToArray());
		Popup(setup, "Row", new[] { "0" }.Concat(Rows).ToArray());
		// The Min and Max fields start with the texts 1 and 9999.
		TextInput(setup, "Min", "1");
		TextInput(setup, "Max", "9999");
		B.Go("Button (GetPuzzlesFromServer)", setup, typeof(ButtonGetPuzzlesFromServer));
		B.Go("Button (CloseSetPuzzlePanel)", setup, typeof(ButtonCloseSetPuzzleWindow));
		setup.transform.parent.localPosition = new Vector3(600f, 0f, 0f);

		// Help panel, parked off screen
		var help = B.Go("Panel (Splash Info)");
		// The help panel waits 700 units right and 3 toward its camera.
		help.transform.localPosition = new Vector3(700f, 0f, -3f);
		// This uses the same component as the help button, with hide in place of show.
		B.Add<PuzzleCreatorHelp>(B.Go("Button (Close Help)", help), "displayType", PuzzleCreatorHelp.PuzzleCreatorHelpDisplay.hide);
	}

	// "<root>/Camera/Anchor/InGamePanel (Parent)"; parked off screen (as the hide coroutines leave it) once its contents are built
	static GameObject Window(string root) => Window(B.Go(root));

	static GameObject Window(GameObject root)
	{
		// The nesting is root, then Camera, then Anchor, then InGamePanel (Parent), and only the
		// innermost object is returned.
		return B.Go("InGamePanel (Parent)", B.Go("Anchor", B.Go("Camera", root)));
	}

	static void Popup(GameObject parent, string name, string[] items, GameObject receiver = null, string function = null)
	{
		// The first item becomes the selection, so an empty array throws IndexOutOfRangeException.
		// The items are copied into a new list, and a null receiver and function are written as
		// null.
		B.Add<UIPopupList>(B.Go("Popup List (" + name + ")", parent), "items", new List<string>(items), "selection", items[0],
			"eventReceiver", receiver, "functionName", function);
	}

	static void TextInput(GameObject parent, string name, string text)
	{
		var input = B.Go("Input (" + name + ")", parent);
		// The label is created first, so the input can be bound to it, and its text is the
		// starting value.
		B.Add<UIInput>(input, "label", B.Add<UILabel>(B.Go("Label", input), "text", text));
	}
}
