using UnityEngine;

/// <summary>
/// A button of the menu or a level: a tap does what its type names.
/// </summary>
public class Buttons : MonoBehaviour {
	public enum ButtonType {back, touch, dualStick, shop, levelSelect, level, levelLock, collect, race, tag, controlToggle, shopItem, unlockYes, unlockNo, pause, menu, planeBack};
	public ButtonType buttonType;

	public MainMenu menu;
	public Shop shop;
	public GamePlay gp;
	public PlaneArea planeArea;

	//level buttons and their locks
	public int level;
	public int price;

	//control toggle
	public bool touchOn;
	public Texture touchText;
	public Texture stickText;

	void Start () {
		//show the saved controls
		if (buttonType == ButtonType.controlToggle) {
			touchOn = PlayerPrefs.GetString("Control_Mode") == "touch";
			ShowControll();
		}
		//only an unlocked level can be tapped, and it has no lock
		if (buttonType == ButtonType.level) {
			collider.enabled = Unlocked();
		}
		if (buttonType == ButtonType.levelLock && Unlocked()) {
			gameObject.SetActive(false);
		}
	}

	bool Unlocked () {
		return PlayerPrefs.GetInt("Level_" + level + "_Unlocked") == 1;
	}

	void OnMouseUpAsButton () {
		switch (buttonType) {
		case ButtonType.back:
			menu.BackPressed();
			break;
		case ButtonType.touch:
			menu.TouchPressed();
			break;
		case ButtonType.dualStick:
			menu.DualStickPressed();
			break;
		case ButtonType.shop:
			menu.ShopPressed();
			break;
		case ButtonType.levelSelect:
			menu.LevelSelectPressed();
			break;
		case ButtonType.level:
			menu.LevelSelected(level);
			break;
		case ButtonType.levelLock:
			menu.UnlockLevel(level, price, gameObject);
			break;
		case ButtonType.collect:
			menu.CollectPressed();
			break;
		case ButtonType.race:
			menu.RacePressed();
			break;
		case ButtonType.tag:
			menu.TagPressed();
			break;
		case ButtonType.controlToggle:
			touchOn = !touchOn;
			SetControll();
			break;
		case ButtonType.shopItem:
			shop.SelectItem(gameObject);
			break;
		case ButtonType.unlockYes:
			shop.UnlockItem();
			break;
		case ButtonType.unlockNo:
			shop.HideUnlockMenu();
			break;
		case ButtonType.pause:
			gp.Pause();
			break;
		case ButtonType.menu:
			//back to the main menu through the loading screen
			PlayerPrefs.SetInt("Level_To_Load", 0);
			Application.LoadLevel("LoadingScreen");
			break;
		case ButtonType.planeBack:
			planeArea.EndButton();
			break;
		}
	}

	//save the controls and show them
	public void SetControll () {
		PlayerPrefs.SetString("Control_Mode", touchOn ? "touch" : "stick");
		ShowControll();
	}

	void ShowControll () {
		renderer.material.mainTexture = touchOn ? touchText : stickText;
	}
}
