/*
 * Marks scene objects as interactive and handles what happens when the main camera looks at or
 * clicks them. The ray is cast from the main camera only when the camera has not moved since the
 * last frame. Update records what the ray hit and sets the draw flags. OnGUI reads those flags to
 * show the title box and icons, to switch the look-at object on or off, and to slide the window in
 * or out, and draw_trigger_content fills the window with a scrollable image. A click starts
 * grab_content_texture, which replaces the not_found placeholder once a texture is ready.
 */
using UnityEngine;
using System.Collections;

public class scene_interaction_obj : MonoBehaviour
{
	public	float		activation_distance; // can be set to 0 for infinite
	public	string		titre;
	public 	string		url;
	public  Texture2D[]	icones;
	public  Texture2D	content;
	public	GameObject	activate_on_lookat;
	public 	GameObject[]	enable_on_click;
	public 	GameObject[]	disable_on_click;
}

public class scene_interaction_script : MonoBehaviour
{
	public	LayerMask	InteractingLayers = -1;
	private	bool		triggers_enabled = true;
	private	bool		icons_enabled = true;
	/// <summary>
	/// Camera position from the previous frame; Update treats an exact match as the camera standing
	/// still.
	/// </summary>
	private	Vector3		previous_pos = Vector3.one;
	
    bool		draw_trigger_gui;
    bool		draw_trigger_icon;
    bool		draw_infobox_gui;
    RaycastHit	hit;
    string		hit_trigger_title;
	Texture2D[]	hit_trigger_icon;
	Texture2D	hit_trigger_content;
	GameObject	hit_trigger_GO_to_show;
	GameObject	previously_showed_GO_on_lookat;
	Texture2D	loaded_texture;
	public Texture2D	not_found;
	
	WWW			www;
	public float	scroll_speed = 20;
	public float	scroll_accel = 0.1f;
    Vector2		scroll_pos;
	Vector2		content_pos;

	public	Vector2	start_win_pos = new Vector2(-540,10);
	public	Vector2	end_win_pos = new Vector2(10,10);
	public	float	time_taken_for_window_to_appear = 3; // seconds
    float		appear_time;
    bool		window_active;
	
	// Taille de la fenetre + marges
	public int	largeur_fenetre = 540;
	public int	hauteur_fenetre = 480;
	public int	marge = 1;
	public int	icon_size_x = 64;
	public int	icon_size_y = 64;

	/// <summary>
	/// Start recomputes this as marge * 2, so with marge = 1 the window content is inset 2 pixels
	/// in total across its width.
	/// </summary>
	float		dual_marge = 4; // marge*2 + some
	float		hauteur_titre_fenetre = 20;

	public	GUISkin skin_to_use;

	void Start()
    {
	dual_marge = marge * 2;
	// Every download writes into this one texture, so a new download overwrites the image from the
	// previous one.
	loaded_texture = new Texture2D(512,512);
    }

	void set_triggers_state(
  bool s)
{
    triggers_enabled = s;
}

	void set_icons_state(
  bool s)
{
    icons_enabled = s;
}


/// <summary>
/// Prefers the url when it is non-empty: it waits for the download, then points hit_trigger_content
/// at the shared loaded_texture, or keeps not_found when the download fails. Otherwise it uses the
/// object's own content texture, and if that is also absent the not_found texture set before the
/// call stays.
/// </summary>
IEnumerator grab_content_texture(GameObject hit_GO)
{
	scene_interaction_obj trigger = hit_GO.GetComponent<scene_interaction_obj> ();
	if (trigger.url != string.Empty) {
		www = new WWW (trigger.url);
		yield return www;
		if (string.IsNullOrEmpty(www.error)) {
			hit_trigger_content = loaded_texture;
			www.LoadImageIntoTexture (loaded_texture);
		}
		www = null;
	} else {
		if (trigger.content != null) {
			hit_trigger_content = trigger.content;
		}
	}
}


