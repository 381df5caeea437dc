/*
 * Race checkpoint: a Player entering it reports its type and bonus to GamePlay on GUI_Camera,
 * spawns a crossing effect and disables itself.
 */
using UnityEngine;

public class RacePoints : MonoBehaviour 
{
	public GameObject part_raceCross;

	public enum PointType
	{
		start,
		point,
		end
	}

	public PointType pointType = PointType.point;

	public int bonus = 5;

	private void OnTriggerEnter(Collider c)
	{
		if (c.tag == "Player")
		{
			GameObject.Find("GUI_Camera").GetComponent<GamePlay>().PassedPoint(pointType, bonus);
			
			Instantiate(part_raceCross, c.transform.position, transform.rotation);
			gameObject.SetActive(false);
		}
	}
}
