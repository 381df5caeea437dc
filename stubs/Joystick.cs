// Stand-in for the mobile joystick of Unity's Standard Assets. It is a device, so it only holds
// where the thumb is on it, each axis -1..1, as the host's 'stick' command sets it.
using UnityEngine;

public class Joystick : MonoBehaviour {
	public Vector2 position;
}
