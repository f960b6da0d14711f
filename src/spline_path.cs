using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Path/Spline path")]
[System.Serializable]
public class Spline_path : MonoBehaviour
{
    Camera main_cam;
    // Speed for moving_clone
    public float moving_speed = 0.01f;
    // To ensure spawning of clones
    public int nb_clones_to_spawn = 1;
    // Min distance between to clones when spawning
    public float min_clones_dist = 1;
    // Set to zero to have no max view distance
    public float sqr_max_obj_view_distance = 100f;

    // The main spline will have to go through all one after another.
    // Use add_handle() and del_handle(), not .add() and .remove();
    public List<spline_handle> handles = new List<spline_handle>();

    // Vectors from parent position t define spline start and end positions from parent
    public Vector3 handle_start;
    public Vector3 handle_end;

    // TextMesh componant to display rotation values if needed
    public TextMesh txt;

    // The objects to be cloned along the spline.
    // Use add_path_user() and del_path_user();
    public List<GameObject> path_user = new List<GameObject>();
    int next_idx = 0;
    public Vector3 path_user_displacement_from_curve;
    public path_user_object moving_clone;

    public List<path_user_object> moving_clones_list = new List<path_user_object>();// The run time clones

    // Graphical aspect of "original" path
    public bool follow_spline_tangent = true;
    public bool moving_clone_always_vertical = true;
    public bool keep_path_user_on_ground = true;
    RaycastHit ground_contact_point;
    public bool spline_loop;
    public bool pingpong;
    public bool constant_speed;

    public int nb_handles
    {
        get
        {
            return handles.Count;
        }
    }

    //Ctor
    public Spline_path()
    {
        add_handle(new Vector3(0,0,0), 0); add_handle(new Vector3(1,0,0), 0); add_handle(new Vector3(1,0,1), 0);
       add_handle(new Vector3(2,0,3), 0); add_handle(new Vector3(2,0,0), 0);  add_handle(new Vector3(3,0,0), 0);
        add_handle(new Vector3(4,0,0), 0);

        move_handle(0, handles[1].handle + (handles[1].handle - handles[2].handle));
        move_handle(handles.Count-1, handles[handles.Count-2].handle + (handles[handles.Count-2].handle - handles[handles.Count - 3].handle));
        handle_start = handles[0].handle;
        handle_end = handles[handles.Count-1].handle;
    }

    public void add_handle(Vector3 v, float wait_value)
    {
        spline_handle h = new spline_handle();
        h.handle = v;
        h.diam = 0.1f;
        h.tim = wait_value;
        handles.Add(h);
    }

    public Vector3 get_handle(int index)
    {
        return handles[index].handle;
    }

    public float get_wait_at_handle(int index)
    {
        return handles[index].tim;
    }

    public Vector3 grab_parent_pos()
    {
        return transform.position;
    }

    public void move_handle(int index, Vector3 v)
    {
        spline_handle h = new spline_handle();
        h.handle = v;
        h.diam = handles[index].diam;
        h.tim = handles[index].tim;
        handles[index] = h;
    }

    public void set_wait_at_handle(int index, float t)
    {

        spline_handle h = new spline_handle();
        h.handle = handles[index].handle;
        h.diam = handles[index].diam;
        h.tim = t;
        handles[index] = h;
    }

    public void insert_handle(int index, Vector3 v)
    {
        spline_handle h = new spline_handle();
        h.handle = v;
        h.diam = 0.1f;
        h.tim = 0f;
        handles.Insert(index, h);
    }

    public void del_handle(int index)
    {
        if (handles.Count > 4)
            handles.RemoveAt(index);
    }

    public void add_path_user()
    {
        path_user.Add(null);
    }

    public void del_path_user(int index)
    {
        path_user.RemoveAt(index);
    }

