using UnityEngine;

/// <summary>
/// An AI panda of the tag game.
/// </summary>
public class AIPanda : MonoBehaviour {
	public GameObject nextPoint;
	public bool wayPointMove;

	public void StartTag () {
	}

	public void Move (Vector3 position) {
	}

	public void PauseBear () {
	}

	public void UnPauseBear () {
	}
}
