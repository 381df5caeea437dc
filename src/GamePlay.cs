using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Central controller for one level: reads the mode and control scheme from PlayerPrefs, runs the
/// start sequence, timers, pause and the end-of-game tally.
/// </summary>
public class GamePlay : MonoBehaviour {
	public List<Texture> numsText = new List<Texture>();
	public enum GameType {collection, race, tag};
	public GameType gameType;

	public enum LevelType {dirt, snow};
	public LevelType levelType;

	public GameObject collectionHUD;
	public GameObject raceHUD;
	public GameObject tagHUD;

	public List<GameObject> melonNums = new List<GameObject>();
	public List<GameObject> carrotNums = new List<GameObject>();
	public List<GameObject> pumpkinNums = new List<GameObject>();
	public GameObject lSide;

	public List<AIPanda> ai_bears = new List<AIPanda>();
	public int melonGot;
	public int carrotGot;
	public int pumpkinGot;
	public int totalFruit;

	public List<GameObject> totals = new List<GameObject>();
	public List<GameObject> pandaFood = new List<GameObject>();
	public int playersTotal;

	public bool gameStarted;
	public bool paused;
	public bool gameOver;

	public float alphaFadeValueScreen = 1;
	public GameObject pauseScreen;
	public GameObject pauseWords;
	public GameObject endGameWords;
	public CharaterController bear;
	public GameObject endGameTotals;
	public bool updateTot;
	public int totNeeded;
	public int tot;

	//fade the screen in and out for levels
	bool fadeIn;
	bool fadeOut;
	public Texture fText;

	//Particles
	public ParticleSystem part_Start;
	public ParticleSystem part_carrots;
	public AudioClip sound_carrots;

	//if game type is race
	public List<RacePoints> racePoints = new List<RacePoints>();
	public bool raceStarted;
	public float raceTimer;
	public int curRacePoint;
	public List<GameObject> racePointsTotatls = new List<GameObject>();
	public List<GameObject> racePointsCurrents = new List<GameObject>();
	public GameObject raceTimesMinOne;
	public GameObject raceTimesMinTen;
	public GameObject raceTimesSecOne;
	public GameObject raceTimesSecTen;

	//race words
	public GameObject endRaceWordsWon;
	public GameObject endRaceWordsLost;

	//if game type is tag
	public GameObject it;
	public float tagTimer;
	public GameObject tagTimesMinOne;
	public GameObject tagTimesMinTen;
	public GameObject tagTimesSecOne;
	public GameObject tagTimesSecTen;


	//control buttons
	public GameObject touchPanda;
	public GameObject stickPanda;
	public GameObject blockers;

	//clock
	public GameObject clock;

	//Black out 
	public Renderer blackSquare;
	float blackFadeAmt;

	void Awake() {
		audio.volume = 0.4f;
	 	// Only the chosen control rig survives; the other is destroyed, so later code must not
	 	// reach for the destroyed one.
	 	if (PlayerPrefs.GetString("Control_Mode") == "touch") {
			touchPanda.SetActive(true);
			Destroy(stickPanda);
			Destroy(blockers);
		}
		else {
			stickPanda.SetActive(true);
			Destroy(touchPanda);
		}
		// Saved food total is read here so the end tally can spin up from it and write the new sum
		// back.
		playersTotal = PlayerPrefs.GetInt("Total_Food");
	}
	
	void Start () {

		//Set what game type this is
		string s = PlayerPrefs.GetString("Game_Mode");
		// An unknown or empty mode string leaves gameType at its serialized value.
		switch (s) {
		case "Collect":
			gameType = GameType.collection;
			break;
		case "Race":
			gameType = GameType.race;
			break;
		case "Tag":
			gameType = GameType.tag;
			break;
		}
		//Set HUD for type ply.
		SetGUI();
		//Set melon total to 0
		ChangeNumbers(melonNums, totalFruit, false);
		//turn off the end game screen display
		endGameTotals.SetActive(false);
		endGameWords.SetActive(false);
		//Start the game
		StartCoroutine(StartGame());
		//set time display
		UpdateTimer();
	}

