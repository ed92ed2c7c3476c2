/*
 * Drives the game from Scene1 with newline-separated scripts of wait, click, show, key and status
 * commands, then checks the printed transcript and the preference values left behind. Each test
 * builds its preferences with Host.NewPrefs, sometimes seeded with a saved value. This covers both
 * the first-run default and the reading of a stored choice when a panel opens. Shared script
 * prefixes take the game from the main menu to the settings, visual-quality or puzzle screens
 * before each test's own commands. Some tests pass an environment override that slows the frame
 * step to simulate a low frame rate.
 */
namespace Game.Tests;

public class SettingsTests
{
	/// <summary>
	/// The waits give the main menu time to appear and the Settings panel time to open; commands
	/// appended after this assume that panel is on screen.
	/// </summary>
	const string OpenSettings = "wait 2\nclick Panel (Main Menu)/Button (Settings)\nwait 1\n";
	/// <summary>
	/// Built on OpenSettings, so the quality panel is reached only from an open Settings panel.
	/// </summary>
	const string OpenQuality = OpenSettings + "click Button (Visual Quality)\nwait 1\n";
	/// <summary>
	/// Goes Play, then pack 1, then Button2 of the starter panel, and ends with a three-second wait
	/// before the HUD or board is used.
	/// </summary>
	const string StartPuzzle = "wait 2\nclick Panel (Main Menu)/Button (Play)\nwait 1\nclick Panel (Puzzle Packs)/Button (Pack 1)\nwait 1\nclick Panel (Puzzle Starter 1)/Button2\nwait 3\n";
	/// <summary>
	/// With this override the FPS label is expected to read 20, which is 1 / 0.05, against 50 when
	/// no override is given.
	/// </summary>
	static readonly Dictionary<string, string> LowFrameRate = new() { ["FRAME_STEP"] = "0.05" };

	[Fact]
	public void SoundCheckboxMutesAndKeepsTheChoice()
	{
		var prefs = Host.NewPrefs();
		var output = Host.Run("Scene1", OpenSettings + "click Panel (Settings)/Checkbox (Sound)\nstatus", prefs);

		// Volume is the first field of the status line, so a muted game reads "volume 0,".
		Assert.Contains("volume 0,", output);
		// The saved toggle runs opposite to the volume: 1 means muted, and the next test starts
		// from 1 and reads volume 1 after one click.
		Assert.Equal("1", Host.Pref(prefs, "SoundToggle"));
	}

	[Fact]
	public void SavedMuteShowsUntickedAndTickingTurnsSoundOn()
	{
		var prefs = Host.NewPrefs(("SoundToggle", 1));
		var output = Host.Run("Scene1", OpenSettings + "show Panel (Settings)/Checkbox (Sound)\nclick Panel (Settings)/Checkbox (Sound)\nstatus", prefs);

		Assert.Contains("Checkbox (Sound) shown\n  checked: False", output);
		Assert.Contains("volume 1,", output);
		Assert.Equal("0", Host.Pref(prefs, "SoundToggle"));
	}

	[Fact]
	public void DrawCheckboxInSettingsSelectsDrawMode()
	{
		var prefs = Host.NewPrefs();
		var output = Host.Run("Scene1", OpenSettings + "click Selection Mode/Checkbox (Draw)\nstatus", prefs);

		Assert.Contains("selection Draw,", output);
		Assert.Equal("1", Host.Pref(prefs, "SelectionModeToggle"));
	}

	[Fact]
	public void PauseMenuShowsSavedDrawAndSwitchesToTap()
	{
		var prefs = Host.NewPrefs(("SelectionModeToggle", 1));
		// The pause menu has its own Draw and Tap checkboxes, and they must show and write the
		// same SelectionModeToggle used by the main settings, with Tap stored as 0.
		var output = Host.Run("Scene1", StartPuzzle + "click Panel (HUD)/Button (Pause)\nwait 1\nshow Panel (Pause)/Selection Mode/Checkbox (Draw Pause Menu)\n" +
			"click Panel (Pause)/Selection Mode/Checkbox (Tap Pause Menu)\nstatus", prefs);

		Assert.Contains("Checkbox (Draw Pause Menu) shown\n  checked: True", output);
		Assert.Contains("selection Tap,", output);
		Assert.Equal("0", Host.Pref(prefs, "SelectionModeToggle"));
	}

