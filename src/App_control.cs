/*
 * Coordinates app-wide state through public methods and GlobalMessenger broadcasts. On the first
 * Update it lets GlobalMessenger start. swap_triggers_state cycles the trigger display mode and
 * broadcasts the matching trigger state, icon state and a fading caption. freeze_player keeps a
 * count of freeze requests and broadcasts the player stuck mode from it. set_joy_on_left swaps
 * which joystick objects are active, and quit_app ends the application.
 */
using UnityEngine;
using UnityEngine.UI;


public class App_control : MonoBehaviour {
	public Button btn_menu;
	public Button btn_help;
	
	public Button btn_triggers_mode;

	public GameObject startup_pos_GO;
	
	bool global_messenger_started;
	
	/// <summary>
	/// The values 0, 1 and 2 also index triggers_modes_str, so the two orders must stay in step.
	/// </summary>
	private enum triggers_modes : int {discrete, all, off};
	
	/// <summary>
	/// Starts at 0 (discrete), and swap_triggers_state moves it discrete -&gt; all -&gt; off -&gt;
	/// discrete.
	/// </summary>
	int triggers_mode;
	string [] triggers_modes_str = {
			"Montrer les déclencheurs visés",
			"Montrer tous les déclencheurs",
			"Cacher tous les déclencheurs"};
	
	public GameObject[] GOS_for_left_joy;
	public GameObject[] GOS_for_right_joy;


	void Start () {
		
	}
	
	void Update () {
		// Deferred to the first Update, then guarded by the flag so the call is made once.
		if (!global_messenger_started) {
			GlobalMessenger.AllowGlobalMessengerToStart();
			global_messenger_started = true;
		}
	}

	
	public void swap_triggers_state() {
		// Example: from all (1) it moves to off (2), broadcasts false for both triggers and icons,
		// and the caption then shows entry 2.
		switch(triggers_mode) {
			case (int)triggers_modes.discrete:
				triggers_mode = (int)triggers_modes.all;
				GlobalMessenger.BroadcastMsg("set_triggers_state", true);
				GlobalMessenger.BroadcastMsg("set_icons_state", true);
				break;
			case (int)triggers_modes.all:
				triggers_mode = (int)triggers_modes.off;
				GlobalMessenger.BroadcastMsg("set_triggers_state", false);
				GlobalMessenger.BroadcastMsg("set_icons_state", false);
				break;
			case (int)triggers_modes.off:
				triggers_mode = (int)triggers_modes.discrete;
				GlobalMessenger.BroadcastMsg("set_triggers_state", true);
				GlobalMessenger.BroadcastMsg("set_icons_state", false);
				break;
		}
		// Indexed with the mode just entered, so the caption names the new mode, not the old one.
		GlobalMessenger.BroadcastMsg("show_fading_text", triggers_modes_str[triggers_mode]);
	}
	
	int freeze_count;
	/// <summary>
	/// Counts overlapping freeze requests: two true calls and one false leave the count at 1, so
	/// stuck mode stays true. False is broadcast only when the count returns to exactly 0.
	/// </summary>
	private void freeze_player(bool s) {
		if (s) freeze_count++; else freeze_count--;
		if (freeze_count == 0) {
			GlobalMessenger.BroadcastMsg("set_player_stuck_mode", false);
		} else {
			GlobalMessenger.BroadcastMsg("set_player_stuck_mode", true);
		}
	}
	
	/// <summary>
	/// true activates the left-joystick objects and hides the right ones, and false does the
	/// reverse.
	/// </summary>
	public void set_joy_on_left(bool p ) {
			if (p) {
				foreach (GameObject l in GOS_for_right_joy) 
					l.SetActive(false);
				foreach (GameObject l in GOS_for_left_joy)
					l.SetActive(true);
			} else {
				foreach (GameObject l in GOS_for_right_joy) 
						l.SetActive(true);
				foreach (GameObject l in GOS_for_left_joy)
						l.SetActive(false);	
			}
	}
	
	public void quit_app() {
		Application.Quit();
	}
	
}