	/// <summary>
	/// Staged intro: set up the mode, wait, fade the black square out, play the reveal particles,
	/// then allow play. Total delay before gameStarted is 6.5 seconds.
	/// </summary>
	IEnumerator StartGame() {
		//wait a sec
		yield return new WaitForSeconds(1.0f);
		//set things to gameType
		SetForGameType();
		//wait 3 sec
		yield return new WaitForSeconds(3.0f);
		//fade the screen in and out
		StartCoroutine(FadeBlackOut());
		yield return new WaitForSeconds(0.5f);
		//play the particles to reveal the new level
		part_Start.Play();
		yield return new WaitForSeconds(2.0f);
		gameStarted = true;
		//if game type is tag
		bear.StartMove();
		if (gameType == GameType.tag) {
			it = bear.gameObject;
			bear.it = true;
			for (int i = 0; i < ai_bears.Count; i++) {
				ai_bears[i].StartTag();
			}
		}
	
		
	}
	

	void FixedUpdate () {
		// Drives the FixedUpdate counting-up display; runs even after game over.
		if (updateTot)
			AddTot();
		//if the game is not over yet
		if (!gameOver){
			//if game type is race
			if (gameType == GameType.race) {
				if (raceStarted && !paused) {
					// Race time counts down; passing a checkpoint adds time back in PassedPoint.
					raceTimer -= Time.deltaTime;
					UpdateTimer();
					//check ifout of time
					if (raceTimer <= 0) {
						raceStarted = false;
						RaceOver(false);
					}
				}
			//else if game type is tag
			}else if (gameType == GameType.tag) {
				// The tag clock only runs in play while the player is not "it", so it measures
				// time spent free.
				if (gameStarted && !bear.it && !paused) {
					tagTimer += Time.deltaTime;
					UpdateTagTimer();
				}
			}
		}
	}
	
	//Race type check points (the start end and all in between
	public void PassedPoint(RacePoints.PointType pt, int t) {
		if (pt == RacePoints.PointType.start) {
			raceStarted = true;
			curRacePoint++;
			CyclePoints();
			ChangeNumbers(racePointsCurrents, curRacePoint, false);
		}else if (pt == RacePoints.PointType.end) {
			curRacePoint++;
			ChangeNumbers(racePointsCurrents, curRacePoint, false);
			raceStarted = false;
			RaceOver(true);
			
		}else if (pt == RacePoints.PointType.point){
			raceTimer += t;
			curRacePoint++;
			CyclePoints();
			ChangeNumbers(racePointsCurrents, curRacePoint, false);
		}
	}

	/// <summary>
	/// Shows only the next checkpoint and hides the one just passed. curRacePoint must be a valid
	/// index into racePoints.
	/// </summary>
	void CyclePoints() {
		if (curRacePoint != 0) {
			racePoints[curRacePoint - 1].gameObject.SetActive(false);
		}
		racePoints[curRacePoint].gameObject.SetActive(true);
	}

	public void Pause() {
		//check if the game is not over
		if (!gameOver){
			//if  allready pased
			if (paused) {
				//set paused to faalse
				paused = false;
				//bring the sign in and out
				pauseScreen.GetComponent<SmoothMove>().MoveBack();
				//tell the player you are not paused
				bear.UnPaused();
				//for each bear
				for (int i = 0; i < ai_bears.Count; i++) {
					//tell unity not paused
					ai_bears[i].UnPauseBear();
				}
			}
			//else if not paused
			else {
				//set up the menu
				paused = true;
				pauseScreen.GetComponent<SmoothMove>().MoveToo();
				bear.Paused();
				for (int i = 0; i < ai_bears.Count; i++) {
					ai_bears[i].PauseBear();
				}
			}
		}
	}

