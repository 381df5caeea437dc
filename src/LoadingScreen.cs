/*
 * Waits, then loads the scene picked by Level_To_Load: 0 returns to MainMenu after half a second,
 * any other n loads Level_n after three seconds.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	void Start () {
		if (PlayerPrefs.GetInt("Level_To_Load") == 0) {
			Invoke("LoadTheLevel", 0.5f);
		}else{
			Invoke("LoadTheLevel", 3.0f);
		}
	}
	
	void Update () {
	
	}

	void LoadTheLevel() {
		if (PlayerPrefs.GetInt("Level_To_Load") == 0) {
			Application.LoadLevel("MainMenu");
		}else {
			Application.LoadLevel("Level_" + PlayerPrefs.GetInt("Level_To_Load"));	
		}
	}
}
