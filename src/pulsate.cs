using UnityEngine;

public class pulsate : MonoBehaviour {

	Vector3 initial_scale;
	public float pulse_per_seconds = 2.0f;
	public float pulsate_factor = 0.1f;
	
	// Use this for initialization
	void Start () {
		initial_scale = this.transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
		this.transform.localScale = initial_scale + Vector3.one * (1f + Mathf.Sin(Time.realtimeSinceStartup / (0.5f / Mathf.PI / pulse_per_seconds))) * pulsate_factor;
	
	}
}