    void Update()
    {
		//not moving (try stopping headbob)
		if (previous_pos == Camera.main.transform.position && triggers_enabled) {
			// These flags are cleared on every still frame, so they stay set only while the ray
			// keeps hitting a qualifying object.
			draw_infobox_gui = false;
			draw_trigger_icon = false;
			// While the window is open or still sliding out (window_active), no ray is cast, so a
			// click cannot reopen it.
			if (!draw_trigger_gui) {
				if (!window_active) {
					Vector3 direction = Camera.main.transform.TransformDirection (Vector3.forward);
					if (Physics.Raycast (Camera.main.transform.position, direction, out hit, 300, InteractingLayers)) {
						if (hit.collider.gameObject.GetComponent<scene_interaction_obj> () != null) {
							hit_trigger_title = hit.collider.gameObject.GetComponent<scene_interaction_obj> ().titre;
							float activ_dist = hit.collider.gameObject.GetComponent<scene_interaction_obj> ().activation_distance;
							if (hit_trigger_title != null) {
								// A value of 0 means any distance up to the 300-unit ray length.
								// With activ_dist 5, a hit at 7 units shows nothing.
								if (activ_dist == 0 || activ_dist >= hit.distance) {
									hit_trigger_icon = hit.collider.gameObject.GetComponent<scene_interaction_obj> ().icones;
									draw_trigger_icon = true;
									draw_infobox_gui = true;
									hit_trigger_GO_to_show = hit.collider.gameObject.GetComponent<scene_interaction_obj> ().activate_on_lookat;
										
									if (Input.GetMouseButtonDown (0)) {
										//enable window on click
										if (hit.collider.gameObject.GetComponent<scene_interaction_obj> ().content != null || hit.collider.gameObject.GetComponent<scene_interaction_obj> ().url != string.Empty) {
											BroadcastMessage ("allow_rain_change", false, SendMessageOptions.DontRequireReceiver);

											draw_trigger_gui = true;

											// The placeholder is shown until the coroutine assigns
											// the real texture.
											hit_trigger_content = not_found;
											// A slower download for a previous window must not overwrite this one.
											StopAllCoroutines ();
											StartCoroutine (grab_content_texture (hit.collider.gameObject));
											scroll_pos = Vector2.zero;
											content_pos = scroll_pos;
											// Starts the slide-in timer that OnGUI uses for its
											// interpolation.
											appear_time = Time.time;
										}
										//enable object
										if (hit.collider.gameObject.GetComponent<scene_interaction_obj> ().enable_on_click != null) {
											foreach (GameObject go in hit.collider.gameObject.GetComponent<scene_interaction_obj> ().enable_on_click) {
												go.SetActive (true);
											}
										}
										//disable object
										if (hit.collider.gameObject.GetComponent<scene_interaction_obj> ().disable_on_click != null) {
											foreach (GameObject go in hit.collider.gameObject.GetComponent<scene_interaction_obj> ().disable_on_click) {
												go.SetActive (false);
											}
										}
									}
								}
							}
						}
					}
				}
			}
		} else {
			// Resets the timer on the frame the window closes so the slide-out starts from this
			// moment. Later moving frames skip this, because draw_trigger_gui is already false.
			if (draw_trigger_gui) {
				appear_time = Time.time;
			}
			draw_trigger_icon = false;
			draw_trigger_gui = false;
			draw_infobox_gui = false;
		}
		previous_pos = Camera.main.transform.position;
	}


