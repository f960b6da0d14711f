/*
 * Each map tag, when enabled, checks whether it lies inside the square of side map_size centred on
 * the map. If it does, it starts a coroutine that keeps it facing the camera and eases it larger
 * while the camera looks straight at it. Otherwise it deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class map_tag_orienter_toward_cam_and_zoomer : MonoBehaviour {

	float update_period_in_sec = 0.05f;
	public float zoom_angle = 12f;
	public float zoom_factor = 4f;
	public float zoom_speed = 25f;
	public float map_size = 6f; // must match diameter of parent map = map_size of GUI_3D_handler
	Vector3 parent_localpos;
	public Vector3 nada;
	
	bool point_in_square(Vector3 pt, Vector3 rect_min, Vector3 rect_max)
	{
		if (pt.x >= rect_min.x && pt.x < rect_max.x && pt.z >= rect_min.z && pt.z < rect_max.z)
			return true;
		
		return false;
	}
	
	void OnEnable () {
		// Dividing by the parent's scale converts the parent's offset and the half-size into the
		// tag's own local units, so the square test compares like with like.
		parent_localpos = transform.parent.transform.localPosition / transform.parent.transform.localScale.x;
		
		nada = new Vector3(map_size / transform.parent.transform.localScale.x / 2f, 0f, map_size / transform.parent.transform.localScale.x / 2f) ;
		
		if (point_in_square(transform.localPosition + parent_localpos, -nada, nada))
		{
			gameObject.SetActive(true);
			// The period is randomised between 0.5 and 1.5 times update_period_in_sec, so that
			// tags do not all update on the same frame.
			StartCoroutine("oriente", update_period_in_sec + Random.value * update_period_in_sec - update_period_in_sec / 2f);
		}
		else
			gameObject.SetActive(false);
	}

	IEnumerator oriente(float wait_time)
	{
		while(true){
			transform.LookAt(Camera.main.transform.position);

			float angle_cam_tag = Vector3.Angle(Camera.main.transform.forward, transform.forward);
			// After LookAt, forward points at the camera, so an angle near 180 means the camera
			// faces the tag; with zoom_angle 12, zooming starts above 168 degrees.
			if (angle_cam_tag > 180-zoom_angle)
				transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * zoom_factor, Time.deltaTime * zoom_speed);
			else
				transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * zoom_speed);
			
			yield return new WaitForSeconds(wait_time);
		}
	}
}
