using UnityEngine;

public class BearController: MonoBehaviour
{
	public Joystick moveStick;

	public Transform mCam;

	public float movementSpeed = 1f;
	public float rotateSpeed = 1f;

	private float v;
	private float h;

	public Transform mPos;

	private void Start () 
	{
	}
	
	private void Update () 
	{
		v = moveStick.position.y;
		h = moveStick.position.x;
		
		// mPos is set to the stick offset in local space and serves as the point the bear turns
		// toward.
		mPos.localPosition = new Vector3(h, 0, v);
			
		// Movement runs only when v or h is beyond ±0.1.
		if (Mathf.Abs(v) > 0.1f || Mathf.Abs(h) > 0.1f) 
		{
			if(InAnge())
			{
				Rotation();
			}
			
			CharacterMovement();
		}
	}

	private void CharacterMovement()
	{
		// The bear moves along local z only, by the stick's forward amount.
		transform.Translate(new Vector3(0, 0, v) * Time.deltaTime * movementSpeed);
	}

	private void Rotation()
	{
		Quaternion rotation = Quaternion.LookRotation(mPos.position - transform.position, Vector3.up);
		
		Vector3 r = transform.localEulerAngles;

		r.x = 0f;
		transform.localEulerAngles = r;
		
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotateSpeed);
	}

	/// <summary>
	/// This gives the signed angle between the bear's forward and the direction from mPos to the bear.
	/// Beyond ±5 degrees, the bear turns.
	/// </summary>
	private bool InAnge()
	{
		Vector3 forward = transform.forward;

		Vector3 norm = Vector3.Cross(Vector3.up, forward);
		
		Vector3 targetDir = (transform.position - mPos.position);

		float angle = Vector3.Angle(targetDir, forward);

		float sign = Mathf.Sign(Vector3.Dot(targetDir, norm));
		
		float signedAngle = sign * angle;
		
		if (signedAngle > 5f || signedAngle < -5f)
		{
			return true;
		}

		return false;
	}
}
