/*
 * Spins the object every physics step at speed degrees per second; the x choice turns about the
 * forward axis, and the z choice about the left axis.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public float speed;

	public enum rotDirection
	{
		x,
		y,
		z
	}

	public rotDirection rotDir = rotDirection.y;

	private void Start () 
	{
	
	}
	
	private void FixedUpdate ()
	{
		if (rotDir == rotDirection.y)
		{
			transform.Rotate(speed * Vector3.up * Time.deltaTime);
		}
		else if (rotDir == rotDirection.x)
		{
			transform.Rotate(speed * Vector3.forward * Time.deltaTime);
		}
		else
		{
			transform.Rotate(speed * Vector3.left * Time.deltaTime);
		}
	}
}
