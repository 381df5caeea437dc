/*
 * Junction in the panda path network: PandaEnter starts an AIPanda toward this hub's first
 * waypoint with waypoint-following on, and PandaNextHub sends it to a linked hub with following
 * off. Editor gizmos draw blue links to the linked hubs and a magenta link to the first waypoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class WayPointHub : MonoBehaviour
{
	public Transform firstWP;

	public List<WayPointHub> nextHubs = new List<WayPointHub>();
	
	public void PandaEnter(AIPanda c)
	{
		c.Move(firstWP.position);
		c.nextPoint = firstWP.gameObject;
		c.wayPointMove = true;
	}

	public void PandaNextHub(AIPanda c)
	{
		// With several hubs one is picked uniformly, since Random.Range's int upper bound is
		// exclusive; with exactly one it is taken directly.
		if (nextHubs.Count > 1)
		{
			int r = Random.Range(0, nextHubs.Count);
			
			c.nextPoint = nextHubs[r].gameObject;
			c.Move(nextHubs[r].gameObject.transform.position);
		}
		else
		{
			c.nextPoint = nextHubs[0].gameObject;
			c.Move(nextHubs[0].gameObject.transform.position);
		}
	
		c.wayPointMove = false;
	}

	private void OnDrawGizmos () 
	{
		if (nextHubs.Count > 0)
		{
			for (int i = 0; i < nextHubs.Count; i++)
			{
				Gizmos.color = Color.blue;
				Gizmos.DrawLine(this.gameObject.transform.position, nextHubs[i].gameObject.transform.position + new Vector3(0, 1f, 0));
				Gizmos.DrawCube(nextHubs[i].gameObject.transform.position + new Vector3(0, 1f, 0), new Vector3(0.2f, 0.2f, 0.2f));
			}
		}
		
		if (firstWP != null)
		{
			Gizmos.color = Color.magenta;
			Gizmos.DrawLine(this.gameObject.transform.position, firstWP.position + new Vector3(0, 1f, 0));
			Gizmos.DrawCube(firstWP.position + new Vector3(0, 1f, 0), new Vector3(0.2f, 0.2f, 0.2f));
		}
	}
}
