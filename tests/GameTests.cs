using System;
using System.IO;
using Xunit;

// Plays the game through the start's scenes and commands, as a user would.
public class GameTests {
	//from the start to the main menu on a first run, with touch controls
	const string Menu = "wait 7\ntap Touch";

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

	[Fact]
	public void ReturnWithSavedFoodAndAddFood () {
		string prefs = NewPrefs();
		string o = Play(prefs, Menu, "send Menu AddFood 125", "number FoodNums", "wait 0.1", "number FoodNums", "prefs");
		//the counter spins up to the saved total
		Assert.Contains("FoodNums 114\nFoodNums 125", o.Replace("\r", ""));
		Assert.Contains("Total_Food=125", o);
		o = Play(prefs, "wait 8", "show Controls", "number FoodNums");
		Assert.Contains("Controls active pos=(20.00, 0.00, 0.00)", o);
		Assert.Contains("FoodNums 125", o);
	}

	[Fact]
	public void ControlsAreSavedAndToggled () {
		string o = Play(NewPrefs(), "wait 7", "tap DualStick", "wait 1", "show Controls", "prefs", "show ControlToggle",
			"tap ControlToggle", "prefs", "show ControlToggle");
		Assert.Contains("Controls active pos=(20.00, 0.00, 0.00)", o);
		Assert.Contains("Control_Mode=stick", o);
		Assert.Contains("ControlToggle active pos=(3.00, -3.00, 0.00) rot=(0.00, 0.00, 0.00) tex=stick", o);
		Assert.Contains("Control_Mode=touch", o);
		Assert.Contains("ControlToggle active pos=(3.00, -3.00, 0.00) rot=(0.00, 0.00, 0.00) tex=touch", o);
	}

	[Fact]
	public void LevelSelectShowsAndHidesModes () {
		string o = Play(NewPrefs(), Menu, "tap Play", "wait 1", "show LevelSelect", "tap Level1", "show Tag1",
			"tap Level1", "show Tag1", "tap Level2", "tap LevelSelectBack", "wait 1", "show LevelSelect");
		Assert.Contains("LevelSelect active pos=(0.00, 0.00, 0.00)", o);
		Assert.Contains("Tag1 active", o);
		Assert.Contains("Tag1 inactive", o);
		Assert.Contains("nothing to tap at Level2", o);
		Assert.Contains("LevelSelect active pos=(0.00, 20.00, 0.00)", o);
	}

	[Fact]
	public void UnlockLevelOnlyWithEnoughFood () {
		string prefs = NewPrefs();
		string o = Play(prefs, Menu, "send Menu AddFood 40", "tap Play", "tap Lock2", "show Lock2", "prefs",
			"send Menu AddFood 30", "tap Lock2", "wait 0.1", "number FoodNums", "show Lock2", "tap Level2", "show Race2");
		Assert.Contains("Lock2 active", o);
		Assert.Contains("Level_2_Unlocked=0", o);
		Assert.Contains("FoodNums 20", o);
		Assert.Contains("Lock2 inactive", o);
		Assert.Contains("Race2 active", o);
		o = Play(prefs, "wait 8", "prefs", "show Lock2", "tap Level2", "show Race2");
		Assert.Contains("Level_2_Unlocked=1", o);
		Assert.Contains("Lock2 inactive", o);
		Assert.Contains("Race2 active", o);
	}

	[Fact]
	public void PlayLevelLoadsItInThatMode () {
		string o = Play(NewPrefs(), Menu, "tap Play", "tap Level1", "tap Race1", "prefs", "wait 2.9", "show Loading", "wait 0.2");
		Assert.Contains("scene LoadingScreen\nControl_Mode=touch", o.Replace("\r", ""));
		Assert.Contains("Game_Mode=Race", o);
		Assert.Contains("Level_To_Load=1", o);
		//after 3 s
		Assert.Contains("Loading active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00)\nscene Level_1\n", o.Replace("\r", ""));
	}

	[Fact]
	public void ShopBuysAndWearsCharacters () {
		string o = Play(NewPrefs(), Menu, "send Menu AddFood 60", "tap ShopButton", "tap Item2", "wait 1", "show UnlockMenu",
			"tap No", "wait 1", "show UnlockMenu", "tap Item1", "wait 1", "show Yes", "tap Yes", "wait 1",
			"number FoodNums", "show ItemLock1", "show UnlockMenu", "tap Item1", "prefs", "show CurrentItem");
		//too little food: no yes button
		Assert.Contains("UnlockMenu active pos=(0.00, 0.00, -2.00)", o);
		Assert.Contains("  Yes inactive", o);
		Assert.Contains("UnlockMenu active pos=(-20.00, 0.00, 0.00)", o);
		Assert.Contains("Yes active", o);
		Assert.Contains("FoodNums 10", o);
		Assert.Contains("Shop_Item_1=1", o);
		Assert.Contains("ItemLock1 inactive", o);
		Assert.Contains("Current_Character=1", o);
		Assert.Contains("CurrentItem active pos=(0.00, 3.00, 0.00) rot=(0.00, 0.00, 0.00) tex=Panda1", o);
	}
}
