/*
 * End-to-end checks of the game. Each test builds a newline-separated script of commands (waits,
 * taps, holds, stick moves, shows, number reads, sends and prefs dumps), feeds it to Program.Run
 * and matches fragments of the printed text. Play points the PLAYERPREFS_FILE environment variable
 * at a prefs path before each run, so passing one path to two Play calls gives a returning player,
 * while NewPrefs gives a first run. Menu and Level are multi-line prefixes that reach the main
 * menu or level 1, and the times in later commands count on from there.
 */
using System;
using System.IO;
using Xunit;

// Plays the game through the start's scenes and commands, as a user would.
public class GameTests {
	//from the start to the main menu on a first run, with touch controls
	const string Menu = "wait 7\ntap Touch";

	//from the start into level 1 in that mode and with those controls
	static string Level (string mode, string controls = "Touch") {
		// Touch or DualStick is tapped first, then Play, the level, the mode button named mode
		// plus 1 (Race1, Collect1, Tag1), and a 3.1 s wait, which covers the 3 s load seen in
		// PlayLevelLoadsItInThatMode.
		return "wait 7\ntap " + controls + "\ntap Play\ntap Level1\ntap " + mode + "1\nwait 3.1";
	}

	//a new saved-preferences file, as on a first run
	static string NewPrefs () {
		// GetTempFileName creates an empty file under a unique name, and deleting it leaves a path
		// that no file holds, so the run finds no saved preferences.
		string file = Path.GetTempFileName();
		File.Delete(file);
		return file;
	}

	//runs the start with these commands; no script may fail
	static string Play (string prefs, params string[] commands) {
		// The variable is process-wide; xUnit runs the tests of one class one at a time, so one
		// run does not change the path under another.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		StringWriter output = new StringWriter();
		// Commands are joined by newlines, so a multi-line prefix such as Menu or Level becomes
		// several commands of the script.
		Program.Run(new StringReader(string.Join("\n", commands)), output);
		// Any output containing error: fails the test, whatever the later assertions check.
		Assert.DoesNotContain("error:", output.ToString());
		// Carriage returns are stripped so the expected texts, written with newline alone, match
		// on any platform.
		return output.ToString().Replace("\r", "");
	}

	[Fact]
	public void StartAndFirstRun () {
		// At 2.5 s the name shows alpha 1 and at 5.5 s alpha 0; the last 2.5 s of waiting take the
		// start through LoadingScreen to MainMenu before the prefs dump.
		string o = Play(NewPrefs(), "wait 2.5", "show Name", "wait 3", "show Name", "wait 1.5", "wait 1", "prefs", "show Controls", "number FoodNums");
		//the name fades in from 1 s and out from 4 s
		Assert.StartsWith("scene Splash\nName active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00) tex=Name alpha=1.00\n"
			+ "Name active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00) tex=Name alpha=0.00\nscene LoadingScreen\nscene MainMenu\n", o);
		// Each key=value pair must appear in the prefs dump; they are matched as text, so their
		// order does not matter.
		foreach (string saved in new[] { "Played_Once=4", "Level_1_Unlocked=1", "Level_2_Unlocked=0", "Total_Food=0", "Shop_Item_0=1", "Current_Character=0" })
			Assert.Contains(saved, o);
		// On a first run the Controls panel sits at x 0, while a returning run expects it at x 20.
		Assert.Contains("Controls active pos=(0.00, 0.00, 0.00)", o);
		Assert.Contains("FoodNums 0", o);
	}

	[Fact]
	public void ReturnWithSavedFoodAndAddFood () {
		string prefs = NewPrefs();
		// Straight after AddFood 125 the counter reads 114, and 0.1 s later the full 125.
		string o = Play(prefs, Menu, "send Menu AddFood 125", "number FoodNums", "wait 0.1", "number FoodNums", "prefs");
		//the counter spins up to the saved total
		Assert.Contains("FoodNums 114\nFoodNums 125", o);
		Assert.Contains("Total_Food=125", o);
		// The same prefs file again: no control tap is scripted, and after 8 s the Controls panel
		// is expected at x 20 with the saved 125.
		o = Play(prefs, "wait 8", "show Controls", "number FoodNums");
		Assert.Contains("Controls active pos=(20.00, 0.00, 0.00)", o);
		Assert.Contains("FoodNums 125", o);
	}

