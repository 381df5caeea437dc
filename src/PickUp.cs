/*
 * A collectable that, on its first PickedUp call only, reports its type to GamePlay (melon 10,
 * carrot 1, pumpkin 5 points), shrinks its item and shadow, plays particles, then destroys itself
 * after destroyTimer seconds.
 */
using UnityEngine;
using System.Collections;

public class PickUp : MonoBehaviour {

	public enum type {melon, carrot, pumpkin}
	public type pickUpType;
	public GameObject item;
	public GameObject shadow;
	public ParticleSystem part;
	public GamePlay gp;
	public bool pickedUp;
	public float destroyTimer = 0.2f;

	public int soundOn = 1;
	void Start () {
		soundOn = PlayerPrefs.GetInt("Sound");
		gp = GameObject.Find("GUI_Camera").GetComponent<GamePlay>();
	}
	
	public void PickedUp() {
		if (!pickedUp) {
			pickedUp = true;
			gp.PickedUp(pickUpType);
			item.GetComponent<ShrinkDestroy>().Srink();
			shadow.GetComponent<ShrinkDestroy>().Srink();
			StartCoroutine(DestroyPickUp());
			part.Play();
		}
	}

	IEnumerator DestroyPickUp() {
		yield return new WaitForSeconds(destroyTimer);
		Destroy(this.gameObject);
	}
}
