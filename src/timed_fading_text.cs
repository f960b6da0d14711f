/*
 * Shows a caption received through show_fading_text at full opacity for wait_time seconds. It then
 * fades the alpha linearly over fade_time, and finally clears and disables the Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class timed_fading_text : MonoBehaviour {
	public float wait_time = 5f;
	public float fade_time = 3f;
	
	bool show;
	public Color guitext_color = Color.white;
	float show_time;
	public Text txt;
	
	void Start () {
	}
	
	//show a text fading out.
	void show_fading_text(string str) {
		// Resets the alpha and start time, so a new message that arrives during a fade restarts
		// the whole cycle.
		guitext_color.a = 1f;
		txt.color = guitext_color;
		txt.text = str;
		txt.enabled = true;
		show = true;
		show_time = Time.time;
	}
	
	//manage the timing for fading, hiding
	void Update () {
		if (show) {
			if (Time.time > show_time + wait_time) {
				// With wait 5 and fade 3, a message shown at t=0 has alpha 0.5 at t=6.5 and is
				// hidden after t=8.
				guitext_color.a = Mathf.Lerp( 1f , 0f , (Time.time - (show_time + wait_time))/ fade_time);
				txt.color = guitext_color;

				if (Time.time > show_time + wait_time + fade_time) {
					txt.text = string.Empty;
					txt.enabled = false;
					show = false;
				}
			}
		}
	}
}
