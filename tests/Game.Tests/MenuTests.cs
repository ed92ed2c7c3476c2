/*
 * Starts Scene1 with four saved settings and checks that startup applies them, hides the side
 * panels and writes install values into the prefs file.
 */
namespace Game.Tests;

public class MenuTests
{
	[Fact]
	public void StartUpAppliesSavedSettingsAndHidesThePanels()
	{
		var prefs = Host.NewPrefs(("SoundToggle", 1), ("TransMenu", "N"), ("VisualQuality", 2), ("ActiveBackground", "N"));
		var output = Host.Run("Scene1", "wait 2\nstatus\nshow Background\nshow Label Vex Holder/Label Offset/Panel\nshow Panel (Parent)", prefs);

		// A SoundToggle of 1 gives volume 0, and a VisualQuality of 2 prints as Fast.
		Assert.Contains("volume 0, quality Fast", output);
		Assert.Contains("blue hidden", output);
		Assert.Contains("Background Panel shown material MenuBGSimple", output);
		Assert.Contains("Panel (Settings) hidden", output);
		Assert.Contains("Panel (Game Summary) hidden", output);
		Assert.Contains("Panel (Main Menu) shown", output);
		// ISU, GameVersion and Packs were not in the seeded prefs, so they were written at
		// startup.
		Assert.Equal("0", Host.Pref(prefs, "ISU"));
		Assert.Equal("Full", Host.Pref(prefs, "GameVersion"));
		Assert.NotNull(Host.Pref(prefs, "Packs"));
	}
}
