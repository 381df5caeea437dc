using UnityEngine;
using System.Collections;

/// <summary>
/// The player's panda.
/// </summary>
public class CharaterController : MonoBehaviour {
	public GamePlay gp;
	public bool touchMove;
	public GameObject playerObj;
	public bool it;

	public void StartMove () {
	}

	public void Paused () {
	}

	public void UnPaused () {
	}

	public void GameEnded () {
	}

	public void Forward () {
	}

	public void PickedUp (PickUp.type t) {
	}

	public IEnumerator EnterPlane (PlaneArea a) {
		yield break;
	}

	public IEnumerator ExitPlane (PlaneArea a) {
		yield break;
	}

	public IEnumerator EnterSlide () {
		yield break;
	}

	public IEnumerator ExitSlide (Vector3 exit, Slide s) {
		yield break;
	}
}
