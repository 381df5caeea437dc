using System;
using System.IO;
using Xunit;

// Plays the game through the start's scenes and commands, as a user would.
public class GameTests {
	//a new saved-preferences file, as on a first run
	static string NewPrefs () {
		string file = Path.GetTempFileName();
		File.Delete(file);
		return file;
	}

	//runs the start with these commands; no script may fail
	static string Play (string prefs, params string[] commands) {
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(string.Join("\n", commands)), output);
		Assert.DoesNotContain("error:", output.ToString());
		return output.ToString();
	}

	[Fact]
	public void StartAndFirstRun () {
		string o = Play(NewPrefs(), "wait 2.5", "show Name", "wait 3", "show Name", "wait 1.5", "wait 1", "prefs", "show Controls", "number FoodNums");
		//the name fades in from 1 s and out from 4 s
		Assert.StartsWith("scene Splash\nName active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00) tex=Name alpha=1.00\n"
			+ "Name active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00) tex=Name alpha=0.00\nscene LoadingScreen\nscene MainMenu\n", o.Replace("\r", ""));
		foreach (string saved in new[] { "Played_Once=4", "Level_1_Unlocked=1", "Level_2_Unlocked=0", "Total_Food=0", "Shop_Item_0=1", "Current_Character=0" })
			Assert.Contains(saved, o);
		Assert.Contains("Controls active pos=(0.00, 0.00, 0.00)", o);
		Assert.Contains("FoodNums 0", o);
	}
}
