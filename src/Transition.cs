/*
 * Fades the dark and light objects out as the main camera nears: beyond startDis they keep their
 * starting alpha, inside hideDis they vanish, and between the two, alpha scales linearly with
 * distance.
 */
using UnityEngine;

public class Transition : MonoBehaviour
{
	public Transform playerCam;
	public Transform dark;
	public Transform light;

	public float startDis = 10f;
	
	public float hideDis = 3f;

	public float darkStart = 1f;
	public float lightStart = 1f;

	private void Start () 
	{
		// The materials' own alphas replace the inspector values of darkStart and lightStart.
		darkStart = dark.renderer.material.color.a;
		lightStart = light.renderer.material.color.a;

		playerCam = Camera.main.transform;
	}

	private void Update () 
	{
		Color colorDark = dark.renderer.material.color;
		Color colorLight = light.renderer.material.color;

		float distance = Vector3.Distance(transform.position, playerCam.transform.position);

		if (startDis > distance)
		{
			if (hideDis < distance)
			{
				// With startDis 10 and hideDis 3, a distance of 6.5 gives half the starting alpha.
				colorDark.a = ((distance - hideDis) / (startDis - hideDis)) * darkStart;
				colorLight.a = ((distance - hideDis) / (startDis - hideDis)) * lightStart;
			}
			else
			{
				colorDark.a = 0f;
				colorLight.a = 0f;
			}
		}
		else
		{
			colorDark.a = darkStart;
			colorLight.a = lightStart;
		}

		dark.renderer.material.color = colorDark;
		light.renderer.material.color = colorLight;
	}
}
