/*
 * Once Srink is called, the object shrinks on every axis by 7 units per second and is destroyed
 * when its x scale reaches zero.
 */
using UnityEngine;

public class ShrinkDestroy : MonoBehaviour 
{
	public bool shrink;
	float speed = 7f;

	private void Start () 
	{
	}

	private void Update () 
	{
		if (shrink)
		{
			float shrinkSpeed = speed * Time.deltaTime;
			transform.localScale -= new Vector3(shrinkSpeed, shrinkSpeed, shrinkSpeed);

			if (transform.localScale.x <= 0f)
			{
				Destroy(gameObject);
			}
		}
	}

	public void Srink()
	{
		shrink = true;
	}
}
