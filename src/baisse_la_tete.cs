/*
 * Lowers the main camera when something is just above this object. Each frame a sphere cast of
 * radius 0.15 goes upward, and the camera's local height eases toward its start height minus how
 * far the hit intrudes into the ray length.
 */
using UnityEngine;

public class baisse_la_tete : MonoBehaviour {

	public GameObject cam;
	
	Vector3 original_pos;
	Vector3 cam_local_pos;
	
	public float delta;
	
	RaycastHit h;
	public LayerMask hit_layer_mask = 1; 
	public float longueur_ray=0.3f;
	
	public float vitesse_move_camera=2f;
	
	public float decal_vers_lavant=0.1f;
	
	void Start () {
		cam = GameObject.FindWithTag("MainCamera");
		original_pos = cam.transform.localPosition;
		cam_local_pos = original_pos;
	}

	void Update () {
		if (Physics.SphereCast(this.transform.position, 0.15f , Vector3.up , out h , longueur_ray , hit_layer_mask)) {
			// Intrusion depth: with longueur_ray 0.3 and a hit at 0.1, delta is 0.2, so the camera
			// targets 0.2 below its start height.
			delta = (longueur_ray - h.distance);
		} else {
			delta = 0;
		}
		
		// Skips the update when nothing is overhead and the camera is less than 0.001 below its
		// start height.
		if (delta == 0f && (original_pos.y - cam_local_pos.y) < 0.001f)
			return;
		
		cam_local_pos.y = Mathf.Lerp(cam_local_pos.y , original_pos.y - delta , Time.deltaTime * vitesse_move_camera);

		cam.transform.localPosition = cam_local_pos;
		
	}
}
