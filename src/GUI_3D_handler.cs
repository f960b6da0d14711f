/*
 * Runs a head-mounted 3D HUD made of a compass and a miniature map. The compass shows while the
 * camera pitches down past 35 degrees. The map pops up once the camera has held still and pitched
 * past angle_trig for time_to_pop_map seconds. Start scales the map mesh and reparents the world
 * tags under it. Update runs the show and hide timers and scrolls the map texture to the player's
 * position. LateUpdate keeps the map and compass aligned to the world and slides the tags opposite
 * to the player's movement.
 */
using UnityEngine;

public class GUI_3D_handler : MonoBehaviour {

	public bool enable_compas = true;
	public bool enable_carte = true;

	public float map_scale = 0.3f;
	public float map_size = 4;
	public float map_appear_speed = 1f;
	public float angle_trig = 70f;
	public float time_to_pop_map = 4f;
	public float pos_capture_delay = 0.5f;
	public GameObject compas;
	public GameObject crosshair;
	public GameObject carte;
	
	Material map_material;
	
	Vector2 tex_offset = new Vector2();
	Vector2 tex_scale = new Vector2();

	public Vector3 active_map_pos;
	public Vector3 idle_map_pos;

	public GameObject map_tags;
	public GameObject zeucam;

	Vector3 cam_last_pos;
	bool map_on = false;
	float cpt = 0;
	float pos_capture_timer = 0;

	Vector3 tags_pos_in_world;
	float tags_scale;

	// Use this for initialization
	void Start () {
	
		if (enable_carte)
		{
			map_material = carte.GetComponent<Renderer>().sharedMaterial;
			if (map_material == null)
			 	print("Pas de material pour la map !!!!!");

			// Adjust virtual map definintion
			Mesh map_mesh = carte.GetComponent<MeshFilter>().mesh;
		
			Vector3[] V = map_mesh.vertices;
			int i = 0;
			// Vertices are scaled in place by map_size, so a unit-sized mesh becomes map_size wide
			// before normals and bounds are rebuilt.
			while (i < V.Length) 
				V[i++] *= map_size;

			map_mesh.vertices = V;
			map_mesh.RecalculateNormals();
			map_mesh.RecalculateBounds();

			tags_pos_in_world = map_tags.transform.position;
			tags_pos_in_world.y = 0f;

			foreach (Transform child in map_tags.transform)
				child.transform.localPosition = new Vector3(child.transform.localPosition.x, 0f, child.transform.localPosition.z);

			// Adjust positioning and scaling of the tags (so that they match the scale of the miniature map)
			map_tags.transform.parent = carte.transform;
			map_tags.transform.localRotation = Quaternion.identity;
			// This converts world offsets into map units. The texture below spans 2000 world units
			// per unit of offset and shows a map_scale wide window across a map_size wide mesh.
			// With map_size 4 and map_scale 0.3 this gives 4/2000/0.3, about 0.0067.
			tags_scale = map_size / 2000f / map_scale;
			map_tags.transform.localScale = new Vector3(tags_scale,tags_scale,tags_scale);
        }

		cam_last_pos = Vector3.zero;
	}

	void LateUpdate()
	{
		if (enable_carte)
        {
			Vector3 playerpos = transform.position;
			playerpos.y = 0f;
			
			// Tag positions are taken relative to the player's flattened position, so a tag at the
			// player's spot lands at the map centre.
			map_tags.transform.localPosition = (tags_pos_in_world - playerpos) * tags_scale;
            carte.transform.rotation = Quaternion.identity;
        }
		
		if (enable_compas)
			compas.transform.rotation = Quaternion.identity;
	}

	// Update is called once per frame
	void Update () {
	    // gestion de l'affichage du compas
	    if (enable_compas)
	    {
		    if (zeucam.transform.localEulerAngles.x > 35f && zeucam.transform.localEulerAngles.x < 180f)
		        compas.SetActive(true);
		    else
		        compas.SetActive(false);
	    }

	    // Gestion de l'affichage de la carte sur le compas
		if (enable_carte)
		{
			// cam_last_pos is refreshed only every pos_capture_delay seconds further down. Any
			// movement since the last capture, beyond Unity's small Vector3 equality tolerance,
			// resets the timer and closes the map.
			if (zeucam.transform.position == cam_last_pos)
			{
				if (zeucam.transform.localEulerAngles.x > angle_trig && zeucam.transform.localEulerAngles.x < 180f)
				{
					cpt += Time.deltaTime;
					crosshair.SetActive(true);
				}
				else
				{
					cpt = 0f;
					// An open map keeps its crosshair when the camera lifts; only camera movement
					// clears map_on.
					if (!map_on)
						crosshair.SetActive(false);
				}
			}
			else
			{
				cpt = 0f;
				map_on = false;
				crosshair.SetActive(false);
			}
			
			if (cpt >= time_to_pop_map)
				map_on = true;

			pos_capture_timer += Time.deltaTime;
			if (pos_capture_timer >= pos_capture_delay)
			{
				cam_last_pos = zeucam.transform.position;
				pos_capture_timer = 0f;
			}
			
			if (map_on)
			{
				if (!carte.activeSelf)
					carte.SetActive(true);
				
				carte.transform.localPosition = Vector3.Lerp(carte.transform.localPosition, active_map_pos, Time.deltaTime * map_appear_speed);
				tex_scale.x = tex_scale.y = map_scale;
				// The texture window of width map_scale is centred on position / 2000. For
				// example, x = 1000 with map_scale 0.3 gives an offset of 0.5 − 0.15 = 0.35.
				tex_offset.x = transform.position.x / 2000 - tex_scale.x * 0.5f;
				tex_offset.y = (transform.position.z) / 2000 - tex_scale.y * 0.5f;
				
				map_material.SetTextureOffset("_MapTex", tex_offset);
				
				map_material.SetTextureScale("_MapTex", tex_scale);
			}
			else if (carte.transform.localPosition.z < idle_map_pos.z + 0.2f)
			{
				// The map is hidden only once it has slid back to within 0.2 of idle_map_pos on z.
				// Until then, the last else keeps easing it toward that position.
				if (carte.activeSelf)
					carte.SetActive(false);
			}
			else
				carte.transform.localPosition = Vector3.Lerp(carte.transform.localPosition, idle_map_pos, Time.deltaTime * map_appear_speed);
		}
	}
}
