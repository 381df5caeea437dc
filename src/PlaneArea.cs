/*
 * Trigger zone that swaps the walking bear for a flyable plane and back. A Player-tagged collider
 * with a CharaterController, entering while canUse is true, starts that controller's EnterPlane
 * coroutine with this area and gives the controller to the plane's PlaneMovement. StartPlane shows
 * the live plane, its camera and stick in place of the dummy. EndButton, also reached when a
 * Plane-tagged collider enters, runs ExitPlane; EndPlane reverses the swap.
 */
using UnityEngine;

public class PlaneArea : MonoBehaviour 
{
	public CharaterController bearCont;
	public GameObject bear;
	public GameObject planeBackButton;
	public GameObject plane;
	public GameObject dummy;
	public GameObject planeCam;
	public GameObject planeStick;
	public GameObject returnPoint;
	public bool canUse = true;

	private void Start () 
	{
	
	}
	
	public void StartPlane()
	{
		canUse = false;
		dummy.SetActive(false);
		plane.SetActive(true);
		planeCam.SetActive(true);
		planeStick.SetActive(true);
		// Crash returns the plane to the position and rotation it recorded in its own Start.
		plane.GetComponent<PlaneMovement>().Crash();
		returnPoint.SetActive(true);
	}

	public void EndButton()
	{
		StartCoroutine(bearCont.ExitPlane(this));
		// canUse stays false for five seconds, so a Player entering the trigger during that window
		// is ignored.
		Invoke("CanUse", 5f);
	}

	void CanUse()
	{
		canUse = true;
	}

	public void EndPlane()
	{
		dummy.SetActive(true);
		plane.SetActive(false);
		planeCam.SetActive(false);
		planeStick.SetActive(false);
		returnPoint.SetActive(false);
	}

	private void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.tag == "Player")
		{
			if(c.GetComponent<CharaterController>() != null && canUse)
			{
				bearCont = c.GetComponent<CharaterController>();
				StartCoroutine(bearCont.EnterPlane(this));

				if(bearCont.touchMove)
				{
					bear = c.gameObject;
				}
				else
				{
					bear = bearCont.playerObj;
				}

				plane.GetComponent<PlaneMovement>().theBear = bearCont;
			}
		}
		else if(c.gameObject.tag == "Plane")
		{
			EndButton();
		}
	}
}
