/*
 * Slides the object between start and end at speed units per second: two transforms 4 units apart
 * at speed 2 take 2 seconds. MoveToo and MoveBack set the direction and start time, and Update
 * keeps lerping afterward; Vector3.Lerp clamps its fraction, so the object rests at the target
 * once there.
 */
using UnityEngine;

public class SmoothMove : MonoBehaviour 
{
	public Transform start;
	public Transform end;

	private Transform p1;
	private Transform p2;
	public float speed = 1f;

	private float startTime;
	private float journeyLength;

	private bool lerp = false;

	private void Start () 
	{
	}

	private void Update ()
	{
		if (lerp)
		{
            float distCovered = (Time.time - startTime) * speed;

            float fractionOfJourney = distCovered / journeyLength;

            transform.position = Vector3.Lerp(p1.position, p2.position, fractionOfJourney);
		}
	}

	public void MoveToo()
	{
        p1 = start;
        p2 = end;

        startTime = Time.time;
        journeyLength = Vector3.Distance(p1.position, p2.position);

        lerp = true;
    }

	public void MoveBack()
	{
        p1 = end;
        p2 = start;

        startTime = Time.time;
        journeyLength = Vector3.Distance(p1.position, p2.position);

        lerp = true;
    }
}
