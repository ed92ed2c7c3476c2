/*
 * Runs the puzzle creator against a local puzzle server process and checks uploads, failed
 * uploads, server queries and the developer puzzle files. Each test starts a Server on a free
 * loopback port with seeded puzzle files. It passes the server's WWW_HOST_MAP through Host.Run so
 * the game's https address reaches that server, and it reads stored puzzles back with Kept. The
 * set-puzzle window's developer fields are driven by mouse points and typed keys, and
 * LocalFileLabel reads the local-file label lines in order.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using DataContracts;

namespace Game.Tests;

// The editor's upload and query against the puzzle server stand-in, and the developer puzzle files.
[Collection("In-process host")]
public class ServerTests
{
	/// <summary>
	/// Waits 6 seconds, then records, so Save and Submit have a recorded puzzle to send.
	/// </summary>
	const string Record = "wait 6\nclick Button (Record)\nwait 1\n";
	/// <summary>
	/// The Set Puzzles button is activated before it is clicked, and the window then gets a second
	/// to open.
	/// </summary>
	const string OpenSetWindow = "wait 6\nactivate Panel (GUI)/Button (Set Puzzles)\nclick Button (Set Puzzles)\nwait 1\n";
	/// <summary>
	/// Runs one server query and prints the status label it sets.
	/// </summary>
	const string Query = "click Button (GetPuzzlesFromServer)\nwait 1\nshow Panel (PuzzlePackSetup)/Label (Submit Status)\n";

	// The stand-in on a free loopback port, keeping its puzzles in a folder (seeded with the given ones).
	sealed class Server : IDisposable
	{
		/// <summary>
		/// Each Server gets its own temporary data folder.
		/// </summary>
		public readonly string Data = Directory.CreateTempSubdirectory("puzzles").FullName;
		public readonly int Port;
		readonly Process _process;

		public Server(params PuzzleData[] seed)
		{
			// Seeded puzzles are written as puzzle-{ID}.json, the same names that Kept reads.
			foreach (var p in seed) File.WriteAllText(Path.Combine(Data, $"puzzle-{p.ID}.json"), System.Text.Json.JsonSerializer.Serialize(p));
			Port = FreePort();
			// The server's dll path is read from PuzzleServer.path in the test output folder.
			string dll = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PuzzleServer.path")).Trim();
			var psi = new ProcessStartInfo("dotnet", $"\"{dll}\" --urls http://127.0.0.1:{Port}") { RedirectStandardOutput = true, RedirectStandardError = true };
			psi.Environment["PUZZLE_SERVER_DATA"] = Data;
			_process = Process.Start(psi);
			// Both output streams are read asynchronously into empty handlers, so the server
			// cannot block on a full pipe.
			_process.OutputDataReceived += (_, _) => { };
			_process.ErrorDataReceived += (_, _) => { };
			_process.BeginOutputReadLine();
			_process.BeginErrorReadLine();
			// Tries a TCP connection every 100 ms for up to 30 seconds; the first accepted
			// connection returns, and running out of time throws.
			for (var sw = Stopwatch.StartNew(); sw.Elapsed < TimeSpan.FromSeconds(30); Thread.Sleep(100))
			{
				try { using var c = new TcpClient("127.0.0.1", Port); return; }
				catch (SocketException) { }
			}
			throw new Exception("puzzle server did not start");
		}

		public Dictionary<string, string> Env => HostMap(Port);

		public PuzzleData Kept(int id) => System.Text.Json.JsonSerializer.Deserialize<PuzzleData>(File.ReadAllText(Path.Combine(Data, $"puzzle-{id}.json")));

		public void Dispose()
		{
			// Kills the whole process tree and waits for it, so no server process outlives the
			// test.
			_process.Kill(true);
			_process.WaitForExit();
		}
	}

	static int FreePort()
	{
		// Port 0 makes the system pick an unused port; the listener is stopped at once and only
		// the number is kept.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// The https name the game posts to, sent to the plain-HTTP listener on this machine.
	static Dictionary<string, string> HostMap(int port) => new() { ["WWW_HOST_MAP"] = "https://www.puzzleserver.example=http://127.0.0.1:" + port };

	/// <summary>
	/// Seed puzzles default to the pack Unknown and the contributor Seed, and all other fields keep
	/// their defaults.
	/// </summary>
	static PuzzleData Puzzle(int id, string difficulty, int cols, int rows, string pack = "Unknown") =>
		new() { ID = id, Difficulty = difficulty, Columns = cols, Rows = rows, PuzzlePackName = pack, Contributor = "Seed" };

	[Fact]
	public void RecordedPuzzleIsUploadedWithItsDifficultyAndContributor()
	{
		// A recording of the undrawn default map, submitted as Hard by Tester, is stored as puzzle
		// 1 with 5 columns and 7 rows.
		using var server = new Server();
		var output = Host.Run("PuzzleCreator", Record + "click Button (Save)\nwait 0.5\nselect Popup List (Difficulty) Hard\n" +
			"type Input_(Contributor) Tester\nclick Button (Submit)\nwait 3\nclick Button (CloseSubmitPanel)\nwait 0.5", env: server.Env);

		Assert.Contains("Label (Submit Status) text: Upload Successful.", output);
		Assert.Contains("Panel (Submit Puzzle): hidden", output);
		var kept = server.Kept(1);
		Assert.Equal(("Hard", "Tester", 5, 7, "Unknown"), (kept.Difficulty, kept.Contributor, kept.Columns, kept.Rows, kept.PuzzlePackName));
		Assert.Contains("\"columns\":5", kept.PuzzleSetup);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void UploadWithTheServerDownOrAnsweringAnErrorPageSaysItFailedAndAllowsAnotherTry(bool errorPage)
	{
		// With errorPage false nothing listens on the port, so the upload cannot connect; with
		// errorPage true every request gets status 500 and an HTML body.
		int port = FreePort();
		using var page = new HttpListener();
		if (errorPage)
		{
			page.Prefixes.Add($"http://127.0.0.1:{port}/");
			page.Start();
			// The loop keeps answering until the listener is disposed at the end of the test.
			Task.Run(async () =>
			{
				while (true)
				{
					var c = await page.GetContextAsync();
					c.Response.StatusCode = 500;
					c.Response.OutputStream.Write("<html><body>Server Error</body></html>"u8);
					c.Response.Close();
				}
			});
		}
		// Three Submit clicks, spaced 2.5 and 3 seconds apart.
		var output = Host.Run("PuzzleCreator", Record + "click Button (Save)\nwait 0.5\nclick Button (Submit)\nwait 2.5\nclick Button (Submit)\nwait 3\nclick Button (Submit)",
			env: HostMap(port));

		Assert.Contains("Label (Submit Status) text: Upload Failed. Please try again later.", output);
		Assert.Contains("SubmitPuzzle - Error. Failure", output);
		Assert.Contains("disabled: Button (Submit)", output);
		// One of the three clicks finds Submit disabled, so Contacting Server appears twice; Split
		// yields one more piece than there are matches, hence the - 1.
		Assert.Equal(2, output.Split("text: Contacting Server.").Length - 1);
	}

	[Fact]
	public void AChainUndoneByARotationIsNotInTheUploadedRecord()
	{
		using var server = new Server();
		// Two reds and a Nuke in slot 1; Rotate Flip cancels the chain of tap 1 1 and tap 2 1
		// before the nuke clears the board.
		var output = Host.Run("PuzzleCreator", "wait 1\nselect Popup List (Block) redDotBlock\ndraw 0 0\ndraw 1 0\nselect Popup List (PowerUp1) Nuke\n" + Record +
			"tap 1 1\ntap 2 1\nclick Button (Rotate Flip)\nwait 2\nclick Button (Powerup 1)\nwait 8\nclick Button (Save)\nwait 0.5\nclick Button (Submit)\nwait 3", env: server.Env);

		Assert.Contains("Label (Submit Status) text: Upload Successful.", output);
		// The stored piece record is an empty JSON array.
		Assert.Equal("[]", server.Kept(1).GamePiecesRecord);
	}

	[Fact]
	public void SetPuzzleWindowQueriesTheServerAndClosesBackToTheEditor()
	{
		// Puzzles 1 and 3 are Hard, so the first query finds 2; with Col set to 6 the Easy query
		// finds none, because puzzle 2 has 5 columns.
		using var server = new Server(Puzzle(1, "Hard", 5, 7), Puzzle(2, "Easy", 5, 7), Puzzle(3, "Hard", 6, 8, "Casual_Pack"));
		var output = Host.Run("PuzzleCreator", OpenSetWindow + "select Popup List (DifficultLevel) Hard\n" + Query +
			"select Popup List (Col) 6\nselect Popup List (DifficultLevel) Easy\n" + Query +
			"click Button (CloseSetPuzzlePanel)\nwait 6\nshow Panel (GUI)", env: server.Env);

		Assert.Contains("Panel (PuzzlePackSetup): shown", output);
		Assert.Contains("Label (Submit Status) shown: 2 Records found. Processing...", output);
		Assert.Contains("GetPuzzlesFromServer: Success", output);
		// The status text starts with a space, and it is matched exactly.
		Assert.Contains("Label (Submit Status) shown:  No Records Found that match the request.", output);
		Assert.Contains("Panel (PuzzlePackSetup): hidden", output);
		// After closing, the editor controls show again and Set Puzzles is hidden.
		Assert.Contains("  Button (Record) shown", output);
		Assert.Contains("  Button (Set Puzzles) hidden", output);
		Assert.Contains("  Popup List (Col) shown", output);
		// No error may be printed from the opening of the window onward.
		Assert.DoesNotContain("Error:", output.Substring(output.IndexOf("> click Button (Set Puzzles)")));
	}

	[Fact]
	public void ServerMatchesAssignmentIdRangeAndSize()
	{
		// Puzzles 2 and 3 carry pack names, while 1, 4 and 5 stay Unknown.
		using var server = new Server(Puzzle(1, "Hard", 5, 7), Puzzle(2, "Easy", 5, 8, "Casual_Pack"), Puzzle(3, "Medium", 6, 8, "Expert_Pack"),
			Puzzle(4, "Easy", 5, 7), Puzzle(5, "Hard", 5, 7));
		var output = Host.Run("PuzzleCreator", OpenSetWindow +
			"select Popup List (AssignedToGame) Assigned\n" + Query +
			"select Popup List (AssignedToGame) Unassigned\n" + Query +
			"select Popup List (AssignedToGame) All\ntype Input_(Min) 2\ntype Input_(Max) 5\n" + Query +
			"type Input_(Min) 1\ntype Input_(Max) 9999\nselect Popup List (Row) 8\nselect Popup List (Col) 5\n" + Query, env: server.Env);

		// Takes the text after "shown: " in each status line, in the order the queries ran.
		var counts = output.Split('\n').Where(l => l.Contains("Label (Submit Status) shown:")).Select(l => l.Split(": ", 2)[1].Trim()).ToArray();
		// Assigned finds puzzles 2 and 3, Unassigned finds 1, 4 and 5, IDs 2 to 5 give four, and 5
		// columns by 8 rows matches puzzle 2 only.
		Assert.Equal(new[] { "2 Records found. Processing...", "3 Records found. Processing...", "4 Records found. Processing...", "1 Records found. Processing..." }, counts);
	}

	[Fact]
	public void MapPuzzleSetsPackAndNumberOfTheKeptPuzzleAndWritesItsFile()
	{
		using var server = new Server(Puzzle(1, "Hard", 5, 7), Puzzle(2, "Easy", 5, 7));
		string prefs = Host.NewPrefs();
		// The user name devuser1 selects the first folder; mapping puzzle 2 to Casual_Pack number
		// 12 updates it on the server and writes a local file.
		var output = Host.Run("PuzzleCreator", OpenSetWindow + Query + Type(UserName, "devuser1") + Type(Password, "secret") +
			Type(PuzzleId, "2") + Type(Pack, "Casual_Pack") + Type(Number, "12") + Press(MapButton), prefs, server.Env);

		Assert.Contains("MapPuzzle: Success", output);
		var mapped = server.Kept(2);
		// Only the pack and the number change; the difficulty and the columns are kept.
		Assert.Equal(("Casual_Pack", 12, "Easy", 5), (mapped.PuzzlePackName, mapped.PuzzleNumber, mapped.Difficulty, mapped.Columns));
		Assert.Equal("Unknown", server.Kept(1).PuzzlePackName);
		// The file name is the Developer1 text followed by Casual_Pack.12.txt, created in the
		// prefs folder that is the host's working directory.
		var file = System.Text.Json.JsonSerializer.Deserialize<PuzzleData>(File.ReadAllText(Path.Combine(prefs, Developer1 + "Casual_Pack.12.txt")));
		Assert.Equal((2, "Casual_Pack", 12, "Easy"), (file.ID, file.PuzzlePackName, file.PuzzleNumber, file.Difficulty));
	}

	[Fact]
	public void DeveloperPuzzleFilesAreWrittenReadIntoThePackListAndDeleted()
	{
		using var server = new Server(Puzzle(1, "Hard", 5, 7));
		string prefs = Host.NewPrefs();
		var output = Host.Run("PuzzleCreator", OpenSetWindow + Query + Type(UserName, "devuser1") + Type(PuzzleId, "1") +
			Type(Pack, "Casual_Pack") + Type(Number, "2") + Press(MapButton) + Press(DeleteButton), prefs, server.Env);

		// The label starts empty, shows the "e." form for the typed pack and number, shows the
		// plain name after Map, and returns to the "e." form after Delete.
		Assert.Equal(new[] { "", "e.Casual_Pack.2", "Casual_Pack.2", "e.Casual_Pack.2" }, LocalFileLabel(output));
		// Delete removed the only file.
		Assert.Empty(Directory.GetFiles(prefs, "*.txt"));
	}

	[Fact]
	public void EachDeveloperWritesAndDeletesInTheirOwnFolderAndReadingFindsEither()
	{
		using var server = new Server(Puzzle(1, "Hard", 5, 7));
		string prefs = Host.NewPrefs();
		// The second developer maps into its own folder, then the user name switches to devuser1,
		// Delete finds nothing in the first folder, and Map writes the first folder's file as
		// well.
		var output = Host.Run("PuzzleCreator", OpenSetWindow + Query + Type(UserName, "devuser2") + Type(PuzzleId, "1") +
			Type(Pack, "Advanced_Pack") + Type(Number, "7") + Press(MapButton) + Developer("1") + Press(DeleteButton) + Press(MapButton), prefs, server.Env);

		// The label keeps the plain name through the first folder's Delete, because the second
		// folder still holds the file.
		Assert.Equal(new[] { "", "e.Advanced_Pack.7", "Advanced_Pack.7" }, LocalFileLabel(output));
		Assert.True(File.Exists(Path.Combine(prefs, Developer1 + "Advanced_Pack.7.txt")));
		Assert.True(File.Exists(Path.Combine(prefs, Developer2 + "Advanced_Pack.7.txt")));

		// A second run on the same prefs, in which each developer deletes its own file.
		output = Host.Run("PuzzleCreator", OpenSetWindow + Type(UserName, "devuser1") + Type(Pack, "Advanced_Pack") + Type(Number, "7") +
			Press(DeleteButton) + Developer("2") + Press(DeleteButton), prefs, server.Env);

		// The label stays plain while either file remains and turns to the "e." form once both are
		// gone.
		Assert.Equal(new[] { "", "Advanced_Pack.7", "e.Advanced_Pack.7" }, LocalFileLabel(output));
		Assert.Empty(Directory.GetFiles(prefs, "*.txt"));
	}

	// The set-puzzle window's developer controls (UnityGUIButtonsAndInput), at the mouse points the host prints for them.
	const string UserName = "85 570", Password = "245 570", PuzzleId = "60 520", Pack = "205 520", Number = "330 520", MapButton = "60 455", DeleteButton = "170 455";
	// ReadWritePuzzles' folders; on this system they are part of the file name in the current folder.
	const string Developer1 = @"c:\Users\Media\My Documents\Unity Mecurial\VexPuzzles\Assets\Resources\Puzzles\", Developer2 = @"f:\VexBlocksPuzzles\Assets\Resources\Puzzles\";

	/// <summary>
	/// Clicks the field at that point, then types the text.
	/// </summary>
	static string Type(string at, string text) => $"mouse {at}\nmouse {at} up\nkeys {text}\n";
	/// <summary>
	/// Clicks the button at that point and waits a second for its result.
	/// </summary>
	static string Press(string at) => $"mouse {at}\nmouse {at} up\nwait 1\n";
	// From one developer to the other: the user name's last character typed again.
	static string Developer(string n) => $"mouse {UserName}\nmouse {UserName} up\nkey backspace\nkeys {n}\n";

	// What the label of the local file for the typed pack and number showed, in order.
	static string[] LocalFileLabel(string output) =>
		output.Split('\n').Where(l => l.StartsWith("  GUI label at 150 490:")).Select(l => l.Split(": ", 2)[1].Trim()).ToArray();
}
