/*
 * Flies the plane along its local x axis each physics step, steered by the joystick, slowed near
 * the ground and held under maxHeight. Start records the starting pose, inverts the layer mask and
 * hides the object, so the plane waits until something enables it. Crash resets that pose at most
 * once per three seconds through canCrash.
 */
using UnityEngine;
using System.Collections;

public class PlaneMovement : MonoBehaviour 
{
	public float speed = 5f;
	public float turnSpeed = 5f;

	LayerMask rayMask = 38932;

	public Transform prop;

	public Joystick moveStick;

	private bool canCrash = true;

	public float maxHeight = 45f;

	private Vector3 startPos;
	private float moveSpeed;
	private Vector3 startRot;

	public CharaterController theBear;

	private void Start () 
	{
		// After inversion the raycasts hit every layer except those in the original mask.
		rayMask = ~rayMask;
		startPos = transform.position;
		startRot = transform.eulerAngles;
		gameObject.SetActive(false);
	}

	private void FixedUpdate ()
	{
		// theBear must already be assigned, as PlaneArea does, before the plane is active.
		if (!theBear.gp.paused)
		{
			moveSpeed = 0f;

			RaycastHit hit;
			if (Physics.Raycast(transform.position, Vector3.down, out hit, 3f, rayMask))
			{
				// Within 3 units of ground, speed scales with height: at 1.5 units up the plane
				// moves at half speed.
				moveSpeed = speed * (Vector3.Distance(hit.point, transform.position) / 3f) * Time.deltaTime;
			}
			else
			{
				moveSpeed = speed * Time.deltaTime;
			}

			prop.Rotate(new Vector3(72f, 0f, 0f));
			transform.Translate(new Vector3(moveSpeed, 0f, 0f));

			Vector2 stick = moveStick.position;
			transform.Rotate(new Vector3(0f, turnSpeed * Time.deltaTime * stick.x, turnSpeed * Time.deltaTime * -stick.y));
			
			Vector3 e = transform.eulerAngles;
			e.x = 0f;
			transform.eulerAngles = e;

			if (transform.position.y > maxHeight) 
			{
				Vector3 v = transform.position;
				v.y = maxHeight;
				transform.position = v;
			}
		}
	}

	public void Crash()
	{
		if (canCrash)
		{
			transform.position = startPos;
			transform.eulerAngles = startRot;

			StartCoroutine(CrashDelay());
		}
	}

	private IEnumerator CrashDelay()
	{
		canCrash = false;
		
		yield return new WaitForSeconds(3f);

		canCrash = true;
	}

	private void OnDisable()
	{
		// Hiding the plane stops CrashDelay, so the next ride can reset it again.
		canCrash = true;
	}
	
	private void OnCollisionEnter()
	{
		// A fast hit always crashes; a slow one crashes only when ground lies within 3 units
		// below.
		if (moveSpeed > 0.05f)
		{
			Crash();
		}
		else
		{
			RaycastHit hit;
			if (Physics.Raycast(transform.position, Vector3.down, out hit, 3f, rayMask))
			{
				Crash();
			}
		}
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.tag == "PickUp")
		{
			PickUp p = c.gameObject.GetComponent<PickUp>();
			p.PickedUp();
			theBear.PickedUp(p.pickUpType);
		}
	}
}
