// The start: registers both scenes, loads one, runs the frames and takes a player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	static Dictionary<string, string> _seen = new Dictionary<string, string>();

	static int Main(string[] args)
	{
		// Both the thread default and the current culture are set to invariant, so every
		// float.Parse below reads "0.5" with a period and printed numbers use one, whatever the
		// machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// FRAME_STEP overrides the simulated frame length; this comes after the culture lines, so
		// a value like "0.02" parses the same everywhere.
		if (Environment.GetEnvironmentVariable("FRAME_STEP") is string step) SceneRunner.FixedStep = float.Parse(step);
		SceneRunner.Register("Scene1", Scene1.Build);
		SceneRunner.Register("PuzzleCreator", PuzzleCreator.Build);
		// A second argument names a script of commands to replay; without it, commands are read
		// from standard input.
		TextReader input = args.Length > 1 ? File.OpenText(args[1]) : Console.In;
		SceneRunner.Load(args.Length > 0 ? args[0] : "Scene1");
		Console.WriteLine("[scene] " + Application.loadedLevelName);
		// Three seconds of frames let the scene's start-up settle before Changes takes its first
		// snapshot.
		SceneRunner.Run(3f);
		Changes();
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			if (line == "quit" || Application.QuitCalled) break;
			// The first word is the verb and the trimmed remainder is the argument, empty when
			// there is no space: "click Button (Play)" gives verb "click" and arg "Button (Play)".
			// A failing command prints its message and the loop goes on.
			try { Command(line.Split(' ', 2)[0], line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1).Trim() : ""); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			Changes();
			if (Application.QuitCalled) break;
		}
		return 0;
	}

	static void Command(string verb, string arg)
	{
		switch (verb)
		{
			case "click":
				var go = GameObject.Find(arg);
				// Clicks are refused on hidden or off-screen objects, and on disabled buttons or
				// colliders, so a script cannot press what a player could not.
				if (go == null || State(go) != "shown") { Console.WriteLine("not shown: " + arg); return; }
				var button = go.GetComponent<UIButton>();
				if ((button != null && !button.isEnabled) || (go.collider != null && !go.collider.enabled)) { Console.WriteLine("disabled: " + arg); return; }
				// Press, release, then click are sent in the order a real touch produces;
				// DontRequireReceiver keeps objects without these handlers from raising an error.
				go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				SceneRunner.Run(0.1f);
				break;
			case "select":
				// The object path must end with ')' and the rest is the choice: "Popup (Mode)
				// Draw" gives path "Popup (Mode)" and selection "Draw".
				int cut = arg.LastIndexOf(')') + 1;
				Find(arg.Substring(0, cut)).GetComponent<UIPopupList>().selection = arg.Substring(cut).Trim();
				SceneRunner.Run(0.1f);
				break;
			case "type":
				var parts = arg.Split(' ', 2);
				// Underscores in the first word stand for spaces, because the first space
				// separates name from text: "Input_(Name) Bob" types "Bob" into "Input (Name)".
				// With no text, the field is cleared.
				var field = Find(parts[0].Replace('_', ' ')).GetComponent<UIInput>();
				field.text = parts.Length > 1 ? parts[1] : "";
				SceneRunner.Run(0.1f);
				break;
			case "tap":
				Mouse(Cell(arg), true, 2);
				Mouse(Cell(arg), false, 2);
				break;
			case "drag":
				// Each space-separated "col,row" becomes a screen point; the button is held down
				// over each in turn and released over the last.
				var cells = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Cell).ToList();
				foreach (var p in cells) Mouse(p, true, 2);
				Mouse(cells.Last(), false, 2);
				break;
			case "draw":
				// Tile coordinates are offsets from the puzzle's origin, and 0.5 is added to hit
				// the tile's centre. For "2,3" the point is origin + (2.5, 3.5, 0), projected
				// through the build camera.
				var tile = arg.Split(' ', ',').Select(float.Parse).ToArray();
				var mapCamera = GameObject.Find("Build Puzzle Camera").GetComponent<Camera>();
				var point = mapCamera.WorldToScreenPoint(GameObject.Find("Build Puzzle/Puzzle").transform.position + new Vector3(tile[0] + 0.5f, tile[1] + 0.5f, 0));
				Mouse(point, true, 1);
				Mouse(point, false, 6);
				break;
			case "mouse":
				var m = arg.Split(' ');
				// "mouse x y" presses and "mouse x y up" releases.
				Mouse(new Vector3(float.Parse(m[0]), float.Parse(m[1]), 0), m.Length < 3 || m[2] != "up", 2);
				break;
			case "keys":	// typed on the keyboard, a character a frame, into the GUI field last pressed
				foreach (char c in arg) { Input.inputString = c.ToString(); SceneRunner.Step(); }
				SceneRunner.Run(0.1f);
				break;
			case "tilt":
				// Any word other than left, right or upside means Portrait.
				Input.deviceOrientation = arg switch
				{
					"left" => DeviceOrientation.LandscapeLeft,
					"right" => DeviceOrientation.LandscapeRight,
					"upside" => DeviceOrientation.PortraitUpsideDown,
					_ => DeviceOrientation.Portrait
				};
				SceneRunner.Run(0.5f);
				break;
			case "key":
				// Other key names are matched to KeyCode ignoring case. The key is held for
				// exactly one frame.
				var key = arg == "escape" ? KeyCode.Escape : Enum.Parse<KeyCode>(arg, true);
				Input.SetKey(key, true);
				SceneRunner.Step();
				Input.SetKey(key, false);
				SceneRunner.Run(0.1f);
				break;
			case "wait":
				// The argument is in seconds, stepped in FixedStep increments. After each frame
				// the loop blocks while web requests are pending, so downloads finish inside
				// simulated time.
				for (float t = 0; t < float.Parse(arg); t += SceneRunner.FixedStep)
				{
					SceneRunner.Step();
					while (WWW.Pending > 0) System.Threading.Thread.Sleep(5);
				}
				break;
			case "show":
				Show(Find(arg));
				break;
			case "activate":	// what a developer does in the engine's editor, e.g. the editor-only "Button (Set Puzzles)"
				Find(arg).SetActive(true);
				SceneRunner.Run(0.1f);
				break;
			case "status":
				Console.WriteLine("volume " + AudioListener.volume + ", quality " + QualitySettings.names[QualitySettings.GetQualityLevel()] + ", time scale " + Time.timeScale + ", selection " + GameState.ModeForSelection + ", url " + Application.OpenedUrls.LastOrDefault());
				break;
			case "seed":	// the engine's random numbers from here on, so a chance (an ad between puzzles) can be replayed
				UnityEngine.Random.seed = int.Parse(arg);
				break;
			case "board":
				Board();
				break;
			case "map":
				Map();
				break;
			case "prefs":
				foreach (var e in PlayerPrefs.Entries) Console.WriteLine(e.Key + " = " + e.Value);
				break;
			case "scene":
				Application.LoadLevel(arg);
				SceneRunner.Run(3f);
				break;
			default:
				Console.WriteLine("commands: click, select, type, tap, drag, draw, mouse, keys, status, tilt, key, wait, show, activate, seed, board, map, prefs, scene, quit");
				break;
		}
	}

	static GameObject Find(string path)
	{
		// An exact lookup is tried first; otherwise the first object in SceneRunner.Objects whose
		// full path ends with the text is used, so a tail of a path is enough.
		var go = GameObject.Find(path) ?? SceneRunner.Objects.FirstOrDefault(g => Path(g).EndsWith(path));
		if (go == null) throw new Exception("no object " + path);
		return go;
	}

	static void Mouse(Vector3 screen, bool down, int frames)
	{
		Input.SetMouse(screen, down);
		for (int i = 0; i < frames; i++) SceneRunner.Step();
	}

	static Vector3 Cell(string colRow)
	{
		// The argument is "col,row" or "col row", matched to a snapping box and projected through
		// the main camera.
		var cr = colRow.Split(',', ' ').Select(int.Parse).ToArray();
		var box = RunGameBoardObjects.SnappingBoxColliders.Find(s => s.Column == cr[0] && s.Row == cr[1]);
		if (box == null) throw new Exception("no cell " + colRow);
		return Camera.main.WorldToScreenPoint(box.Position);
	}

	static string Path(GameObject go)
	{
		string p = go.name;
		// The path is built from the object up to the root, giving "Root/Child/Object".
		for (var t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
		return p;
	}

	static void Show(GameObject go)
	{
		Console.WriteLine(Path(go) + " " + Describe(go));
		var checkbox = go.GetComponent<UICheckbox>();
		if (checkbox != null) Console.WriteLine("  checked: " + checkbox.isChecked);
		foreach (Transform child in go.transform) Console.WriteLine("  " + child.name + " " + Describe(child.gameObject));
	}

	// State, label text, material, and a sprite's fill, a slider's value or a turn.
	static string Describe(GameObject go)
	{
		var label = go.GetComponent<UILabel>();
		var sprite = go.GetComponent<UISprite>();
		var slider = go.GetComponent<UISlider>();
		float turn = Mathf.Round(go.transform.localEulerAngles.z);
		// A sprite's fill takes precedence over a slider's value. The turn is shown only when the
		// rounded z angle is not a whole multiple of 360.
		return State(go) + (label != null ? ": " + label.text : "") + (go.renderer != null ? " material " + go.renderer.material.name : "")
			+ (sprite != null ? " fill " + sprite.fillAmount : slider != null ? " value " + slider.sliderValue : "") + (turn % 360 != 0 ? " turned " + turn : "");
	}

	static string State(GameObject go)
	{
		if (!go.activeInHierarchy) return "hidden";
		// An object counts as off screen when it, or any parent, is named Panel… and sits 600 or
		// more units from its parent's origin.
		for (var t = go.transform; t != null; t = t.parent)
			if (t.name.StartsWith("Panel") && t.localPosition.magnitude >= 600) return "off screen";
		return "shown";
	}

	static void Board()
	{
		int cols = RunGameBoardObjects.NumberOfColumns, rows = RunGameBoardObjects.NumberOfRows;
		// Game pieces and metal blocks are merged, and only those with both a piece and a snapping
		// box are placed.
		var pieces = RunGameBoardObjects.GamePieces.Concat(RunGameBoardPuzzle.MetalBlocks).Where(g => g.Piece != null && g.SnappingBox != null).ToList();
		// The highest row is printed first, so the output reads top to bottom; columns and rows
		// are 1-based.
		for (int r = rows; r >= 1; r--)
		{
			var cellsOfRow = new List<string>();
			for (int c = 1; c <= cols; c++)
			{
				var gp = pieces.Find(g => g.SnappingBox.Column == c && g.SnappingBox.Row == r);
				cellsOfRow.Add(gp == null ? ".." : Code(gp.TheBlock));
			}
			Console.WriteLine(string.Join(" ", cellsOfRow));
		}
		Console.WriteLine("moves: " + RunGameBoardObjects.PlayerMoves);
	}

	// The editor map, top row first: each drawn tile by its block model (colour + shape letter, xx dead, BB/MM/GG), .. empty
	static void Map()
	{
		var map = Find("Build Puzzle/Puzzle").GetComponent<PuzzleMapGame>();
		// Tiles are 0-based and named Tile_column_row; the top row is printed first.
		for (int r = map.Rows - 1; r >= 0; r--)
		{
			var tiles = new List<string>();
			for (int c = 0; c < map.Columns; c++)
			{
				var tile = map.transform.Find("Tile_" + c + "_" + r);
				string n = tile == null || tile.childCount == 0 ? null : tile.GetChild(0).name.Replace("(Clone)", "");
				// Names starting with "dead" print xx. A capitalised name doubles its first letter
				// ("Bomb" gives BB); otherwise the first letter is joined to the first capital
				// ("redSquare" gives rS).
				tiles.Add(n == null ? ".." : n.StartsWith("dead") ? "xx" : char.IsUpper(n[0]) ? n.Substring(0, 1) + n.Substring(0, 1) : n.Substring(0, 1) + n.First(char.IsUpper));
			}
			Console.WriteLine(string.Join(" ", tiles));
		}
	}

	static string Code(Block b)
	{
		switch (b.TheBlockColor)
		{
			case Block.BlockColor.Dead: return "xx";
			case Block.BlockColor.Bomb: return "BB";
			case Block.BlockColor.Metal: return "MM";
			case Block.BlockColor.Glass: return "GG";
			case Block.BlockColor.Mystery: return "??";
			case Block.BlockColor.Burnt: return "uu";
		}
		// Other colours print the lowercase colour initial and the shape initial, so a colour
		// named Red with a shape named Tee gives rT.
		return char.ToLower(b.TheBlockColor.ToString()[0]) + b.TheBlockShape.ToString().Substring(0, 1);
	}

	// Prints the panels that appeared or went, the labels whose text changed, and the tooltip.
	static void Changes()
	{
		var now = new Dictionary<string, string>();
		foreach (var go in SceneRunner.Objects)
		{
			// Only panels and buttons are tracked by visibility, while every active label is
			// tracked by its text.
			if (go.name.StartsWith("Panel") || go.name.StartsWith("Button")) now[Path(go)] = State(go);
			var label = go.GetComponent<UILabel>();
			if (label != null && go.activeInHierarchy) now[Path(go) + " text"] = label.text;
		}
		foreach (var d in GUI.Drawn) now["GUI " + d.Key] = d.Value;
		now["tooltip"] = UITooltip.CurrentText ?? "(none)";
		foreach (var e in now)
		{
			string old;
			// New or changed keys are printed. On the first call _seen is empty, so hidden entries
			// are left out to keep the opening listing short. Keys that disappear print nothing.
			if (!_seen.TryGetValue(e.Key, out old) || old != e.Value)
				if (_seen.Count > 0 || e.Value != "hidden") Console.WriteLine("  " + e.Key + ": " + e.Value);
		}
		// The snapshot is replaced wholesale, so the next call compares against this one.
		_seen = now;
	}
}