	[Fact]
	public void ControlsAreSavedAndToggled () {
		// Tapping DualStick saves Control_Mode=stick and moves Controls to x 20; tapping
		// ControlToggle then flips both the saved mode and the toggle's texture to touch.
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
		// Level1 is tapped twice: the first tap shows Tag1, the second hides it; Level2 is still
		// locked, so its tap finds nothing, and LevelSelectBack moves the level select to y 20.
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
		// With 40 food Lock2 stays and Level_2_Unlocked stays 0; after 30 more (70) the tap
		// unlocks it and the counter reads 20, so the unlock took 50.
		string o = Play(prefs, Menu, "send Menu AddFood 40", "tap Play", "tap Lock2", "show Lock2", "prefs",
			"send Menu AddFood 30", "tap Lock2", "wait 0.1", "number FoodNums", "show Lock2", "tap Level2", "show Race2");
		Assert.Contains("Lock2 active", o);
		Assert.Contains("Level_2_Unlocked=0", o);
		Assert.Contains("FoodNums 20", o);
		Assert.Contains("Lock2 inactive", o);
		Assert.Contains("Race2 active", o);
		// A second run on the same prefs must find level 2 still unlocked.
		o = Play(prefs, "wait 8", "prefs", "show Lock2", "tap Level2", "show Race2");
		Assert.Contains("Level_2_Unlocked=1", o);
		Assert.Contains("Lock2 inactive", o);
		Assert.Contains("Race2 active", o);
	}

	[Fact]
	public void PlayLevelLoadsItInThatMode () {
		// Tapping Race1 loads LoadingScreen and saves mode and level; Loading still shows at 2.9
		// s, and by 3.1 s Level_1 has loaded.
		string o = Play(NewPrefs(), Menu, "tap Play", "tap Level1", "tap Race1", "prefs", "wait 2.9", "show Loading", "wait 0.2");
		Assert.Contains("scene LoadingScreen\nControl_Mode=touch", o);
		Assert.Contains("Game_Mode=Race", o);
		Assert.Contains("Level_To_Load=1", o);
		//after 3 s
		Assert.Contains("Loading active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00)\nscene Level_1\n", o);
	}

	[Fact]
	public void ShopBuysAndWearsCharacters () {
		// With 60 food Item2 offers no Yes while Item1 does; buying Item1 leaves 10, so it cost
		// 50, and tapping it again makes it the worn character that the panda shows in level 1.
		string o = Play(NewPrefs(), Menu, "send Menu AddFood 60", "tap ShopButton", "tap Item2", "wait 1", "show UnlockMenu",
			"tap No", "wait 1", "show UnlockMenu", "tap Item1", "wait 1", "show Yes", "tap Yes", "wait 1",
			"number FoodNums", "show ItemLock1", "show UnlockMenu", "tap Item1", "prefs", "show CurrentItem",
			"tap Play", "tap Level1", "tap Collect1", "wait 3.1", "show Panda_prefab");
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
		//the panda wears it in the level
		Assert.Contains("Panda_prefab active pos=(0.00, 0.00, 0.00) rot=(0.00, 0.00, 0.00) tex=Panda1", o);
	}

	[Fact]
	public void CollectGameCountsFoodUntilDayEnds () {
		// The 1 s hold falls in the intro and moves nothing; after the 120 s wait the day has
		// ended, the clock hand stands at 180 degrees, and the 16 food counted go into Total_Food.
		string o = Play(NewPrefs(), Level("Collect"), "hold Forward 1", "show Panda_prefab", "wait 5.6", "hold Forward 3.5",
			"number FruitNums", "show Forward", "show Carrot", "wait 120", "show EndWords", "show ClockHand", "wait 2", "number Totals", "prefs");
		//no walking during the intro
		Assert.Contains("Panda_prefab active pos=(0.00, 0.00, 0.00)", o);
		Assert.Contains("FruitNums 16", o);
		Assert.Contains("Forward active pos=(500.00, -3.00, 0.00) rot=(0.00, 0.00, 0.00) tex=held", o);
		Assert.Contains("no object Carrot", o);
		Assert.Contains("EndWords active", o);
		Assert.Contains("ClockHand active pos=(504.00, 4.00, 0.00) rot=(0.00, 0.00, 180.0", o);
		Assert.Contains("Totals 16", o);
		Assert.Contains("Total_Food=16", o);
	}

