using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {

	public int curLevelSelected;

	//gui stuff
	public enum Screen {main, levelSelect, shop, controls};
	public Screen curScreen;
	public GameObject levelSelect;
	public GameObject control;
	public GameObject shop;
	public GameObject blocker;
	public Transform hud;
	public Transform ip4;
	public Transform ip5;
	public Transform ipad;

	//Buttons
	public List<Buttons> levelButtons = new List<Buttons>();
	public List<Buttons> collectButtons = new List<Buttons>();
	public List<Buttons> raceButtons = new List<Buttons>();
	public List<Buttons> tagButtons = new List<Buttons>();
	public List<GameObject> totalFoodNums = new List<GameObject>();
	public List<Texture> numsText = new List<Texture>();
	public int totalFood;

	public Buttons controlToggle;


	public void Awake() {
		// The marker 4 means defaults were written; any other value resets progress and opens the
		// controls screen first.
		if (PlayerPrefs.GetInt("Played_Once") != 4) {
			LoadDefaults();
			ScreenTransition(Screen.controls);
		}
	}

	public void Start () {
		SetGUI();
		totalFood = PlayerPrefs.GetInt("Total_Food");
		ChangeNumbers(totalFoodNums, totalFood, false);
	}

	//BackPressed hides control screen, shop screen, and leve select screen
	public void BackPressed() {
		ScreenTransition(Screen.main);
	}

	//TouchPressed sets controls to touch
	public void TouchPressed() {
		ScreenTransition(Screen.main);
		controlToggle.touchOn = true;
		controlToggle.SetControll();
	}

	public void DualStickPressed() {
		ScreenTransition(Screen.main);
		controlToggle.touchOn = false;
		controlToggle.SetControll();
	}

	//ShopPressed shows shop screen
	public void ShopPressed() {
		ScreenTransition(Screen.shop);
	}

	//LevelSelectPressed shows level select screen
	public void LevelSelectPressed() {
		ScreenTransition(Screen.levelSelect);
	}

	//CollectPressed tells the levelLoader to load level in collect mode
	public void CollectPressed() {
		PlayerPrefs.SetString("Game_Mode", "Collect");
		PlayerPrefs.SetInt("Level_To_Load", curLevelSelected);
		Application.LoadLevel("LoadingScreen");
	}

	//RacePressed tells the levelLoader to load level in race mode
	public void RacePressed() {
		PlayerPrefs.SetString("Game_Mode", "Race");
		PlayerPrefs.SetInt("Level_To_Load", curLevelSelected);
		Application.LoadLevel("LoadingScreen");
	}

	public void TagPressed() {
		PlayerPrefs.SetString("Game_Mode", "Tag");
		PlayerPrefs.SetInt("Level_To_Load", curLevelSelected);
		Application.LoadLevel("LoadingScreen");
	}

	//Used to unlock the level with the amount of food
	public void UnlockLevel(int level, int price, GameObject lockBut) {
		// Too little food leaves the level locked silently. On success the food is taken and saved
		// before the button is enabled.
		if (totalFood >= price) {
			TakeFood(price);
			PlayerPrefs.SetInt("Level_" + level.ToString() + "_Unlocked", 1);
			// Levels are numbered from 1, and levelButtons is indexed from 0.
			levelButtons[level - 1].gameObject.collider.enabled = true;
			lockBut.SetActive(false);
		}
	}

	//Set the selected level of the levelSections
	public void LevelSelected(int lNum) {
		// Selecting the same level twice clears the selection and leaves every mode button hidden.
		DisableButtons(collectButtons);
		DisableButtons(raceButtons);
		DisableButtons(tagButtons);
		if (curLevelSelected != lNum) {
			collectButtons[lNum-1].gameObject.SetActive(true);
			raceButtons[lNum-1].gameObject.SetActive(true);
			tagButtons[lNum-1].gameObject.SetActive(true);
			curLevelSelected = lNum;
		}else {
			curLevelSelected = 0;
		}
	}

	//Used to turn off and on buttons in a list
	//Used for treat collec race type buttons
	void DisableButtons(List<Buttons> b) {
		for (int i = 0; i < b.Count;i++) {
			b[i].gameObject.SetActive(false);
		}
	}

	//Used to switch between the different sections of the main menu
	void ScreenTransition(Screen tarScreen) {
		switch (tarScreen) {
		case Screen.main:
			blocker.SetActive(false);
			//turn off what screen you are on
			if (curScreen == Screen.controls) {
				control.GetComponent<SmoothMove>().MoveBack();
			}
			if (curScreen == Screen.shop) {
				shop.GetComponent<SmoothMove>().MoveBack();
			}else if (curScreen == Screen.levelSelect) {
				levelSelect.GetComponent<SmoothMove>().MoveBack();
			}
			break;
		//turn shop on and others off
		case Screen.shop:
			blocker.SetActive(true);
			shop.GetComponent<SmoothMove>().MoveToo();
			break;
		//turn levelSelect on and others off
		case Screen.levelSelect:
			blocker.SetActive(true);
			levelSelect.GetComponent<SmoothMove>().MoveToo();
			break;
		//turn control on and others off
		case Screen.controls:
			blocker.SetActive(true);
			control.GetComponent<SmoothMove>().MoveToo();
			break;
		}
		curScreen = tarScreen;
	}

	//Used to display the totalFood count to the player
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

	public void AddFood(int amount) {
		int start = totalFood;
		totalFood += amount;
		PlayerPrefs.SetInt("Total_Food", totalFood);
		StopAllCoroutines();
		StartCoroutine(SpinNumsUp(amount, start));
	}

	public void TakeFood(int amount) {
		int start = totalFood;
		totalFood -= amount;
		PlayerPrefs.SetInt("Total_Food", totalFood);
		StopAllCoroutines();
		StartCoroutine(SpinNumsDown(amount, start));
	}

	//Used to change the totalFood count in the shop below
	IEnumerator SpinNumsUp(int addAmt, int startAmt) {
		// Spins the counter in steps of up to 114 per frame until the amount is used up, e.g. 250
		// takes 3 frames to display.
		while (addAmt > 0) {
			if (addAmt > 100) {
				addAmt -= 100;
				startAmt += 100;
			}
			if (addAmt > 10) {
				addAmt -= 10;
				startAmt += 10;
			}
			if (addAmt > 3) {
				addAmt -= 3;
				startAmt += 3;
			}
			if (addAmt > 0) {
				addAmt -= 1;
				startAmt += 1;
			}
			ChangeNumbers(totalFoodNums, startAmt, false);
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Mirror of SpinNumsUp, counting down from the old total.
	/// </summary>
	IEnumerator SpinNumsDown(int addAmt, int startAmt) {
		while (addAmt > 0) {
			if (addAmt > 100) {
				addAmt -= 100;
				startAmt -= 100;
			}
			if (addAmt > 10) {
				addAmt -= 10;
				startAmt -= 10;
			}
			if (addAmt > 3) {
				addAmt -= 3;
				startAmt -= 3;
			}
			if (addAmt > 0) {
				addAmt -= 1;
				startAmt -= 1;
			}
			ChangeNumbers(totalFoodNums, startAmt, false);
			yield return new WaitForEndOfFrame();
		}
	}

	void SetGUI() {
	}

	void LoadDefaults() {
		// Resets progress, saved food and unlocks, leaving only level 1 open.
		PlayerPrefs.SetInt("Current_Character", 0);
		PlayerPrefs.SetInt("Shop_Item_0", 1);
		PlayerPrefs.SetInt("Played_Once", 4);
		PlayerPrefs.SetInt("Total_Food", 0);
		PlayerPrefs.SetInt("Level_1_Unlocked", 1);
		PlayerPrefs.SetInt("Level_2_Unlocked", 0);
		PlayerPrefs.SetInt("Level_3_Unlocked", 0);
		PlayerPrefs.SetInt("Level_4_Unlocked", 0);
		PlayerPrefs.SetInt("Level_5_Unlocked", 0);
		PlayerPrefs.SetInt("Level_6_Unlocked", 0);
		PlayerPrefs.SetInt("Level_7_Unlocked", 0);
	}
}
