using UnityEngine;
public class infinite_billboard: MonoBehaviour {
    public Transform tracker_obj;
	public Transform obj_to_track;
	
	public float billboard_distance;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    transform.position = tracker_obj.position;
	    transform.LookAt(obj_to_track);
	    transform.position = tracker_obj.position + transform.forward * billboard_distance;
	}
}
