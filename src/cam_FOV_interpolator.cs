/*
 * Eases the attached camera's field of view toward a target each frame. change_FOV, reached by
 * message, sets that target, and -1 means the FOV the camera had at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class cam_FOV_interpolator : MonoBehaviour {
	float base_fov = -1;
	public float interpolation_speed = 1;
	/// <summary>
	/// Starts at 50, so the camera eases toward 50 from the first frame until change_FOV is called.
	/// </summary>
	float target_fov = 50;
	
	void Start () {
		base_fov = this.GetComponent<Camera>().fieldOfView;
	}
	
	void Update () {
		if (this.GetComponent<Camera>().fieldOfView != target_fov) {
			this.GetComponent<Camera>().fieldOfView = Mathf.Lerp(this.GetComponent<Camera>().fieldOfView, target_fov, Time.deltaTime * interpolation_speed);
		}
	}
	
	void change_FOV(float fov) {
		if (fov == -1) {
			target_fov = base_fov;
		} else {
			target_fov = fov;
		}
	}
}