	//call the game over
	public void GameOver() {
		gameOver = true;
		//turn off the top screen
		pauseWords.SetActive(false);
		endRaceWordsWon.SetActive(false);
		endRaceWordsLost.SetActive(false);
		endGameWords.SetActive(true);
		//set to pause
		paused = true;
		pauseScreen.GetComponent<SmoothMove>().MoveToo();
		bear.GameEnded();
		//tell the bear he is paused
		bear.Paused();
		//put the screen down
		endGameTotals.SetActive(true);
		//for every bear
		for (int i = 0; i < ai_bears.Count; i++) {
			//tell them you are paused
			ai_bears[i].PauseBear();
		}
		//start the coroutine to add up score
		StartCoroutine(UpdateTots());	
	}

	/// <summary>
	/// Ends a race. A win adds the whole seconds left as food, e.g. 37.8 seconds left gives 37.
	/// </summary>
	public void RaceOver(bool won) {
		gameOver = true;
		pauseWords.SetActive(false);
		endRaceWordsWon.SetActive(false);
		endRaceWordsLost.SetActive(false);
		endGameWords.SetActive(false);
		
		if (won) {
			endRaceWordsWon.SetActive(true);
			totalFruit += (int)raceTimer;
			ChangeNumbers(melonNums, totalFruit, false);
		}else {
			endRaceWordsLost.SetActive(true);
			
		}
		
		paused = true;
		pauseScreen.GetComponent<SmoothMove>().MoveToo();
		bear.Paused();
		bear.GameEnded();
		endGameTotals.SetActive(true);
		for (int i = 0; i < ai_bears.Count; i++) {
			ai_bears[i].PauseBear();
		}
		StartCoroutine(UpdateTots());	
	}

	/// <summary>
	/// End tally: moves the level's food into the saved total one unit per 0.05 seconds while both
	/// counters update.
	/// </summary>
	IEnumerator UpdateTots() {
        audio.Stop();
		//wait a sec
		yield return new WaitForSeconds(0.5f);
		//put both totals on screen
		if (gameType == GameType.tag) {
			// Tag rewards one food per five seconds spent not "it", e.g. 83 seconds gives 16.
			totalFruit += (int)(tagTimer * 0.2f);
		}
		ChangeNumbers(pandaFood, totalFruit, false);
		ChangeNumbers(totals, playersTotal, false);
		//spin total numbers up to add on amount
		int spinTot = playersTotal;
		//add on melons from game
		playersTotal += totalFruit;
		//set the total in PlayerPrefs
		PlayerPrefs.SetInt("Total_Food", playersTotal);
		//turn on the pargticles to make it pretty
		part_carrots.enableEmission = true;
		//for each spin
		while(spinTot < playersTotal) {
			spinTot ++;
			// PlaySound skips while a clip is playing, so the rapid ticks do not stack.
			PlaySound(sound_carrots);
			ChangeNumbers(totals, spinTot, false);
			totalFruit--;
			ChangeNumbers(pandaFood, totalFruit, false);
			yield return new WaitForSeconds(0.05f);
		}
		part_carrots.enableEmission = false;			
	}

	//Changes time to the current totalFruit through pickups
	void ChangeTime(List<GameObject> n, int num) {
		string s = num.ToString();
		for (int i = 0; i < n.Count; i++) {
			n[i].SetActive(false);
		}
		for (int i = 0; i < s.Length; i++) {
			n[i].SetActive(true);
			string sp = s[i].ToString();
			n[i].renderer.material.mainTexture = numsText[int.Parse(sp)];
		}
	}

