/*
 * Character shop whose ownership lives in PlayerPrefs: Shop_Item_i is 1 once item i is bought, and
 * Current_Character holds the equipped index. SelectItem equips an owned item or opens the unlock
 * menu, which shows the price as digit sprites; UnlockItem spends MainMenu food, records the
 * purchase and refreshes the locks. Items are matched by array position, so shop_Items,
 * shop_Locks, shop_ItemTextures and shop_prices must share one order.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop : MonoBehaviour 
{
	public GameObject unlock_Menu;

	public GameObject[] shop_Items;
	public GameObject[] shop_Locks;
	public Texture[] shop_ItemTextures;
	public GameObject current_Item;

	public int[] shop_prices;

	public GameObject selectedItem;

	public List<GameObject> totalFoodNums = new List<GameObject>();
	public List<Texture> numsText = new List<Texture>();

	public MainMenu menu;

	[HideInInspector]
	public int selectedNum;

	public GameObject yesButton;

	private void Start () 
	{
		SetLocks();
		
		current_Item.renderer.material.mainTexture = shop_ItemTextures[PlayerPrefs.GetInt("Current_Character")];
	}

	private void Update () 
	{
	}

	private void SetLocks ()
	{
		for (int i = 0; i < shop_Items.Length; i++) 
		{
			if (PlayerPrefs.GetInt("Shop_Item_" + i) == 1)
			{
				// Locks are only ever hidden here; nothing in this class shows one again.
				shop_Locks[i].SetActive(false);
			}
		}
	}
	
	public void UnlockItem()
	{
		// selectedNum is set by ShowUnlockMenu, so this relies on the menu having been opened for
		// the current item.
		if (shop_prices[selectedNum] <= menu.totalFood)
		{
			menu.TakeFood(shop_prices[selectedNum]);
			
			for (int i = 0; i < shop_Items.Length; i++) 
			{
				if (selectedItem == shop_Items[i])
				{
					PlayerPrefs.SetInt("Shop_Item_" + i, 1);
				}
			}

			HideUnlockMenu();
			SetLocks();
		}
	}

	public void SelectItem (GameObject item)
	{
		selectedItem = item;

		for (int i = 0; i < shop_Items.Length; i++) 
		{
			if (selectedItem == shop_Items[i])
			{
				if (PlayerPrefs.GetInt("Shop_Item_" + i) == 1)
				{
					PlayerPrefs.SetInt("Current_Character", i);
					current_Item.renderer.material.mainTexture = shop_ItemTextures[i];
				}
				else
				{
					ShowUnlockMenu();
				}
			}
		}
	}

	private void ShowUnlockMenu()
	{
		int num = 0;
		for (int i = 0; i < shop_Items.Length; i++) 
		{
			if (selectedItem == shop_Items[i])
			{
				selectedNum = i;
				num = shop_prices[i];
				break;
			}
		}

		if (shop_prices[selectedNum] > menu.totalFood)
		{
			yesButton.SetActive(false);
		}
		else
		{
			yesButton.SetActive(true);
		}

		ChangeNumbers(totalFoodNums, num, false);

		unlock_Menu.GetComponent<SmoothMove>().MoveToo();
	}

	public void HideUnlockMenu()
	{
		unlock_Menu.GetComponent<SmoothMove>().MoveBack();
	}

	private void ChangeNumbers(List<GameObject> n, int num, bool fillZero)
	{
		string s = num.ToString();

		for (int i = 0; i < n.Count; i++) 
		{
			n[i].SetActive(false);
		}

		// Without fillZero only the first s.Length objects show, one digit each: 250 lights three,
		// with textures 2, 5 and 0; with fillZero every object shows and slots past the last digit
		// use texture 0.
		if (!fillZero)
		{
			for (int i = 0; i < s.Length; i++) 
			{
				n[i].SetActive(true);

				string c = s[i].ToString();

				n[i].renderer.material.mainTexture = numsText[int.Parse(c)];
			}
		}
		else
		{
			for (int i = 0; i < n.Count; i++) 
			{
				n[i].SetActive(true);

				if (s.Length > i)
				{
					string c = s[i].ToString();

					n[i].renderer.material.mainTexture = numsText[int.Parse(c)];
				}
				else
				{
					n[i].renderer.material.mainTexture = numsText[0];
				}
			}
		}
	}
}
