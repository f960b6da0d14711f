/*
 * Each time the crosshair is re-enabled after its first Start, it snaps to unit scale, then eases
 * back toward its authored x scale by a per-frame Lerp.
 */
using UnityEngine;

public class crosshair_handler : MonoBehaviour {
	
	public float crosshair_appear_speed = 2f;
	float crosshair_target_scale;
	bool start_done;

	// Use this for initialization
	void Start () {
		crosshair_target_scale = transform.localScale.x;
		start_done = true;
	}

	void OnEnable()
	{
		if (start_done)
			transform.localScale = Vector3.one;
	}
	
	// Update is called once per frame
	void Update () {

		transform.localScale = Vector3.one* Mathf.Lerp(transform.localScale.z, crosshair_target_scale, Time.deltaTime * crosshair_appear_speed);
	
	}
}
