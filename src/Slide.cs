/*
 * Slide ride: a Player with a CharaterController entering starts EnterSlide, and after 1.5 seconds
 * the car runs from point to point carrying the bear on its seat. At the last point the sound
 * stops, the bear stays held on the seat and ExitSlide starts with the exit position; StopHold
 * then frees the bear and returns the car to the first point.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Slide : MonoBehaviour
{
	public Transform slideCar;

	public List<Transform> slidePoints = new List<Transform>();
	public List<float> slideSpeeds = new List<float>();
	/// <summary>
	/// Index 0 is the car's resting spot, so travel starts at point 1; slideSpeeds is read with the
	/// same index.
	/// </summary>
	public int curSlidePoint = 1;
	public Transform seat;
	public Transform exit;

	private bool sliding;

	[HideInInspector]
	public GameObject bear;

	[HideInInspector]
	public CharaterController bearCont;

	[HideInInspector]
	public bool slideHold = false;

	private void Start () 
	{
	}
	
	private void FixedUpdate () 
	{
		if (sliding)
		{
			Sliding();
		}
		else
		{
			if (slideHold)
			{
				bear.transform.position = seat.position;
				bear.transform.rotation = seat.rotation;
			}
		}
	}

	public void StopHold()
	{
		slideHold = false;
		slideCar.transform.position = slidePoints[0].position;
		curSlidePoint = 1;
	}

	private void Sliding()
	{
		if (!seat.audio.isPlaying)
		{
			seat.audio.Play();
		}

		RotateToward(slidePoints[curSlidePoint].position);

		slideCar.transform.Translate(Vector3.forward * slideSpeeds[curSlidePoint] * Time.deltaTime);

		bear.transform.position = seat.position;
		bear.transform.rotation = seat.rotation;

		// A point counts as reached within 0.5 units; with four points, reaching index 3 ends the
		// ride.
		if (Vector3.Distance(slideCar.position, slidePoints[curSlidePoint].position) < 0.5f)
		{
			if (curSlidePoint + 1 == slidePoints.Count)
			{
				seat.audio.Stop();
				slideHold = true;
				sliding = false;

				StartCoroutine(bearCont.ExitSlide(exit.position, this));
			}
			else
			{
				curSlidePoint++;
			}
		}
	}

	private void RotateToward(Vector3 tPos)
	{
		Vector3 targetDir = (tPos - slideCar.position);

		Quaternion toRotation = Quaternion.LookRotation(targetDir);

		slideCar.rotation = Quaternion.Slerp(slideCar.rotation, toRotation, 8f * Time.deltaTime);
	}

	IEnumerator SlidePause()
	{
		yield return new WaitForSeconds(1.5f);

		sliding = true;
	}

	private void OnTriggerEnter(Collider c)
	{
		if (c.gameObject.tag == "Player")
		{
			if (c.GetComponent<CharaterController>() != null)
			{
				bearCont = c.GetComponent<CharaterController>();
				
				StartCoroutine(bearCont.EnterSlide());

				if (bearCont.touchMove)
				{
					bear = c.gameObject;
				}
				else
				{
					bear = bearCont.playerObj;
				}

				StartCoroutine(SlidePause());
			}
		}
	}
}
