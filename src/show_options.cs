/*
 * Draws an immediate-mode settings panel placed inside this object's RectTransform. It covers fog
 * on/off with start and end sliders, a joystick side choice on mobile platforms, and off/on grids
 * for water reflections, sun flare, anti-aliasing and shadows. Reflections, sun flare and joystick
 * side are broadcast through GlobalMessenger only when the selection changes. Fog, anti-aliasing
 * and shadows are applied directly. Shadow modes captured at Start are restored when shadows are
 * turned back on.
 */
using UnityEngine;

public class show_options : MonoBehaviour {
	public GUISkin skin_to_use;
	
	public float marge_superieure;
	public float marges_laterales;

	/// <summary>
	/// Selection indices for the grids: 0 is Off and 1 is On; for joy_on_left, 0 is Gauche (left)
	/// and 1 is Droite (right).
	/// </summary>
	public int mode_reflets = 1;
	public int mode_sun_flare=1;
	public int joy_on_left;
	
	public Light[] LightsWithShadows;
	/// <summary>
	/// Matched to LightsWithShadows by index and sized from that array at Start.
	/// </summary>
	LightShadows[] InitialLightsShadowMode;
	
	bool ShadowsEnabled = true;
	
	void Start () {
		InitialLightsShadowMode = new LightShadows[LightsWithShadows.Length];
		for(int i=0;i<LightsWithShadows.Length;i++) {
			InitialLightsShadowMode[i] = LightsWithShadows[i].shadows;
		} 
	}
	
	
	void draw_settings() {
		string[] off_on_items = new string[]{"Off", "On"};
		string[] gauche_droite_items = new string[]{"Gauche", "Droite"};
		
		GUI.BeginGroup(new Rect(10,20,170, 60) , string.Empty, "box");
		string fog_mode_text = (RenderSettings.fog) ? Mathf.Round(RenderSettings.fogStartDistance) + "-" + Mathf.Round(RenderSettings.fogEndDistance) + "m" : "Inactif";
		RenderSettings.fog = GUI.Toggle(new Rect(10,0,140,22) , RenderSettings.fog , " Brouillard: " + fog_mode_text);
		if (RenderSettings.fog) {
			RenderSettings.fogStartDistance = my_slider(new Rect(10,25, 120 , 20) , RenderSettings.fogStartDistance , 0f , 1000f , 1f);
			RenderSettings.fogEndDistance = my_slider(new Rect(10,40, 120 , 20) , RenderSettings.fogEndDistance , 0f , 1000f , 1f);
			// Keeps start no greater than end: dragging end to 200 while start is 300 sets start
			// to 200.
			if (RenderSettings.fogEndDistance <= RenderSettings.fogStartDistance) RenderSettings.fogStartDistance = RenderSettings.fogEndDistance;
		}
		GUI.EndGroup();

		int tmp;
		//Version mobile ou version pc avec le mode emulation de smartphone
		if (Application.isMobilePlatform) {
			GUI.BeginGroup(new Rect(10 , 80 , 170 , 50) , string.Empty , "box");
			GUI.Label(new Rect(10,5,200,22) , "Position du joystick : ");
			// tmp keeps the previous value so the broadcast happens only on a real change, not on
			// every OnGUI pass.
			tmp = joy_on_left;
			joy_on_left = GUI.SelectionGrid(new Rect(10,25,134,20) , joy_on_left , gauche_droite_items , 2);
			if (tmp != joy_on_left)
				GlobalMessenger.BroadcastMsg("set_joy_on_left" , (joy_on_left==0)?true:false);
			GUI.EndGroup();
		}
	

		GUI.BeginGroup(new Rect(10,130,170, 170) , string.Empty , "box");
		float start_x=10f;
		float start_y=5f;
		float space_line_1=18f;
		float space_line_2 = space_line_1 + 24f;
		
		GUI.Label(new Rect(start_x,start_y,200,22) , " Reflets de l'eau");
		tmp = mode_reflets;
		mode_reflets = GUI.SelectionGrid(new Rect(start_x - 2f,start_y + space_line_1,134,18) , mode_reflets , off_on_items, 2);
		if (tmp!=mode_reflets)
			GlobalMessenger.BroadcastMsg("set_ocean_mirror" , (mode_reflets == 0) ? false : true);
		start_y+= space_line_2;
		GUI.Label(new Rect(start_x,start_y, 200 , 22) , "Eblouissement du soleil");
		tmp = mode_sun_flare;
		mode_sun_flare = GUI.SelectionGrid(new Rect(start_x - 2f , start_y + space_line_1 , 134 , 18) , mode_sun_flare, off_on_items , 2);
		if (tmp != mode_sun_flare)
			GlobalMessenger.BroadcastMsg("set_sun_flare_mode" , (mode_sun_flare==0) ? false : true);
		start_y += space_line_2;
		GUI.Label(new Rect(start_x,start_y,200,42) , "Anti-aliasing");
		// Any non-zero level shows as On, and On always writes 4 samples, so a different starting
		// level becomes 4 on the first pass.
		tmp = (QualitySettings.antiAliasing == 0) ? 0 : 1;
		tmp = GUI.SelectionGrid(new Rect(start_x-2f,start_y + space_line_1,134,18) , tmp , off_on_items , 2);
		QualitySettings.antiAliasing = (tmp==0) ? 0 : 4;
		start_y += space_line_2;
		
		GUI.Label(new Rect(start_x,start_y,200,42) , "Ombres");
		// Compared with tmp below so the lights are rewritten only on the pass where the choice
		// changes.
		int tmp2 = (!ShadowsEnabled) ? 0 : 1;
		tmp = GUI.SelectionGrid(new Rect(start_x-2f,start_y + space_line_1,134,18) , tmp2 , off_on_items , 2);
		ShadowsEnabled = (tmp==0) ? false : true;
		if (tmp!=tmp2) {
			for(int i=0;i<LightsWithShadows.Length;i++) {
				if (ShadowsEnabled) 
					LightsWithShadows[i].shadows = InitialLightsShadowMode[i];
				else 
					LightsWithShadows[i].shadows = LightShadows.None;
			}
		}
		
		GUI.EndGroup();
		
	}
	