    void precalc_spline_interpolation_factors(float pos_on_curve)
    {
        int interpolatable_handles_count = handles.Count - (spline_loop ? 2 : 3), current_point;
        current_point = Mathf.Min(Mathf.FloorToInt(pos_on_curve * interpolatable_handles_count), interpolatable_handles_count -1);
        moving_clone.u = pos_on_curve * interpolatable_handles_count - current_point;
        moving_clone.uu = moving_clone.u * moving_clone.u;
        moving_clone.uuu = moving_clone.uu * moving_clone.u;

        // Do not recalculate if no significative index has changed
        if (current_point == moving_clone.previous_current_point)
            return;
        
        moving_clone.previous_current_point = current_point;
        if (moving_clone.go_fwd)
            next_idx = (current_point + 2) % (handles.Count - 1);
        else
            next_idx = (current_point + 1) % (handles.Count - 1);
        if (next_idx == 0)
            next_idx = 1;

        Vector3 a;
        a = handles[current_point % handles.Count].handle;
        moving_clone.b = handles[(current_point + 1) % handles.Count].handle;
        Vector3 c;
        c = handles[(current_point + 2) % handles.Count].handle;
        Vector3 d;
        d = handles[(current_point + 3) % handles.Count].handle;

        moving_clone.factor1 = -a + 3 * moving_clone.b - 3 * c + d;
        moving_clone.factor2 = 2 * a - 5 * moving_clone.b + 4 * c - d;
        moving_clone.factor3 = c - a;
    }

    public Vector3 interp()
    {
        return 0.5f * (moving_clone.factor1 * moving_clone.uuu + moving_clone.factor2 * moving_clone.uu + moving_clone.factor3 * moving_clone.u + 2f * moving_clone.b);
    }

    public Vector3 interp(float t)
    {
        precalc_spline_interpolation_factors(t);
        return interp();
    }

    public Vector3 velocity()
    {
        return 1.5f * moving_clone.factor1 * moving_clone.uu + moving_clone.factor2 * moving_clone.u + 0.5f * moving_clone.factor3;
    }

    public Vector3 velocity(float t)
    {
        precalc_spline_interpolation_factors(t);
        return velocity();
    }

    // Use this for initialization
    void Start()
    {
        int head_bump_err_cpt;

        // Save ref to main camera
        main_cam = Camera.main;

        // Hide prefabs
        for (int i = 0; i < path_user.Count;i++)
            path_user[i].SetActive(false);

        // Create clones at start
        head_bump_err_cpt = 0;
        for (int i = 0; i< nb_clones_to_spawn; i++)
        {
            if (!create_path_user(UnityEngine.Random.value))
            {
                head_bump_err_cpt++;
                i--;
            }
            else
                head_bump_err_cpt = 0;

            if (head_bump_err_cpt == 30)
            { // Creation of a new clone not succeded since 30 tries
                Debug.Log("Clone creation failed.\nNo room for clone No" + i + " and followings....");
                break;
            }
        }
    }

    private bool create_path_user(float pos_on_path)
    {
        // Create a default cube if no prefab is specified by the user
        if (path_user.Count < 1)
        {
            path_user.Add(GameObject.CreatePrimitive(PrimitiveType.Cube));
            path_user[0].SetActive(false);
        }

        // Is there enough room to instantiate the clone ? (if a clone is too close to another clone, create_path_user()
	    // returns false and the caller retries at another position. After 30 failed retries in a row, creation stops)
        Vector3 new_clone_start_pos;
        new_clone_start_pos = transform.position + interp(pos_on_path);
        Vector3 res;
        for (int i = 0; i < moving_clones_list.Count; i++)
        {
            res = moving_clones_list[i].GO.transform.position;
	        if ((res - new_clone_start_pos).magnitude < min_clones_dist)
                return false;
        }

        moving_clone = new path_user_object();
        // Randomly select a model
        int r = (int) (UnityEngine.Random.value * path_user.Count);
        moving_clone.GO = (GameObject) Object.Instantiate(path_user[r], Vector3.zero, Quaternion.identity);
        moving_clone.GO.transform.parent = transform;
        // path_user_height will be used to raycast path_user elevation from path elevation so that path_user steps on ground
        if (moving_clone.GO.GetComponentInChildren<SkinnedMeshRenderer>())
            moving_clone.path_user_height = moving_clone.GO.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh.bounds.size.z;
        else if (moving_clone.GO.GetComponentInChildren<MeshFilter>())
            moving_clone.path_user_height = moving_clone.GO.GetComponentInChildren<MeshFilter>().sharedMesh.bounds.size.z;
        else
            moving_clone.path_user_height = 0.0f;
        moving_clone.pos_on_path = pos_on_path;
        moving_clone.curve_tangent_and_speed_compensator = Vector3.forward;
        moving_clone.previous_current_point = -1;
        moving_clone.GO.transform.position = new_clone_start_pos;
        moving_clones_list.Add(moving_clone);

        return true;
    }

