using UnityEngine;
using System.Collections;

/// <summary>
/// The player's panda: walks under the touch controls' forward button or the stick's
/// BearController on playerObj, eats pick-ups, and rides the plane and the slide.
/// </summary>
public class CharaterController : MonoBehaviour {
	public GamePlay gp;
	public bool touchMove;
	public GameObject playerObj;
	public bool it;
	public float speed = 4f;

	//the shop's characters, by Current_Character
	public Texture[] characters;
	public AudioClip sound_eat;

	bool canMove;
	bool paused;
	bool gameEnded;
	bool riding;

	void Awake () {
		touchMove = PlayerPrefs.GetString("Control_Mode") == "touch";
		renderer.material.mainTexture = characters[PlayerPrefs.GetInt("Current_Character")];
		SetStick();
	}

	//the intro is over
	public void StartMove () {
		canMove = true;
		SetStick();
	}

	public void Paused () {
		paused = true;
		SetStick();
	}

	public void UnPaused () {
		paused = false;
		SetStick();
	}

	public void GameEnded () {
		gameEnded = true;
		SetStick();
	}

	bool Free () {
		return canMove && !paused && !gameEnded && !riding;
	}

	//the stick only walks the panda while it is free
	void SetStick () {
		playerObj.GetComponent<BearController>().enabled = !touchMove && Free();
	}

	//held forward button
	public void Forward () {
		if (Free()) {
			transform.Translate(Vector3.forward * speed * Time.deltaTime);
		}
	}

	void OnTriggerEnter (Collider c) {
		if (c.tag == "PickUp") {
			PickUp p = c.GetComponent<PickUp>();
			p.PickedUp();
			PickedUp(p.pickUpType);
		}
	}

	//the panda eats: a sound, the food is counted by the pick-up
	public void PickedUp (PickUp.type t) {
		audio.PlayOneShot(sound_eat);
	}

	//the panda is hidden while it flies
	public IEnumerator EnterPlane (PlaneArea a) {
		riding = true;
		SetStick();
		yield return null;
		a.bear.SetActive(false);
		a.StartPlane();
	}

	public IEnumerator ExitPlane (PlaneArea a) {
		a.EndPlane();
		a.bear.transform.position = a.returnPoint.transform.position;
		a.bear.SetActive(true);
		riding = false;
		SetStick();
		yield break;
	}

	public IEnumerator EnterSlide () {
		riding = true;
		SetStick();
		yield break;
	}

	//let off at the exit after a second on the seat
	public IEnumerator ExitSlide (Vector3 exit, Slide s) {
		yield return new WaitForSeconds(1f);
		s.StopHold();
		s.bear.transform.position = exit;
		riding = false;
		SetStick();
	}
}
