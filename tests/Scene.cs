using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene, the messenger's lists and the engine's settings are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
	// Clears the scene and empties GlobalMessenger's roots and queued messages.
	public static void New()
	{
		Host.Clear();
		GlobalMessenger.reset_global_messenger_on_zoning();
		GlobalMessenger.AllowGlobalMessengerToStart();
		GlobalMessenger.reset_global_messenger_on_zoning();
	}

	public static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	public static GameObject MainCamera(Vector3 position)
	{
		GameObject cam = new GameObject("cam");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.transform.position = position;
		return cam;
	}

	public static void Frames(int count, float deltaTime = 1f / 60f)
	{
		for (int i = 0; i < count; i++) Host.Frame(deltaTime);
	}

	public static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	public static object Call(object o, string name, params object[] args)
	{
		return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
	}
}

// Stands for the parts of the scene that receive the jobs' messages, and notes what it gets.
public class Recorder : MonoBehaviour
{
	public List<string> got = new List<string>();
	void Note(string message, object value) { got.Add(message + ":" + value); }
	void set_fly_mode(bool b) { Note("set_fly_mode", b); }
	void set_player_fly_mode(bool b) { Note("set_player_fly_mode", b); }
	void set_player_stuck_mode(bool b) { Note("set_player_stuck_mode", b); }
	void set_icons_state(bool b) { Note("set_icons_state", b); }
	void freeze_player(bool b) { Note("freeze_player", b); }
	void set_walk_speed(float f) { Note("set_walk_speed", f); }
	void say_we_are_at_night(bool b) { Note("say_we_are_at_night", b); }
	void set_ocean_mirror(bool b) { Note("set_ocean_mirror", b); }
	void set_sun_flare_mode(bool b) { Note("set_sun_flare_mode", b); }
	void set_joy_on_left(bool b) { Note("set_joy_on_left", b); }
	void allow_rain_change(bool b) { Note("allow_rain_change", b); }
	void identify_asker(GameObject go) { Note("identify_asker", go.name); }
	void disable_item() { Note("disable_item", ""); }
	void enable_item() { Note("enable_item", ""); }
}
