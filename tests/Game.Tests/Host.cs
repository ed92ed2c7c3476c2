/*
 * Starts the game host as a separate dotnet process for one scene, feeds it a command script on
 * standard input and returns everything it printed. Saved settings live in a prefs.json inside a
 * folder that serves as both the working directory and PREFS_DIR. NewPrefs writes that file and
 * Pref reads one value back.
 */
using System.Diagnostics;
using System.Text.Json;

namespace Game.Tests;

// Runs the host as a player does: a scene, typed commands, and a folder of saved settings.
public static class Host
{
	public static string NewPrefs(params (string key, object value)[] prefs)
	{
		var dir = Directory.CreateTempSubdirectory("prefs").FullName;
		// Each value is wrapped in an object keyed by its type, so ("Ads", 1) is written as
		// {"Ads":{"int":1}}; anything that is not an int or a float is stored as a string.
		var entries = prefs.ToDictionary(p => p.key, p => (object)new Dictionary<string, object> { [p.value is int ? "int" : p.value is float ? "float" : "string"] = p.value });
		File.WriteAllText(Path.Combine(dir, "prefs.json"), System.Text.Json.JsonSerializer.Serialize(entries));
		return dir;
	}

	public static string Run(string scene, string commands, string prefsDir = null, Dictionary<string, string> env = null)
	{
		var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "host.dll")}\" {scene}")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = prefsDir ?? NewPrefs()
		};
		psi.Environment["PREFS_DIR"] = psi.WorkingDirectory;
		// Variables in env are applied after PREFS_DIR, so they can replace it.
		foreach (var e in env ?? new()) psi.Environment[e.Key] = e.Value;
		using var p = Process.Start(psi);
		// Standard error is drained in the background while standard output is read, so neither
		// pipe can fill up and stall the host.
		var err = p.StandardError.ReadToEndAsync();
		// The appended quit ends the script, and closing standard input marks that nothing more
		// follows.
		p.StandardInput.Write(commands + "\nquit\n");
		p.StandardInput.Close();
		var output = p.StandardOutput.ReadToEnd();
		// The wait is capped at 120000 ms, which is two minutes; standard output comes before
		// standard error in the result.
		p.WaitForExit(120000);
		return output + err.Result;
	}

	public static string Pref(string prefsDir, string key)
	{
		using var doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(prefsDir, "prefs.json")));
		// Returns the first inner value as text, so {"int":0} gives "0"; a missing key gives null.
		return doc.RootElement.TryGetProperty(key, out var v) ? v.EnumerateObject().First().Value.ToString() : null;
	}
}
