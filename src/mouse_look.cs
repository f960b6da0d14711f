/*
 * Turns mouse axis deltas, multiplied by sensitivity, into accumulated yaw and pitch angles,
 * clamps them, and applies them on top of the rotation captured at Start. Updates stop while stuck
 * is set through set_player_stuck_mode.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class Mouse_look : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15.0f;
	public float sensitivityY = 15.0f;

	public float minimumX = -360f;
	public float maximumX = 360f;
	
	public float minimumY = -60f;
	public float maximumY = 60f;
	
	float rotationX = 0f;
	public float rotationY = 0f;
	
	Quaternion originalRotation;
	
	bool stuck;
	
	void Start ()
	{
		// Freezing rigidbody rotation keeps physics from turning the object against the angles set
		// here.
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;

		originalRotation = transform.localRotation;
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
		transform.localRotation = originalRotation * yQuaternion;
	}
	
	void set_player_stuck_mode(bool mode)
	{
		stuck = mode;
	}

	void Update ()
	{
		if (stuck)
			return;

		if (axes == RotationAxes.MouseXAndY)
		{	
			rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;

			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			rotationY = ClampAngle (rotationY, minimumY, maximumY);

			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);

			// Yaw about up is applied first, then pitch about the yawed left axis, so no roll
			// builds up. Using Vector3.left makes positive mouse Y tilt the view upward.
			transform.localRotation = originalRotation * xQuaternion * yQuaternion;	
		}
		else if (axes == RotationAxes.MouseX)
		{
			rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
			
			rotationX = ClampAngle (rotationX, minimumX, maximumX);
			
			Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
			transform.localRotation = originalRotation * xQuaternion;
		}
		else
		{
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			
			rotationY = ClampAngle (rotationY, minimumY, maximumY);
			
			Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);
			transform.localRotation = originalRotation * yQuaternion;
		}
	}

	/// <summary>
	/// Wraps the angle by 360 at most once, then clamps it. For example, 370 becomes 10, so with
	/// the default ±360 yaw limits the view can keep turning.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360f)
			angle += 360f;

		if (angle > 360f)
			angle -= 360f;

		return Mathf.Clamp (angle, min, max);
	}
}
