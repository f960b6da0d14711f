/*
 * Runs xUnit tests against a built program started as a child process and against small scenes
 * made with the Scene, Host and Input helpers. Scene tests call Scene.New(), add objects and
 * components, step frames with a chosen delta time, then assert on component fields,
 * RenderSettings or recorded messages. Sky builds the shared day/night setup used by J12 and J13,
 * with the hour set on the "_App_and_UI_control" settings object.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Xunit;
using Debug = UnityEngine.Debug;

public class WorldJobsTests
{
	/// <summary>
	/// Launches "dotnet Example.dll" with the given arguments from the test base directory and
	/// returns everything it printed to standard output.
	/// </summary>
	static string Start(string arguments)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "Example.dll " + arguments) { RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
		using (Process p = Process.Start(start))
		{
			// Stdout is read to the end before WaitForExit, so the child cannot stall on a full
			// redirected output pipe while the test waits for it.
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void J11_launch_arguments_apply_an_index_out_of_range_changes_nothing_and_a_quality_out_of_range_keeps_the_level()
	{
		// Each argument triple is checked against the screen and quality line the program prints
		// for it.
		Assert.Contains("screen 1280x1024 windowed, quality 2", Start("0 3 2"));
		Assert.Contains("screen 1024x768 windowed, quality 0", Start("0 7 2"));
		Assert.Contains("screen 800x600 windowed, quality 0", Start("0 1 9"));
	}

	[Fact]
	public void J11_start_hides_the_first_move_object_and_keys_move_the_time_of_day_with_wrapping()
	{
		Scene.New();
		global_settings_script settings = Scene.Add<global_settings_script>("_App_and_UI_control");
		GameObject splash = settings.GoToDisableAtFirstMove = new GameObject("splash");
		// Starting just below 24 makes the first forward step cross midnight.
		settings.time_of_day = 23.99f;
		Host.Frame();
		Assert.True(RenderSettings.fog);
		Assert.False(splash.activeSelf);

		Input.SetKey(KeyCode.P, true);
		Host.Frame();
		// Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
		// detect.
		Assert.True(splash == null);
		// One frame with P held adds about 0.0167 hours: 23.99 + 0.0167 = 24.0067, which wraps to
		// 0.0067.
		Assert.Equal(0.0067f, settings.time_of_day, 3);
		Input.SetKey(KeyCode.P, false);
		Input.SetKey(KeyCode.KeypadMinus, true);
		Scene.Frames(2);
		// Two frames with KeypadMinus take about 0.0334 hours off: 0.0067 - 0.0334 = -0.0267,
		// which wraps to 23.9733.
		Assert.Equal(23.9733f, settings.time_of_day, 3);
	}

	static jour_nuit Sky(float hour)
	{
		Scene.New();
		Scene.Add<global_settings_script>("_App_and_UI_control").time_of_day = hour;
		jour_nuit sky = Scene.Add<jour_nuit>("sun");
		sky.light_soleil = Scene.Add<Light>("soleil");
		sky.light_lune = Scene.Add<Light>("lune");
		// Both curves are flat. The 0.5 and 0.25 they hold are the fog colour and tint alpha J12
		// expects back.
		sky.courbe_spread_fog = new AnimationCurve(new Keyframe(0f, 0.5f));
		sky.fondu_jour_soir = new AnimationCurve(new Keyframe(0f, 0.25f));
		// There is one skybox per hour band, and the test asserts which of them becomes
		// RenderSettings.skybox.
		sky.skybox_0_6 = new Material(); sky.skybox_6_12 = new Material();
		sky.skybox_12_17 = new Material(); sky.skybox_17_24 = new Material();
		return sky;
	}

	[Fact]
	public void J12_every_half_second_the_lights_ambient_fog_azimuth_and_skybox_follow_the_hour()
	{
		jour_nuit sky = Sky(12f);
		// Five 0.1 s frames produce no update yet. The sixth frame below triggers the first one.
		Scene.Frames(5, 0.1f);
		Assert.Null(RenderSettings.skybox);
		Host.Frame(0.1f);
		Assert.True(sky.light_soleil.gameObject.activeSelf);
		Assert.False(sky.light_lune.gameObject.activeSelf);
		Assert.Equal(1f, sky.light_soleil.intensity, 4);
		Assert.Equal(new Color(1f, 1f, 1f), RenderSettings.ambientLight);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f), RenderSettings.fogColor);
		// At hour 12 the sun's z rotation is expected at 180 degrees.
		Assert.Equal(180f, sky.transform.eulerAngles.z, 3);
		Assert.Same(sky.skybox_12_17, RenderSettings.skybox);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), sky.skybox_12_17.GetColor("_Tint"));

		GameObject.Find("_App_and_UI_control").GetComponent<global_settings_script>().time_of_day = 22f;
		Scene.Frames(5, 0.1f);
		Assert.False(sky.light_soleil.gameObject.activeSelf);
		// At 22h the sun light is off and the moon is at 0.990 intensity after the next update.
		Assert.Equal(0.990f, sky.light_lune.intensity, 3);
		Assert.Same(sky.skybox_17_24, RenderSettings.skybox);
	}

	[Fact]
	public void J13_night_notice_goes_once_each_way_when_the_ambient_light_crosses_the_limit()
	{
		jour_nuit sky = Sky(2f);
		sky.intensite_lune_zenith = 0.1f;
		nightNday_setter setter = Scene.Add<nightNday_setter>("setter");
		Recorder listener = Scene.Add<Recorder>("listener");
		setter.objects_to_call = new[] { listener.gameObject };
		// Ten 0.1 s frames at hour 2, then ten more at noon. The listener must receive exactly one
		// notice from each run, in this order.
		Scene.Frames(10, 0.1f);
		GameObject.Find("_App_and_UI_control").GetComponent<global_settings_script>().time_of_day = 12f;
		Scene.Frames(10, 0.1f);
		Assert.Equal(new[] { "say_we_are_at_night:False", "say_we_are_at_night:True" }, listener.got);
	}

	[Fact]
	public void J22_inside_eases_the_colour_and_hides_renderer_and_collider()
	{
		Scene.New();
		GameObject house = GameObject.CreatePrimitive(PrimitiveType.Cube);
		change_mat_when_inside tint = house.AddComponent<change_mat_when_inside>();
		tint.mat = house.GetComponent<Renderer>().sharedMaterial;
		tint.ColorWhenIn = Color.red;
		tint.ColorWhenOut = Color.blue;
		house.AddComponent<disable_when_inside>();
		// Two hundred frames let the colour settle fully on ColorWhenOut before going inside.
		Scene.Frames(200, 0.1f);
		Assert.Equal(Color.blue, tint.mat.color);
		house.BroadcastMessage("say_we_are_inside", true);
		Scene.Frames(10, 0.05f);
		// After 0.5 s inside, the red channel has eased from blue's 0 to about 0.40, not straight
		// to red.
		Assert.Equal(0.40f, tint.mat.color.r, 2);
		Assert.False(house.GetComponent<Renderer>().enabled);
		Assert.False(house.GetComponent<Collider>().enabled);
		house.BroadcastMessage("say_we_are_inside", false);
		Scene.Frames(200, 0.1f);
		Assert.Equal(Color.blue, tint.mat.color);
		Assert.True(house.GetComponent<Renderer>().enabled && house.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void J23_children_renderer_and_collider_if_any_hide_beyond_fade_end_and_show_nearer()
	{
		Scene.New();
		GameObject cam = Scene.MainCamera(new Vector3(0f, 0f, 120f));
		GameObject house = GameObject.CreatePrimitive(PrimitiveType.Cube);
		too_far_to_display far = house.AddComponent<too_far_to_display>();
		GameObject door = new GameObject("door");
		door.transform.parent = house.transform;
		// The sign has a renderer but no collider, which covers the case where a collider is
		// absent.
		GameObject sign = new GameObject("sign", typeof(MeshRenderer), typeof(too_far_to_display));
		GameObject post = new GameObject("post");
		post.transform.parent = sign.transform;
		Scene.Frames(2);
		// With the camera 120 units away, the child objects are inactive and the renderer and
		// collider are disabled.
		Assert.False(door.activeSelf || house.GetComponent<Renderer>().enabled || house.GetComponent<Collider>().enabled);
		Assert.False(post.activeSelf || sign.GetComponent<Renderer>().enabled);
		cam.transform.position = new Vector3(0f, 0f, 90f);
		// After the camera moves to 90 units, two 1.3 s frames are enough for everything to show
		// again.
		Scene.Frames(2, 1.3f);
		Assert.True(door.activeSelf && house.GetComponent<Renderer>().enabled && house.GetComponent<Collider>().enabled);
		Assert.True(post.activeSelf && sign.GetComponent<Renderer>().enabled);

		house.SendMessage("setparam_FADE_END", 50f);
		Assert.Equal(50f, far.fade_end);
		// Once global_setup is false, setparam_FADE_END no longer changes fade_end.
		far.global_setup = false;
		house.SendMessage("setparam_FADE_END", 70f);
		Assert.Equal(50f, far.fade_end);
	}

	[Fact]
	public void J31_probe_follows_the_camera_mirrored_and_renders_each_frame()
	{
		Scene.New();
		Scene.MainCamera(new Vector3(1f, 2f, 3f));
		GameObject probe = new GameObject("probe", typeof(ReflectionProbe), typeof(refl_prob));
		Scene.Frames(3);
		// The probe copies the camera position with y negated, giving (1, -2, 3).
		Assert.Equal(new Vector3(1f, -2f, 3f), probe.transform.position);
		Assert.Equal(3, probe.GetComponent<ReflectionProbe>().renderCount);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, 0)]
	[InlineData(RuntimePlatform.LinuxPlayer, 1)]
	[InlineData(RuntimePlatform.WebGLPlayer, 2)]
	public void J33_only_the_running_platforms_objects_are_activated(RuntimePlatform platform, int shown)
	{
		Scene.New();
		Application.SetPlatform(platform);
		Platforms platforms = Scene.Add<Platforms>("platforms");
		GameObject[] lists = { new GameObject("mobile"), new GameObject("standalone"), new GameObject("webgl") };
		foreach (GameObject go in lists) go.SetActive(false);
		platforms.Mobile = new[] { lists[0] };
		platforms.Standalone = new[] { lists[1] };
		platforms.Webgl = new[] { lists[2] };
		Host.Frame();
		// Only the list matching the platform set above ends up active.
		for (int i = 0; i < 3; i++) Assert.Equal(i == shown, lists[i].activeSelf);
	}

	[Fact]
	public void J34_a_log_line_every_period_and_the_error_object_back_at_the_origin()
	{
		Scene.New();
		debug_messages debug = Scene.Add<debug_messages>("debug");
		debug.GO_for_error = new GameObject("error");
		debug.GO_for_error.transform.position = Vector3.one;
		// Seven one-second frames must yield exactly two "plop" log lines.
		Scene.Frames(7, 1f);
		Assert.Equal(2, Debug.messages.FindAll(m => m.StartsWith("plop")).Count);
		Assert.Equal(Vector3.zero, debug.GO_for_error.transform.position);
	}
}
