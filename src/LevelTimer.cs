/*
 * Runs a level's day clock: once GamePlay reports the game started, the hand turns and dayTimer
 * advances except while paused, and on reaching dayLength GamePlay.GameOver is called once,
 * guarded by gameOver.
 */
using UnityEngine;

public class LevelTimer : MonoBehaviour {

	public float dayLength = 120.0f;
	public float dayTimer = 120f;
	public float ambMin = 0.1f;
	public float ambMax = 0.8f;
	public float lightMin = 0.03f;
	public float lightMax = 0.2f;
	public float skyMin = 0.01f;
	public float skyMax = 0.5f;

	public float starMin = 0.01f;
	public float starMax = 0.5f;

	float curAmb;
	float noon = 10f;
	public bool afternoon = false;
	public Light sun;
	public GameObject clockHand;
	public float handRot;
	public Material skyBox;
	GamePlay gp;
	public GameObject sky;
	
	void Start () {
		dayTimer = 0.0f;
		curAmb = ambMin;
		noon = dayLength * 0.5f;
		// The hand turns 180 degrees over a full day, e.g. a dayLength of 120 gives 1.5 degrees
		// per second.
		handRot = 180.0f / dayLength;
		gp = gameObject.GetComponent<GamePlay>();
		sky = GameObject.Find("Sky");
	}
	
	void FixedUpdate () {
		if (gp.gameStarted) {
			if (dayTimer < dayLength) {
				if (!gp.paused) {
					clockHand.transform.Rotate(Vector3.forward * handRot * Time.deltaTime);
					dayTimer += Time.deltaTime;
				}
			}else {
				if (!gp.gameOver) {
					gp.GameOver();
				}
			}
		}
	}
}