    // Update is called once per frame
    void Update()
    {
        // For each clone
        for (int i = 0; i < moving_clones_list.Count; i++)
        {
            moving_clone = moving_clones_list[i];

            // No user = Do not process clone
            if (!moving_clone.GO)
                continue;

            // Clone too far ? Hide it !
            if (sqr_max_obj_view_distance > 0 && (moving_clone.GO.transform.position - main_cam.transform.position).sqrMagnitude >
                        sqr_max_obj_view_distance)
            {
                if (moving_clone.GO.activeSelf)
	            	moving_clone.GO.SetActive(false);
            }
            else if (!moving_clone.GO.activeSelf)
	            moving_clone.GO.SetActive(true);

            // If not looped spline (linear), detect ends and toggle the clone's direction
            if (!spline_loop)
            {
                if (pingpong)
                {
                    if ((moving_clone.pos_on_path) >= 1f && moving_clone.go_fwd)
                        moving_clone.go_fwd = false;
                    if ((moving_clone.pos_on_path) <= moving_clone.moving_step && !moving_clone.go_fwd)
                        moving_clone.go_fwd = true;
                }
                else
                {
                    moving_clone.go_fwd = true;
                    if (moving_clone.pos_on_path >= 1f)
                        moving_clone.pos_on_path = 0f;
                }
            }
            else // If looped spline, force the clone's direction to forward
            {
                moving_clone.go_fwd = true;
                if ((moving_clone.pos_on_path) >= 1f)
                    (moving_clone.pos_on_path) = 0f;
            }

            // Perform needed calculation if at least one of 2 following pos_on_curve has changed (current point and parameter)
            precalc_spline_interpolation_factors(moving_clone.pos_on_path);

            // Calc velocity in any case (velocity dependand on current index)
            if ((constant_speed) || (follow_spline_tangent))
            {
                moving_clone.curve_tangent_and_speed_compensator = velocity();
            }

            // Set position
            Vector3 clone_final_position = transform.position + path_user_displacement_from_curve + interp();
	        // Should object stick on ground ?
            if (keep_path_user_on_ground)
            {
                if (Physics.Raycast(clone_final_position + Vector3.up * moving_clone.path_user_height, -Vector3.up,
                            out ground_contact_point, 100.0f, ~(1 << 11)))
                    clone_final_position.y = ground_contact_point.point.y + path_user_displacement_from_curve.y;
            }
            moving_clone.GO.transform.position = clone_final_position;

            // Follow spline tangent ? Set orientation from tangent vector
            if (follow_spline_tangent)
            {
                Vector3 v;
                v = moving_clone.go_fwd ? moving_clone.curve_tangent_and_speed_compensator :
                             -moving_clone.curve_tangent_and_speed_compensator;
                if (moving_clone_always_vertical)
                    v.y = 0;

                moving_clone.GO.transform.LookAt(moving_clone.GO.transform.position + v);
            }

            // Compensate clone speed as function of spline approximated tangent instanteneous vector.
            // How many time until next step ? t to travel tangent module instanteneous distance at selected speed
            if (constant_speed)
                moving_clone.moving_step = moving_speed * Time.deltaTime / moving_clone.curve_tangent_and_speed_compensator.magnitude;
	        else
                moving_clone.moving_step = moving_speed * Time.deltaTime;

            // Go to next step
            if (moving_clone.go_fwd)
                moving_clone.pos_on_path += moving_clone.moving_step;
            else
                moving_clone.pos_on_path -= moving_clone.moving_step;
        }
    }
}
