/*
 * Every msg_deltatime seconds, logs the leftover timer value and moves GO_for_error to the world
 * origin.
 */
using UnityEngine;

public class debug_messages : MonoBehaviour {

	public GameObject GO_for_error;
	private float time = 0;
	public float msg_deltatime = 3f;
	private Vector3 nada = Vector3.zero;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time > msg_deltatime) {
			// Subtracting the period instead of resetting to zero keeps the interval from
			// drifting.
			time -= msg_deltatime;
			Debug.Log ("plop =" + time);
			GO_for_error.transform.position = nada;
		}
	}
}
