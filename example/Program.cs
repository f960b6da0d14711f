// The start: does the host's part on the engine stand-in. It builds a small scene from the game's
// components, holds P to move the time of day, presses the triggers-mode button once, prints each
// second what the scene shows, and quits through App_control.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static void Main()
	{
		GameObject control = new GameObject("_App_and_UI_control");
		App_control app = control.AddComponent<App_control>();
		global_settings_script settings = control.AddComponent<global_settings_script>();
		Text text = control.AddComponent<Text>();
		control.AddComponent<timed_fading_text>().txt = text;

		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Mouse_look>();

		GameObject sun = new GameObject("Sun");
		jour_nuit cycle = sun.AddComponent<jour_nuit>();
		cycle.light_soleil = Child(sun, "Sun light");
		cycle.light_lune = Child(sun, "Moon light");
		cycle.ambient_etoiles = new Color(0.05f, 0.05f, 0.1f);
		cycle.courbe_spread_fog = new AnimationCurve(new Keyframe(0f, 0.3f), new Keyframe(12f, 1f), new Keyframe(24f, 0.3f));
		cycle.skybox_0_6 = new Material { name = "skybox night" };
		cycle.skybox_6_12 = new Material { name = "skybox morning" };
		cycle.skybox_12_17 = new Material { name = "skybox day" };
		cycle.skybox_17_24 = new Material { name = "skybox evening" };

		// One frame first, which runs Start on every enabled component added above, so the screen
		// and quality line reports what those Starts left.
		Host.Frame();
		Console.WriteLine("screen " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? " fullscreen" : " windowed") + ", quality " + QualitySettings.GetQualityLevel());
		// The key stays held through all eight one-second runs, 480 frames at 1/60 s, until it is
		// released after the loop.
		Input.SetKey(KeyCode.P, true);
		for (int second = 1; second <= 8; second++)
		{
			Host.Run(1f);
			Show(second, settings, cycle, text);
		}
		Input.SetKey(KeyCode.P, false);
		app.swap_triggers_state();
		Host.Run(1f);
		Show(9, settings, cycle, text);
		// Host.Run stops at the first frame after Application.quitRequested is set, so the time
		// printed shows when the quit request took effect, not ten seconds on.
		app.quit_app();
		Host.Run(10f);
		Console.WriteLine("quit: " + Application.quitRequested + " at " + Time.time.ToString("F1") + " s");
	}

	/// <summary>
	/// The light sits on its own object parented under the given one, so it shows up among that
	/// object's children and is destroyed along with it.
	/// </summary>
	static Light Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go.AddComponent<Light>();
	}

	static void Show(int second, global_settings_script settings, jour_nuit cycle, Text text)
	{
		// time_of_day is read as hours: 13.5 gives 810 minutes, printed as 13h30.
		int minutes = (int)Math.Round(settings.time_of_day * 60f);
		// A null or destroyed skybox prints as none, through Object's conversion to bool.
		Console.WriteLine(second + " s: " + (minutes / 60) + "h" + (minutes % 60).ToString("00")
			+ "  sun " + cycle.light_soleil.intensity.ToString("F2") + "  moon " + cycle.light_lune.intensity.ToString("F2")
			+ "  ambient " + RenderSettings.ambientLight.r.ToString("F2")
			+ "  sky " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none")
			+ "  text \"" + text.text + "\"");
	}
}