	[Fact]
	public void RaceGameWonOrLostThenBackToMenu () {
		string prefs = NewPrefs();
		// RaceTotal reads 3 points; one is reached after 1.3 s of walking and all 3 after 2.5 s
		// more, with the race time read as 0059 in between.
		string o = Play(prefs, Level("Race"), "wait 6.5", "show Clock", "number RaceTotal", "hold Forward 1.3", "number RaceCurrent",
			"show RaceStart", "show RacePoint", "wait 2", "number RaceTime", "hold Forward 2.5", "number RaceCurrent",
			"show RaceWon", "number FruitNums", "wait 3", "tap MenuButton", "prefs", "wait 0.6", "number FoodNums");
		Assert.Contains("Clock inactive", o);
		Assert.Contains("RaceTotal 3", o);
		Assert.Contains("RaceCurrent 1", o);
		Assert.Contains("RaceStart inactive", o);
		Assert.Contains("RacePoint active", o);
		//under a minute, the minute digits show 00
		Assert.Contains("RaceTime 0059", o);
		Assert.Contains("RaceCurrent 3", o);
		Assert.Contains("RaceWon active", o);
		//16 food and 62 whole seconds left
		Assert.Contains("FruitNums 78", o);
		// MenuButton sets Level_To_Load to 0 and returns to MainMenu, where the counter shows the
		// 78 earned.
		Assert.Contains("Level_To_Load=0", o);
		Assert.Contains("scene MainMenu\nFoodNums 78", o);
		// Same prefs again: reaching one point and then waiting 62 s loses the race, and
		// Total_Food goes from 78 to 79.
		o = Play(prefs, "wait 7", "tap Play", "tap Level1", "tap Race1", "wait 3.1", "wait 6.5", "hold Forward 1.3",
			"wait 62", "show RaceWon", "show RaceLost", "wait 1", "prefs");
		Assert.Contains("RaceWon inactive", o);
		Assert.Contains("RaceLost active", o);
		Assert.Contains("Total_Food=79", o);
	}

	[Fact]
	public void PauseStopsPandaAndClock () {
		// Paused, the clock hand reads the same 1.59 degrees before and after a 1 s hold and the
		// panda stays at z 0; unpaused, the same hold walks it to z 4.
		string o = Play(NewPrefs(), Level("Collect"), "wait 7.5", "tap Pause", "wait 1", "show PauseScreen", "show ClockHand",
			"hold Forward 1", "show ClockHand", "show Panda_prefab", "tap Pause", "wait 1", "show PauseScreen", "hold Forward 1", "show Panda_prefab");
		Assert.Contains("PauseScreen active pos=(500.00, 0.00, 0.00)", o);
		// Splitting by the text gives one more piece than there are matches, so this asserts
		// exactly 2 matches.
		Assert.Equal(2, o.Split("ClockHand active pos=(504.00, 4.00, 0.00) rot=(0.00, 0.00, 1.59)").Length - 1);
		Assert.Contains("Panda_prefab active pos=(0.00, 0.00, 0.00)", o);
		Assert.Contains("PauseScreen active pos=(500.00, 20.00, 0.00)", o);
		Assert.Contains("Panda_prefab active pos=(0.00, 0.00, 4.00)", o);
	}

	[Fact]
	public void SticksTurnAndWalkThePanda () {
		// With DualStick the touch rig is gone; the stick held right turns the player to 180
		// degrees, and pulled back it moves it from z 4.24 to 8.24 while still facing that way.
		string o = Play(NewPrefs(), Level("Collect", "DualStick"), "show TouchControls", "stick MoveStick 0 1", "wait 6", "show Player",
			"wait 1.5", "stick MoveStick 1 0", "wait 2", "show Player", "stick MoveStick 0 -1", "wait 1", "show Player");
		//only the chosen rig stays
		Assert.Contains("no object TouchControls", o);
		Assert.Contains("Player active pos=(0.00, 0.00, 0.00)", o);
		//it turns on until the stick is let go, and backs up when pulled back
		Assert.Contains("Player active pos=(0.00, 0.00, 4.24) rot=(0.00, 180.00, 0.00)", o);
		Assert.Contains("Player active pos=(0.00, 0.00, 8.24) rot=(0.00, 180.00, 0.00)", o);
	}

	[Fact]
	public void ScenerySpinsAndFades () {
		// CarrotItem keeps its place but turns about y from 7.2 to 232.2 degrees over the 6.5 s,
		// and Dark's alpha drops from 1 to 0.75 after 4 s of walking forward.
		string o = Play(NewPrefs(), Level("Collect"), "show CarrotItem", "show Dark", "wait 6.5", "show CarrotItem", "hold Forward 4", "show Dark");
		Assert.Contains("CarrotItem active pos=(0.00, 0.20, 3.00) rot=(0.00, 7.20, 0.00)", o);
		Assert.Contains("CarrotItem active pos=(0.00, 0.20, 3.00) rot=(0.00, 232.20, 0.00)", o);
		Assert.Contains("Dark active pos=(0.00, 1.00, 18.00) rot=(0.00, 0.00, 0.00) tex=dark alpha=1.00", o);
		Assert.Contains("Dark active pos=(0.00, 1.00, 18.00) rot=(0.00, 0.00, 0.00) tex=dark alpha=0.75", o);
	}

