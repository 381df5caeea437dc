using UnityEngine;

/// <summary>
/// An AI panda of the tag game: walks from hub to hub round each hub's waypoint loop, and chases
/// the player while it is "it".
/// </summary>
public class AIPanda : MonoBehaviour {
	public GamePlay gp;
	public WayPointHub firstHub;
	public float speed = 2f;
	public GameObject nextPoint;
	public bool wayPointMove;

	bool walking;
	bool paused;
	//true from a waypoint until it is back at its hub
	bool onLoop;
	Vector3 movePos;

	public void StartTag () {
		walking = true;
		nextPoint = firstHub.gameObject;
		Move(nextPoint.transform.position);
	}

	public void Move (Vector3 position) {
		movePos = position;
	}

	public void PauseBear () {
		paused = true;
	}

	public void UnPauseBear () {
		paused = false;
	}

	void FixedUpdate () {
		if (!walking || paused) {
			return;
		}
		bool chasing = gp.it == gameObject;
		if (chasing) {
			Move(gp.bear.transform.position);
		}
		if (Vector3.Distance(transform.position, movePos) > 0.01f) {
			transform.rotation = Quaternion.LookRotation(movePos - transform.position);
		}
		transform.position = Vector3.MoveTowards(transform.position, movePos, speed * Time.deltaTime);
		if (!chasing && Vector3.Distance(transform.position, movePos) < 0.01f) {
			Arrived();
		}
	}

	//a waypoint sends it on round the loop; a hub sends it round its loop, or on to the next hub
	//when it is back from that loop
	void Arrived () {
		WayPoint wp = nextPoint.GetComponent<WayPoint>();
		WayPointHub hub = nextPoint.GetComponent<WayPointHub>();
		if (wp != null) {
			onLoop = true;
			wp.PandaEnter(this);
		}
		else if (onLoop) {
			onLoop = false;
			hub.PandaNextHub(this);
		}
		else {
			hub.PandaEnter(this);
		}
	}

	void OnTriggerEnter (Collider c) {
		if (c.tag == "Player") {
			if (gp.bear.it) {
				//tagged: now this panda is it and chases the player
				gp.bear.it = false;
				gp.it = gameObject;
			}
			else if (gp.it == gameObject) {
				//caught: the player is it again, and this panda goes back to its route
				gp.bear.it = true;
				gp.it = gp.bear.gameObject;
				Move(nextPoint.transform.position);
			}
		}
	}
}
