/*
 * Drives a cut-away plane stored as four floats _a, _b, _c and _d on this object's renderer
 * material. The direction starts as this object's -right, right-drag rotates it about the Y axis,
 * and the scroll wheel changes the offset. Update eases the material values toward the result and
 * turns plan_de_coupe to face along it. Enabling broadcasts set_fly_mode true and disabling
 * broadcasts false.
 */
using UnityEngine;
using UnityEngine.UI;

public class ecorche_handler_old : MonoBehaviour {
	public GameObject plan_de_coupe;

	private Vector3 direction_plan_de_coupe;
	private Material mat;
	private float distance_ecorche;
	
	private Matrix4x4 matrice_go;

	public float rot_speed=2f;
	
	public float vitesse_interp_rot=5f;
	
	private Quaternion rotation_ecorche;
	
	private bool object_started = false;
	
	// Use this for initialization
	void Start () {
		// sharedMaterial, so every renderer using this material sees the same plane values.
		mat = this.gameObject.GetComponent<Renderer>().sharedMaterial;
		
		// Built once from the pose at Start and transposed; later moves of this object do not
		// change it.
		matrice_go = Matrix4x4.TRS(this.transform.position, this.transform.rotation, this.transform.lossyScale).transpose;
		direction_plan_de_coupe = - this.transform.right;

		shader_setup(matrice_go.MultiplyVector(direction_plan_de_coupe) , 0.0f);
		
		object_started = true;
	}

	void OnEnable() {
		rotation_ecorche = Quaternion.identity;
		
		distance_ecorche = 0f;
		
		plan_de_coupe.transform.LookAt(this.transform.position + direction_plan_de_coupe);
		
		GlobalMessenger.BroadcastMsg("set_fly_mode", true);
		
		// On first activation OnEnable runs before Start, while mat is still unset, so the
		// material is reset here only on later enables.
		if (object_started) {
			shader_setup(matrice_go.MultiplyVector(direction_plan_de_coupe) , 0.0f);
		}
	}

	void OnDisable() {
		GlobalMessenger.BroadcastMsg("set_fly_mode", false);
	}	
	
	void shader_setup(Vector3 v , float dist) {
		mat.SetFloat("_a", v.x);
		mat.SetFloat("_b", v.y);
		mat.SetFloat("_c", v.z );
		mat.SetFloat("_d", dist);
	}
	void shader_interpolated_setup(Vector3 v , float dist) {
		Vector3 actual_v = new Vector3(mat.GetFloat("_a"), mat.GetFloat("_b"), mat.GetFloat("_c"));
		float actual_dist = mat.GetFloat("_d");
		// Only the direction is slerped; the distance is written as given.
		if (actual_v != v || !Mathf.Approximately(actual_dist , dist))
			shader_setup(Vector3.Slerp(actual_v , v , Time.deltaTime * vitesse_interp_rot), dist);
	}
	
	/// <summary>
	/// Rotation accumulates across frames: two frames of Mouse X 1 with rot_speed 2 give a 4 degree
	/// turn about Y. The returned direction is still in this object's frame, before matrice_go is
	/// applied.
	/// </summary>
	Vector3 calcule_direction_ecorche() {
		if (Input.GetMouseButton (1)) {
			float angle = Input.GetAxis ("Mouse X") * rot_speed;
			rotation_ecorche = rotation_ecorche * Quaternion.AngleAxis(angle , Vector3.up);
		}
		
		float mouse_wheel = Input.GetAxis ("Mouse ScrollWheel");
		if (mouse_wheel != 0) {
			distance_ecorche += mouse_wheel;
		}
		
		return rotation_ecorche * direction_plan_de_coupe;
	
	}

	void Update () {
	
		// calcule_direction_ecorche reads input and updates rotation_ecorche before the LookAt
		// below uses it, so both see the same rotation.
		shader_interpolated_setup(matrice_go.MultiplyVector(calcule_direction_ecorche().normalized) , distance_ecorche);

		plan_de_coupe.transform.LookAt(this.transform.position + rotation_ecorche * direction_plan_de_coupe);
	}

	/// <summary>
	/// Draws a red 10-unit line along this object's right axis in the editor.
	/// </summary>
	void OnDrawGizmos () {
		Gizmos.color = Color.red;
		Gizmos.DrawLine(this.transform.position, this.transform.position + this.transform.right * 10f);
	}


}