	/// <summary>
	/// Slider with - and + buttons 18 wide at each end, and the slider takes the width between
	/// them. With increment 1 on 0-1000, - from 0.5 gives mini (0), and + from 999.5 gives maxi
	/// (1000).
	/// </summary>
	float my_slider(Rect r , float var, float mini, float maxi , float increment) {
		float l_btn = 18f;
		float h_btn = 12f;
		
		
		// The value is clamped before display, so an out-of-range setting is pulled into range on
		// its first draw.
		float new_var = GUI.HorizontalSlider(new Rect(r.x + l_btn , r.y , r.width - l_btn*2f , r.height) , Mathf.Clamp(var , mini , maxi) , mini , maxi);
		if (GUI.Button(new Rect(r.x,r.y,l_btn,h_btn) , "-")) 
			new_var = (new_var >= increment) ? new_var-increment : mini;			
		if (GUI.Button(new Rect(r.x + (r.width - l_btn),r.y,l_btn,h_btn) , "+"))
			new_var = (new_var+increment < maxi) ? new_var+increment : maxi;
			
		return new_var;	
	}
	
	void OnGUI () {
		RectTransform r = this.transform.gameObject.GetComponent<RectTransform>();
		Rect new_r = r.rect;
		// GUI space has y pointing down, so y is flipped from the transform's screen position by
		// Screen.height. The side margin shifts x by half and narrows the width by twice its
		// value.
		new_r.x = this.transform.position.x + marges_laterales /2f;
		new_r.y = Screen.height - this.transform.position.y + marge_superieure;
		new_r.width -= marges_laterales*2f;
		GUI.skin = skin_to_use;
		GUILayout.BeginArea(new_r);
		draw_settings();
		GUILayout.EndArea();
	}
}