	void OnGUI() 
	{
	GUI.skin = skin_to_use;

		if (draw_infobox_gui) {
			Vector2 taille_texte = GUI.skin.GetStyle ("MyTriggerInfo").CalcSize (new GUIContent (hit_trigger_title));
			GUI.Box (new Rect (Screen.width / 2 + 30, Screen.height / 2 - 13, taille_texte.x + 20, taille_texte.y), hit_trigger_title, GUI.skin.GetStyle ("MyTriggerInfo"));
			//activate object
			if (previously_showed_GO_on_lookat == null) {
				if (hit_trigger_GO_to_show != null && previously_showed_GO_on_lookat != hit_trigger_GO_to_show) {
					hit_trigger_GO_to_show.SetActive (true);
					previously_showed_GO_on_lookat = hit_trigger_GO_to_show;
				}
			} else {
				if (hit_trigger_GO_to_show != previously_showed_GO_on_lookat) {
					previously_showed_GO_on_lookat.SetActive (false);
					previously_showed_GO_on_lookat = null;
				}
			}
		} else {
			//disable object
			if (previously_showed_GO_on_lookat != null) {
				previously_showed_GO_on_lookat.SetActive (false);
				previously_showed_GO_on_lookat = null;
			}
		}

		if (draw_trigger_gui) {
			// Mathf.Lerp clamps elapsed/duration to 0..1. For example, from -540 to 10 over 3 s,
			// after 1.5 s x = -265.
			int moving_win_pos_x = (int)Mathf.Lerp(start_win_pos.x,end_win_pos.x,(Time.time-appear_time)/time_taken_for_window_to_appear);
			int moving_win_pos_y = (int)Mathf.Lerp(start_win_pos.y,end_win_pos.y,(Time.time-appear_time)/time_taken_for_window_to_appear);

			GUI.Window (999, new Rect (moving_win_pos_x, moving_win_pos_y, largeur_fenetre, hauteur_fenetre), draw_trigger_content, hit_trigger_title);
			// The cast to int makes x equal the end position exactly once t reaches 1. Once
			// window_active is set, Update stops raycasting.
			if (moving_win_pos_x == end_win_pos.x) {
				window_active = true;
			}
		} else {
			if (window_active == true) {
				// The slide-out runs the same interpolation backwards from the time set in Update.
				// Reaching start_win_pos.x clears window_active and re-enables raycasts.
				int moving_win_pos_x = (int)Mathf.Lerp(end_win_pos.x,start_win_pos.x,(Time.time-appear_time)/time_taken_for_window_to_appear);
				int moving_win_pos_y = (int)Mathf.Lerp(end_win_pos.y,start_win_pos.y,(Time.time-appear_time)/time_taken_for_window_to_appear);
				
				GUI.Window (999, new Rect (moving_win_pos_x, moving_win_pos_y, largeur_fenetre, hauteur_fenetre), draw_trigger_content, hit_trigger_title);
				if (moving_win_pos_x == start_win_pos.x) {
					window_active = false;
				}
			}
		}

		if (draw_trigger_icon && icons_enabled) {
			for (int i = 0; i < hit_trigger_icon.Length; i++) {
				// Icons sit in a row below the title box, each icon_size_x + 10 apart: 64-pixel
				// icons start at centre+30, +104 and +178.
				GUI.Label (new Rect (Screen.width / 2 + 30 + i * (icon_size_x + 10), Screen.height / 2 + 23, icon_size_x, icon_size_y), hit_trigger_icon [i]);
			}
		}
	}

    void draw_trigger_content(int windowID)
    {
		// With the defaults this is 540 - 2 = 538 pixels.
		int largeur_effective = (int)(largeur_fenetre-dual_marge);
		
		Rect scrollview_size = new Rect(0, 0, largeur_effective, hit_trigger_content.height);

		float scroll = Input.GetAxis("Mouse ScrollWheel")*scroll_speed;
		scroll_pos.y -= scroll;
		// The upper limit is the image height minus (window height - 30). A 1000-pixel image in a
		// 480-pixel window can scroll at most 550.
		if (scroll_pos.y > hit_trigger_content.height-(hauteur_fenetre -30)) scroll_pos.y = hit_trigger_content.height-(hauteur_fenetre -30);
		if (scroll_pos.y < 0) scroll_pos.y = 0;
		
		// Each GUI call moves content_pos by scroll_accel of the remaining gap. Going from 0
		// toward 100 at 0.1 gives 10, then 19, and it snaps to the target once within 1 pixel.
		Vector2 eased_pos =  new Vector2(content_pos.x, Mathf.Lerp(content_pos.y , scroll_pos.y, scroll_accel));
		if (Mathf.Abs (eased_pos.y - scroll_pos.y) < 1.0f)
			eased_pos = scroll_pos;
		
		// With the defaults the view is at (1, 21) and measures 538 by 454 (480 - 2 - 20 - 4).
		content_pos = my_GUI_scripts.BeginScrollView(new Rect(marge, marge+hauteur_titre_fenetre,largeur_fenetre-dual_marge,hauteur_fenetre-dual_marge-hauteur_titre_fenetre-4),eased_pos, scrollview_size, false, false);

		GUI.DrawTexture(new Rect(0,0, largeur_effective,hit_trigger_content.height),hit_trigger_content, ScaleMode.ScaleToFit);
		my_GUI_scripts.EndScrollView();
    }

	/// <summary>
	/// Editor-only aid that draws a red one-unit ray along the main camera's forward direction.
	/// </summary>
	void OnDrawGizmos() 
	{
		if (Camera.main == null) {
			return;
		}
		Vector3 direction = Camera.main.transform.TransformDirection(Vector3.forward);
    	Gizmos.color = Color.red;
    	Gizmos.DrawRay(Camera.main.transform.position, direction);
	}
}