	[Fact]
	public void TickedAlternateBoxGivesTheAlternateColours()
	{
		var prefs = Host.NewPrefs();
		Host.Run("Scene1", OpenSettings + "click Colour Mode/Checkbox (Alternate)", prefs);

		// Colour mode is stored as a word rather than a number, and unticking writes "normal".
		Assert.Equal("alternate", Host.Pref(prefs, "ColourPref"));
	}

	[Fact]
	public void SavedAlternateShowsTickedAndUntickingGivesNormalColours()
	{
		var prefs = Host.NewPrefs(("ColourPref", "alternate"));
		var output = Host.Run("Scene1", OpenSettings + "show Colour Mode/Checkbox (Alternate)\nclick Colour Mode/Checkbox (Alternate)", prefs);

		Assert.Contains("Checkbox (Alternate) shown\n  checked: True", output);
		Assert.Equal("normal", Host.Pref(prefs, "ColourPref"));
	}

	[Fact]
	public void QualityCheckboxSetsTheQualityLevel()
	{
		var prefs = Host.NewPrefs();
		var output = Host.Run("Scene1", OpenQuality + "click Quality Level/Checkbox (Medium)\nstatus", prefs);

		// The Medium checkbox maps to the "Fast" quality and is stored as 2, so checkbox names,
		// quality names and stored numbers all differ.
		Assert.Contains("quality Fast,", output);
		Assert.Equal("2", Host.Pref(prefs, "VisualQuality"));
	}

	[Fact]
	public void SavedQualityLevelIsTickedWhenThePanelOpens()
	{
		// A stored 3 must tick the Worst box, and the Awsome box of the same group must stay
		// unticked.
		var output = Host.Run("Scene1", OpenQuality + "show Quality Level/Checkbox (Worst)\nshow Quality Level/Checkbox (Awsome)", Host.NewPrefs(("VisualQuality", 3)));

		Assert.Contains("Checkbox (Worst) shown\n  checked: True", output);
		Assert.Contains("Checkbox (Awsome) shown\n  checked: False", output);
	}

	[Fact]
	public void BackgroundCheckboxHidesTheBackground()
	{
		var prefs = Host.NewPrefs();
		// Showing the Background both before and after the click lets the transcript show its
		// "blue" child flip from shown to hidden.
		var output = Host.Run("Scene1", OpenQuality + "show Background\nclick Panel (Visual Quality Settings)/Checkbox (Background)\nshow Background", prefs);

		Assert.Contains("  blue shown", output);
		Assert.Contains("  blue hidden", output);
		// Background and translucent-menu toggles store the letter N when switched off.
		Assert.Equal("N", Host.Pref(prefs, "ActiveBackground"));
	}

	[Fact]
	public void TranslucentMenuOffGivesMenusTheSimpleMaterial()
	{
		var prefs = Host.NewPrefs();
		// The half-second wait lets the menu material change take effect before the panel is
		// inspected.
		var output = Host.Run("Scene1", OpenQuality + "click Checkbox (Translucent Menu)\nwait 0.5\nshow Label Vex Holder/Label Offset/Panel", prefs);

		Assert.Contains("Background Panel shown material MenuBGSimple", output);
		Assert.Equal("N", Host.Pref(prefs, "TransMenu"));
	}

	[Fact]
	public void SavedAntiAliasingHighTicksTheHighCheckbox()
	{
		// Anti-aliasing lives in QualitySettings, separate from VisualQuality; a stored 2 ticks
		// High and leaves Mid unticked.
		var output = Host.Run("Scene1", OpenSettings + "show Video Settings/Checkbox (High)\nshow Video Settings/Checkbox (Mid)", Host.NewPrefs(("QualitySettings", 2)));

		Assert.Contains("Checkbox (High) shown\n  checked: True", output);
		Assert.Contains("Checkbox (Mid) shown\n  checked: False", output);
	}

	[Fact]
	public void LowFrameRateHighlightsSettingsUntilTheQualityChanges()
	{
		// Eight seconds at the slowed frame step run first so the frame rate is measured before
		// the menu opens; choosing a quality level must then clear the highlight markup from the
		// Settings label.
		var output = Host.Run("Scene1", "wait 8\n" + OpenQuality + "show Panel (Visual Quality Settings)/Label (FPS)\nclick Quality Level/Checkbox (Worst)", env: LowFrameRate);

		Assert.Contains("Button (Settings)/Label text: [FFDE00]Settings[-]", output);
		Assert.Contains("Label (FPS) shown: [FFDE00]20[-]", output);
		// The trailing newline makes the check require the label to be exactly Settings, with no
		// markup after it.
		Assert.Contains("Button (Settings)/Label text: Settings\n", output);
	}