	[Fact]
	public void TagGameCountsTimeFree () {
		// The saved 17 is 16 food plus 6 s / 5 = 1.2, of which only the whole 1 is added.
		string o = Play(NewPrefs(), Level("Tag"), "wait 6.5", "number TagTime", "wait 1", "show AIPanda1", "hold Forward 6", "number TagTime",
			"wait 5", "show AIPanda1", "number TagTime", "hold Forward 1", "wait 2", "number TagTime", "wait 2", "number TagTime",
			"tap Pause", "show AIPanda2", "wait 1", "show AIPanda2", "tap Pause", "wait 120", "prefs");
		//the clock starts at 0, and stays while the player is it
		Assert.Contains("TagTime 0000\nAIPanda1 active pos=(-7.47, 0.00, 22.53)", o);
		Assert.Contains("TagTime 0000\nAIPanda1 active pos=(0.00, 0.00, 24.00)", o);
		//tagged, the panda chases the player, who is free until caught
		Assert.Contains("TagTime 0004", o);
		//a pause stops the AI pandas too
		Assert.Contains("TagTime 0006\nTagTime 0006\nAIPanda2 active pos=(-8.00, 0.00, 25.60) rot=(0.00, 0.00, 0.00) tex=AIPanda alpha=1.00\n"
			+ "AIPanda2 active pos=(-8.00, 0.00, 25.60)", o);
		//16 food and 6 s / 5
		Assert.Contains("Total_Food=17", o);
	}

	//sticks: turn right and walk into the plane area
	const string ToPlane = "wait 6.5\nstick MoveStick 1 0\nwait 1\nstick MoveStick 0 1\nwait 1.6\nstick MoveStick 0 0\nwait 0.1";

	[Fact]
	public void PlaneFliesCrashesAndEnds () {
		// Player and Dummy go inactive for the ride, and the final Split count requires the parked
		// plane pose to appear exactly twice.
		string o = Play(NewPrefs(), Level("Collect", "DualStick"), ToPlane, "show Player", "show Dummy", "wait 2", "number FruitNums", "show PlaneCam",
			"stick PlaneStick 0 1", "wait 1", "stick PlaneStick 0 0", "wait 2", "show Plane", "stick PlaneStick 1 0", "wait 2",
			"stick PlaneStick 0 0", "wait 3", "show Plane", "show Player", "stick MoveStick 0 1", "wait 1", "stick MoveStick 0 0", "wait 0.5", "show Plane");
		Assert.Contains("Player inactive", o);
		Assert.Contains("Dummy inactive", o);
		//the carrot flown through counts, and the camera trails the plane
		Assert.Contains("FruitNums 1", o);
		Assert.Contains("PlaneCam active pos=(15.80, 8.00, 0.00) rot=(16.16, 90.00, 0.00)", o);
		//the dive hit the ground: back at the start, flying level
		Assert.Contains("Plane active pos=(14.30, 6.00, 0.00) rot=(0.00, 0.00, 0.00)", o);
		//turned and flown back into the area: the ride ends, and the area waits 5 s
		Assert.Contains("Player active pos=(4.00, 0.00, -3.00)", o);
		Assert.Equal(2, o.Split("Plane inactive pos=(10.00, 6.00, -6.37) rot=(0.00, 180.00, 0.00)").Length - 1);
		// PlaneBack ends the ride after 1 s, bringing back Player and Dummy; after 5.5 s a new
		// walk into the area starts the plane again, at x 14.20.
		o = Play(NewPrefs(), Level("Collect", "DualStick"), ToPlane, "wait 1", "tap PlaneBack", "show Player", "show Plane", "show Dummy",
			"wait 5.5", "stick MoveStick 0 1", "wait 1", "stick MoveStick 0 0", "show Plane");
		Assert.Contains("Player active pos=(4.00, 0.00, -3.00)", o);
		Assert.Contains("Plane inactive", o);
		Assert.Contains("Dummy active", o);
		//ended within its 3 s crash wait, the next ride still starts from the placed pose
		Assert.Contains("Plane active pos=(14.20, 6.00, 0.00) rot=(0.00, 0.00, 0.00)", o);
	}

	[Fact]
	public void SlideCarriesThePandaToTheExit () {
		// After 7.5 s forward the panda is at z 28.56; the slide then carries it to (2.06, 36.11)
		// and (2.00, 43.00), and walking on from there reaches z 47.
		string o = Play(NewPrefs(), Level("Collect"), "wait 6.5", "hold Forward 7.5", "show Panda_prefab", "wait 2.4", "show Panda_prefab",
			"wait 3", "show Panda_prefab", "show SlideCar", "hold Forward 1", "show Panda_prefab");
		Assert.Contains("Panda_prefab active pos=(0.00, 0.00, 28.56)", o);
		Assert.Contains("Panda_prefab active pos=(2.06, 0.00, 36.11)", o);
		Assert.Contains("Panda_prefab active pos=(2.00, 0.00, 43.00)", o);
		Assert.Contains("SlideCar active pos=(0.00, 0.00, 31.00)", o);
		Assert.Contains("Panda_prefab active pos=(1.91, 0.00, 47.00)", o);
	}
}
