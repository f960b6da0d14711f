/*
 * Hides this object's direct children, and its own renderer and collider when it has a renderer
 * and always_show_parent is off, while the main camera is farther than fade_end, and shows them
 * again once it comes closer. Start records the position once, collects the direct children,
 * deactivates them and starts a repeating check through OnEnable. The etat flag holds the current
 * shown or hidden state so objects are switched only when the state changes. have_restarted forces
 * one switch after a start or re-enable. The position is never re-read, so moving the object later
 * does not change the measured distance.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class too_far_to_display : MonoBehaviour
{
	public float fade_start=40f;
	public float fade_end=100f;
	public float distance_vectorielle;
	public bool global_setup=true;
	public bool disable_gestion_distance=false;
	public bool also_set_whole_child_tree=false;
	public bool always_show_parent = false;

	bool etat= false;
	bool have_restarted= false;
	bool renderer_present = false;
	bool also_set_renderer;
	bool launched;
	Vector3 pos_objet;

	Vector3 distance_camera;
	Transform camera_transform;

    GameObject[] gosses;
	
	
	// Use this for initialization
	void Start ()
	{
		pos_objet = transform.position;
		if(GetComponent<Renderer>()==null)
		{
			renderer_present=false;
		}
		else
		{
			renderer_present=true;
		}
		
        Camera c = Camera.main;
        if (!c)
        {
            print("impossible de trouver la camera");
            // Without a main camera, launched stays false, so the check never starts and the
            // children are left as they are.
            return;
        }
        camera_transform = c.transform;
        Component[] enfants;
        int i;
        Transform t;

        // The array includes this object itself. The name test skips it, and it also skips any
        // child that happens to share the parent's name.
        enfants = GetComponentsInChildren<Transform>(true);
        i = 0;
        foreach(Component t1 in enfants)
        {
            if(gameObject.name != t1.gameObject.name)
            {
                t = t1.transform.parent;
                if (t == transform)
                {
                    i = i + 1;
                }
            }
        }

        gosses = new GameObject[i];

        i = 0;
        foreach (Component t1 in enfants)
        {
            if (gameObject.name != t1.gameObject.name)
            {
                t = t1.transform.parent;
                if (t == transform)
                {
                    gosses[i] = t1.gameObject;
                    // Children start hidden; the first check shows them again if the camera is
                    // near enough.
                    t1.gameObject.SetActive(false);
                    i = i + 1;
                }
            }
        }
        have_restarted = true;
        etat = false;

		if(renderer_present&&(!always_show_parent))
		{
			also_set_renderer=true;
		}
		
		launched=true;
		// Unity ran OnEnable before Start, while launched was still false, so it is called here to
		// start the loop.
		OnEnable();
		
	}


    // le timing très espacé réduit les coup de perf au minimum.
    void OnEnable()
    {
        if(launched==false)
        {
            return;
        }
        have_restarted = true;
		// Random.value*1.5f/2f lies in 0..0.75, so each object checks every 0.5 to 1.25 seconds,
		// which spreads the checks over different frames.
		StartCoroutine(slow_timed_update(0.5f+ Random.value*1.5f/2f));
    }

	IEnumerator slow_timed_update(float loop_period)
	{
		while(true)
		{
			gestion_distance();
			yield return new WaitForSeconds(loop_period);
		}
		
	}

    /// <summary>
    /// Changes fade_end only when global_setup is true; otherwise the inspector value stays.
    /// </summary>
    void setparam_FADE_END(float d)
    {
        if (global_setup)
        {
            fade_end = d;
        }
    }
    void gestion_distance()
    {
        Vector3 cp;
        cp = camera_transform.position;
        distance_camera.x = cp.x - pos_objet.x;
        distance_camera.y = cp.y - pos_objet.y;
        distance_camera.z = cp.z - pos_objet.z;
        // Squared distance, compared with fade_end squared, avoids a square root. For example,
        // with fade_end 100 the limit is 10000; a camera 120 units away gives 14400 and hides the
        // object.
        distance_vectorielle = (distance_camera.x * distance_camera.x)
        + (distance_camera.y * distance_camera.y) + (distance_camera.z * distance_camera.z);

        if (distance_vectorielle > (fade_end * fade_end))
        {
            if (etat || have_restarted)
            {
                if (also_set_renderer)
                {
                    GetComponent<Renderer>().enabled = false;
                    // The collider is switched too when there is one.
                    if (GetComponent<Collider>()) GetComponent<Collider>().enabled = false;
                }
                foreach (GameObject t1 in gosses)
                {
                    t1.SetActive(false);
                }
                etat = false;
                have_restarted = false;
            }
        }
        else
        {
            if ((etat == false) || (have_restarted))
            {
                if (also_set_renderer)
                {
                    GetComponent<Renderer>().enabled = true;
                    if (GetComponent<Collider>()) GetComponent<Collider>().enabled = true;
                }
                foreach (GameObject t1 in gosses)
                {
                    t1.SetActive(true);
                }
                etat = true;
                have_restarted = false;
            }
        }

    }
	
}