	[Fact]
	public void FullFrameRateGivesNoHint()
	{
		var output = Host.Run("Scene1", "wait 10\n" + OpenQuality + "show Panel (Visual Quality Settings)/Label (FPS)");

		Assert.DoesNotContain("[FFDE00]Settings", output);
		Assert.Contains("Label (FPS) shown: [00FF00]50[-]", output);
	}

	[Fact]
	public void LowFrameRateInAPuzzleShowsTheFpsButtonAndItsTooltip()
	{
		// Inside a puzzle a low frame rate shows an HUD FPS button instead of highlighting the
		// Settings label, and clicking the button opens the FPS Low tooltip.
		var output = Host.Run("Scene1", StartPuzzle + "wait 8\nshow Panel (HUD)/Button (FPS)\nclick Panel (HUD)/Button (FPS)", env: LowFrameRate);

		Assert.Contains("Button (FPS) shown\n  Background shown", output);
		Assert.Contains("tooltip: [A1C9DF]FPS Low[-]", output);
	}

	[Fact]
	public void HelpButtonShowsItsTooltipAndATapClosesIt()
	{
		var output = Host.Run("Scene1", OpenSettings + "click Selection Mode/Button (Help)\nclick ToolTip");

		Assert.Contains("tooltip: [A1C9DF]Draw Mode[-]", output);
		// Tapping the tooltip empties its label text, and the host then reports no tooltip.
		Assert.Contains("> click ToolTip\n  nGUIHome/nGUI/Camera/Anchor/ToolTip/Label text: \n  tooltip: (none)", output);
	}

	[Fact]
	public void BackKeyReturnsToTheMainMenuThenQuits()
	{
		var output = Host.Run("Scene1", OpenSettings + "key escape\nwait 1\nkey escape");

		// The search starts at the first escape so that the main menu shown at startup does not
		// count.
		Assert.Contains("Panel (Main Menu): shown", output.Substring(output.IndexOf("> key escape")));
		Assert.Contains("[Quit]", output);
	}

	[Fact]
	public void BackKeyClosesAnOpenTooltipFirst()
	{
		// With a help tooltip open, escape must only close the tooltip and leave the Settings
		// panel in place.
		var output = Host.Run("Scene1", OpenSettings + "click Colour Mode/Button (Help)\nkey escape\nwait 1");

		var afterKey = output.Substring(output.IndexOf("> key escape"));
		Assert.Contains("tooltip: (none)", afterKey);
		Assert.DoesNotContain("Panel (Main Menu): shown", afterKey);
	}

	[Fact]
	public void BackKeyInAPuzzlePausesAndThenResumes()
	{
		var output = Host.Run("Scene1", StartPuzzle + "key escape\nwait 1\nstatus\nkey escape\nwait 1\nstatus");

		Assert.Contains("Panel (Pause): shown", output);
		Assert.Contains("time scale 0,", output);
		// LastIndexOf restricts the check to the final status, taken after the second escape has
		// resumed play.
		Assert.Contains("time scale 1,", output.Substring(output.LastIndexOf("> status")));
	}

	[Fact]
	public void RateUsAndFeedbackOpenTheFullVersionLinks()
	{
		// Links are printed as OpenURL lines in the transcript, so the tests can check the exact
		// targets.
		var output = Host.Run("Scene1", "wait 2\nclick Panel (Main Menu)/Button (About)\nwait 1\nclick Panel (About)/Button (Rate Us)\nclick Panel (About)/Button (Feedback)");

		Assert.Contains("[OpenURL] https://play.google.com/store/apps/details?id=com.zenvoro.vexpuzzles\n", output);
		Assert.Contains("[OpenURL] mailto:contact@puzzlestudio.example?subject=Vex Puzzles Full Android Feedback", output);
	}

	[Fact]
	public void PuzzleCreatorButtonOpensTheEditor()
	{
		var output = Host.Run("Scene1", "wait 2\nclick Panel (Main Menu)/Button (Puzzle Creator)\nwait 1");

		Assert.Contains("Panel (GUI): shown", output);
	}
}