	public void UpdateTimer() {

		string tmp;
		string digits;
		// Splits the seconds left into min and sec, e.g. 125.4 gives 2 and 5.
		float min = Mathf.Floor(raceTimer / 60.0f);
		float sec = Mathf.Floor(raceTimer % 60.0f);
		if (min > 9) {		
			digits = min.ToString();
			tmp = digits[0].ToString();
			raceTimesMinTen.renderer.material.mainTexture = numsText[int.Parse(tmp)];
			tmp = digits[1].ToString();
			raceTimesMinOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];
		}else if (min > 0) {
			tmp = min.ToString();
			tmp = tmp[0].ToString();
			raceTimesMinTen.renderer.material.mainTexture = numsText[0];
			raceTimesMinOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];		
		}else{
			raceTimesMinTen.renderer.material.mainTexture = numsText[0];
			raceTimesMinOne.renderer.material.mainTexture = numsText[0];
		}

		if (sec > 9) {		
			digits = sec.ToString();
			tmp = digits[0].ToString();
			raceTimesSecTen.renderer.material.mainTexture = numsText[int.Parse(tmp)];
			tmp = digits[1].ToString();
			raceTimesSecOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];
		}else if (sec > 0) {
			tmp = sec.ToString();
			tmp = tmp[0].ToString();
			raceTimesSecTen.renderer.material.mainTexture = numsText[0];
			raceTimesSecOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];		
		}else{
			raceTimesSecTen.renderer.material.mainTexture = numsText[0];
			raceTimesSecOne.renderer.material.mainTexture = numsText[0];	
		}
	}

	public void UpdateTagTimer() {
		string tmp;
		string digits;
		// Same digit split as UpdateTimer but for the counting-up tag clock.
		float min = Mathf.Floor(tagTimer / 60.0f);
		float sec = Mathf.Floor(tagTimer % 60.0f);
		if (min > 9) {		
			digits = min.ToString();
			tmp = digits[0].ToString();
			tagTimesMinTen.renderer.material.mainTexture = numsText[int.Parse(tmp)];
			tmp = digits[1].ToString();
			tagTimesMinOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];
		}else if (min > 0) {
			tmp = min.ToString();
			tmp = tmp[0].ToString();
			tagTimesMinTen.renderer.material.mainTexture = numsText[0];
			tagTimesMinOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];		
		}

		if (sec > 9) {		
			digits = sec.ToString();
			tmp = digits[0].ToString();
			tagTimesSecTen.renderer.material.mainTexture = numsText[int.Parse(tmp)];
			tmp = digits[1].ToString();
			tagTimesSecOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];
		}else if (sec > 0) {
			tmp = sec.ToString();
			tmp = tmp[0].ToString();
			tagTimesSecTen.renderer.material.mainTexture = numsText[0];
			tagTimesSecOne.renderer.material.mainTexture = numsText[int.Parse(tmp)];		
		}else{
			tagTimesSecTen.renderer.material.mainTexture = numsText[0];
			tagTimesSecOne.renderer.material.mainTexture = numsText[0];	
		}
	}
	
	//Updaet total Food count
	public void AddTot() {
		// Steps the displayed total toward totNeeded in chunks of 101, 11 or 1, so large gaps
		// close in few frames.
		if (totNeeded > tot) {
			if (totNeeded > tot + 1001) {
				tot += 101;
			}else if (totNeeded > tot+ 101) {
				tot += 101;
			}else if (totNeeded > tot + 11) {
				tot += 11;
			}else if (totNeeded >= tot + 1) {
				tot ++;
			}
			ChangeNumbers(totals, tot, false);
		}
	}

	//picks up picks up
	public void PickedUp(PickUp.type t) {
		// Point values: carrot 1, pumpkin 5, melon 10, all added to one shared totalFruit.
		switch (t) {
		case PickUp.type.carrot:
			totalFruit++;
			ChangeNumbers(melonNums, totalFruit, false);
			break;
		case PickUp.type.melon:
			totalFruit += 10;
			ChangeNumbers(melonNums, totalFruit, false);
			break;
		case PickUp.type.pumpkin:
			totalFruit += 5;
			ChangeNumbers(melonNums, totalFruit, false);
			break;
		}
	}

	//ChangeNumbers for display
	void ChangeNumbers(List<GameObject> n, int num, bool fillZero) {
		string s = num.ToString();
		for (int i = 0; i < n.Count; i++) {
			n[i].SetActive(false);
		}
		if (!fillZero) {
			for (int i = 0; i < s.Length; i++) {
				n[i].SetActive(true);
				string sp = s[i].ToString();
				n[i].renderer.material.mainTexture = numsText[int.Parse(sp)];
			}
		}else {
			//show every slot, the ones past the digits show zero
			for (int i = 0; i < n.Count; i++) {
				n[i].SetActive(true);
				if (s.Length > i) {
					string sp = s[i].ToString();
					n[i].renderer.material.mainTexture = numsText[int.Parse(sp)];
				}else {
					n[i].renderer.material.mainTexture = numsText[0];
				}
			}
		}
	}
	
	//the transitions between and out the level
	public IEnumerator FadeInAndOut() {
		StartCoroutine(FadeBlackIn());	
		yield return new WaitForSeconds(1.5f);
		StartCoroutine(FadeBlackOut());
	}

	//for shading out
	public IEnumerator FadeBlackOut() {
		// Fades alpha by about one per second, so a full fade takes roughly one second.
		while (blackSquare.material.color.a > 0){
			Color c = blackSquare.material.color;
			c.a -= Time.deltaTime;
			blackSquare.material.color = c;
			yield return new WaitForEndOfFrame();
		}
	}

	//for shading in
	public IEnumerator FadeBlackIn() {
		while (blackSquare.material.color.a < 1){
			Color c = blackSquare.material.color;
			c.a += Time.deltaTime;
			blackSquare.material.color = c;
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Removes what the chosen mode does not use: checkpoints outside race, AI pandas outside tag,
	/// and the day clock in race.
	/// </summary>
	void SetForGameType() {
		switch (gameType) {
		//if game type is collection
		case GameType.collection:
			raceHUD.SetActive(false);
			tagHUD.SetActive(false);
			//Destroy the racepoints and clear the list
			if (racePoints.Count > 0){
				for (int i = 0; i < racePoints.Count; i++) {
					Destroy(racePoints[i].gameObject);
				}
			}
			racePoints.Clear();
			//destroy the AI_bears
			if (ai_bears.Count > 0) {
				for (int i = 0; i < ai_bears.Count; i++) {
					Destroy(ai_bears[i].gameObject);
				}
			}
			break;
		case GameType.race:
			gameObject.GetComponent<LevelTimer>().enabled = false;
			clock.SetActive(false);
			//Set the gui for racetype
			collectionHUD.SetActive(false);
			tagHUD.SetActive(false);
			ChangeNumbers(racePointsCurrents, curRacePoint, false);
			ChangeNumbers(racePointsTotatls, racePoints.Count, false);
			// At the first checkpoint every point is hidden, then CyclePoints shows only the
			// start.
			if (curRacePoint == 0) {
				for (int i =0; i < racePoints.Count; i++) {
					racePoints[i].gameObject.SetActive(false);
				}
			}
			CyclePoints();
			//Destroy bears
			for (int i = 0; i < ai_bears.Count; i++) {
				Destroy(ai_bears[i].gameObject);
			}
			break;
		case GameType.tag:
			raceHUD.SetActive(false);
			//destroy racepoints
			for (int i = 0; i < racePoints.Count; i++) {
				if (racePoints[i] != null) {
					Destroy(racePoints[i].gameObject);
				}
			}
			racePoints.Clear();
			break;
		}
	}	

	void SetGUI() {
	}

	//Play a sound if nothing is playing yet
	void PlaySound(AudioClip a) {
		if (!audio.isPlaying)
			audio.PlayOneShot(a);
	}
}
