/*
 * Path link for pandas: PandaEnter sends the AIPanda to nextPoint and leaves waypoint-following on
 * only when that point is tagged WayPoint. The editor draws a magenta line and cube to the next
 * point.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour
{
	public Transform nextPoint;

	public void PandaEnter(AIPanda c)
	{
		c.Move(nextPoint.position);
		c.nextPoint = nextPoint.gameObject;

		if (nextPoint.tag == "WayPoint")
		{
			c.wayPointMove = true;
		}
		else
		{
			c.wayPointMove = false;
		}
	}

	private void OnDrawGizmos () 
	{
		if (nextPoint != null)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawLine(this.gameObject.transform.position, nextPoint.position + new Vector3(0, 1f, 0));
			Gizmos.DrawCube(nextPoint.position + new Vector3(0, 1f, 0), new Vector3(0.2f, 0.2f, 0.2f));
		}
	}
}
