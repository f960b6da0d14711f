/*
 * Controls a cutting plane for a cut-away shader while enabled. Right-drag spins the plane around
 * its starting position, and the scroll wheel slides it along its own up axis. Each frame the
 * plane's world normal, with a scroll-accumulated offset in w, is eased into _cutting_plane_norm
 * on every material in MatsEcorche. Enabling broadcasts fly mode on, and disabling turns fly and
 * stuck modes off.
 */
using UnityEngine;
using UnityEngine.UI;

public class ecorche_handler : MonoBehaviour {
	public GameObject plan_de_coupe;
	public Material[] MatsEcorche;

	private float distance_ecorche;
	private Vector3 centre_de_rotation;
	private bool prev_click_state;

	public float rot_speed=2f;
	
	public float vitesse_interp_rot=5f;

	void Start () {
		// Captured once, so rotations keep pivoting around the plane's initial position even after
		// scrolling has moved it.
		centre_de_rotation = plan_de_coupe.transform.position;
	}

	/// <summary>
	/// Resets the offset and click edge on each enable; the plane's transform itself is left where
	/// it was.
	/// </summary>
	void OnEnable() {
		distance_ecorche = 0f;
		prev_click_state = false;
		GlobalMessenger.BroadcastMsg("set_player_fly_mode", true);
	}

	void OnDisable() {
		GlobalMessenger.BroadcastMsg("set_player_fly_mode", false);
		GlobalMessenger.BroadcastMsg("set_player_stuck_mode", false);
	}	
	
	void shader_setup(Vector4 v) {
		foreach(Material m in MatsEcorche) 
			m.SetVector("_cutting_plane_norm", v);
	}
	void shader_interpolated_setup(Vector3 v, float dist) {
		// The first material is read as the current state, and shader_setup writes all of them
		// together, so they hold the same value.
		Vector4 actual_v = MatsEcorche[0].GetVector("_cutting_plane_norm");
		if ((Vector3)(actual_v) != v || !Mathf.Approximately(actual_v.w, dist)) {
			// Only the direction is slerped, at deltaTime * vitesse_interp_rot per frame; w is set
			// straight to dist, so the offset jumps while the normal eases.
			actual_v = Vector3.Slerp(actual_v, v, Time.deltaTime * vitesse_interp_rot);
			actual_v.w = dist;
			shader_setup(actual_v);
		}
	}
	

	void shader_plan_de_coupe_setup() {
		// Multiplies (0,1,0,0) by the plane's matrix, giving its local up axis in world space; the
		// 0 in w drops the translation.
		shader_interpolated_setup(plan_de_coupe.transform.localToWorldMatrix * (Vector4)Vector3.up, distance_ecorche);
	}
	
	void Update () {
	
		Vector3 position_initiale = plan_de_coupe.transform.position;
		Quaternion rotation_initiale = plan_de_coupe.transform.rotation;

		// Stuck mode is broadcast only on the press and release edges, tracked by
		// prev_click_state.
		if (Input.GetMouseButton(1)) {
			if (!prev_click_state) {
				GlobalMessenger.BroadcastMsg("set_player_stuck_mode", true);
				prev_click_state = true;
			}
			
			plan_de_coupe.transform.RotateAround(centre_de_rotation, Vector3.up, Input.GetAxis ("Mouse X") * rot_speed);
			
		} else if (prev_click_state) {
			GlobalMessenger.BroadcastMsg("set_player_stuck_mode", false);
			prev_click_state = false;
		}

		float wheel_momentum = Input.GetAxis ("Mouse ScrollWheel");
		if (wheel_momentum != 0) {
			plan_de_coupe.transform.Translate(new Vector3(0f, -wheel_momentum, 0f));
		}

		Plane cut_plane = new Plane(plan_de_coupe.transform.up, plan_de_coupe.transform.position);

		// Tests a point 0.15 back from the camera along the plane's up. If it falls on the back
		// side, this frame's rotation and scroll move are undone, keeping the camera at least that
		// margin in front.
		bool camera_in_front = cut_plane.GetSide(Camera.main.transform.position - plan_de_coupe.transform.up.normalized * 0.15f);

		if (!camera_in_front) {
			plan_de_coupe.transform.position = position_initiale;
			plan_de_coupe.transform.rotation = rotation_initiale;
		} else {
			// The offset grows by the scroll amount only when this frame's move was kept.
			distance_ecorche += wheel_momentum;
		}
		
		shader_plan_de_coupe_setup();
	}
}
