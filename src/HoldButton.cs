/*
 * Drags on this object push the panda forward and swap in the hold texture, which FixedUpdate
 * restores to normal once no drag arrives for 0.25 seconds.
 */
using UnityEngine;

public class HoldButton : MonoBehaviour {
	float timer;
	CharaterController panda;
	public Texture hold;
	public Texture norm;
	
	void Start () {
		panda = GameObject.Find("Panda_prefab").GetComponent<CharaterController>();
	}

	void FixedUpdate () {
		timer -= Time.deltaTime;
		if (timer <= 0) {
			renderer.material.mainTexture = norm;
		}
	}
	
	void OnMouseDrag () {
		Holding();
	}

	public void Holding() {
		timer = 0.25f;
		panda.Forward();
		renderer.material.mainTexture = hold;
	}
}
