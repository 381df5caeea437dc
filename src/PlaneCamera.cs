/*
 * Each physics step moves the camera speed × deltaTime of the remaining way to camPoint, then aims
 * it at camFocus.
 */
using UnityEngine;

public class PlaneCamera : MonoBehaviour 
{
	public Transform camPoint;
	public Transform camFocus;
	public float speed = 5f;

	private void Start () 
	{
	
	}

	private void FixedUpdate ()
	{
		transform.position = Vector3.Lerp(transform.position, camPoint.position, speed * Time.deltaTime);
		transform.LookAt(camFocus);
	}
}
