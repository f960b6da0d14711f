// Plain stand-in for the Unity engine (not Unity's code): the host's frame loop, time, input,
// application, settings and logging. Nothing is rendered; values are kept for the scripts to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// The host's part: runs frames over the scene and clears it.
	public static class Host
	{
		// One frame: Start for new components, trigger events, Update, coroutines, LateUpdate, OnGUI.
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.Advance(deltaTime);
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.isActiveAndEnabled) { b.started = true; b.Call("Start"); }
			Physics.DeliverTriggers();
			Run(Live(), "Update");
			foreach (MonoBehaviour b in Live()) b.ResumeCoroutines();
			Run(Live(), "LateUpdate");
			GUI.BeginFrame();
			Run(Live(), "OnGUI");
			Input.EndFrame();
		}

		// Runs frames until the given time has passed or the application quits.
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f && !Application.quitRequested) Frame(deltaTime);
		}

		static List<MonoBehaviour> Live()
		{
			return GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Run(List<MonoBehaviour> behaviours, string method)
		{
			foreach (MonoBehaviour b in behaviours)
				if (b.started && b.isActiveAndEnabled) b.Call(method);
		}

		// Empties the scene and puts time, input and the engine's settings back as at launch.
		public static void Clear()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) go.Destroy();
			GameObject.all.Clear();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			RenderSettings.Reset();
			QualitySettings.Reset();
			Screen.Reset();
			Physics.Reset();
			GUI.Reset();
			Gizmos.lines.Clear();
			Debug.messages.Clear();
		}
	}

	public static class Time
	{
		static double time_;
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)time_; } }
		/// <summary>
		/// Returns game time here, which moves only as frames run; Unity's realtimeSinceStartup
		/// counts wall-clock seconds whatever the frame rate.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)time_; } }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt) { deltaTime = dt; time_ += dt; frameCount++; }
		internal static void Reset() { time_ = 0; deltaTime = 0f; frameCount = 0; }
	}

	public enum KeyCode { None, M = 109, P = 112, KeypadMinus = 269, KeypadPlus = 270 }

	// Input as the host sets it: axes, keys, mouse buttons and position.
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool[] buttons = new bool[3], pressed = new bool[3];
		public static Vector3 mousePosition;

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		public static void SetMouseButton(int button, bool held)
		{
			if (held && !buttons[button]) pressed[button] = true;
			buttons[button] = held;
		}

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool anyKey { get { return keys.Count > 0 || buttons.Any(b => b); } }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return pressed[button]; }

		internal static void EndFrame() { pressed = new bool[3]; }
		internal static void Reset() { axes.Clear(); keys.Clear(); buttons = new bool[3]; pressed = new bool[3]; mousePosition = Vector3.zero; }
	}

	public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, OSXPlayer, WebGLPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get; private set; } = RuntimePlatform.LinuxPlayer;
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool quitRequested { get; private set; }
		public static void SetPlatform(RuntimePlatform p) { platform = p; }
		/// <summary>
		/// Only sets quitRequested, which makes Host.Run stop; in a Unity player the application
		/// closes.
		/// </summary>
		public static void Quit() { quitRequested = true; }
		internal static void Reset() { platform = RuntimePlatform.LinuxPlayer; quitRequested = false; }
	}

	public static class Debug
	{
		// Every line logged, for the host to read back.
		public static List<string> messages = new List<string>();
		public static void Log(object message) { messages.Add(message + ""); Console.WriteLine(message); }
		public static void LogError(object message) { messages.Add("Error: " + message); Console.Error.WriteLine(message); }
		public static void LogException(Exception e) { LogError(e); }
	}

	public static class Resources
	{
		/// <summary>
		/// Searches only the objects in the scene and their components; Unity's
		/// FindObjectsOfTypeAll also returns loaded assets such as materials and prefabs.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.all)
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => type.IsInstanceOfType(c)));
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance, fogEndDistance;
		public static Color fogColor, ambientLight;
		public static Material skybox;
		internal static void Reset()
		{
			fog = false; fogStartDistance = 0f; fogEndDistance = 300f;
			fogColor = ambientLight = new Color(0.5f, 0.5f, 0.5f); skybox = null;
		}
		static RenderSettings() { Reset(); }
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
		static int level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int GetQualityLevel() { return level; }
		internal static void Reset() { antiAliasing = 0; level = 0; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool fullScreen { get; private set; }
		public static Resolution[] resolutions = { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };
		/// <summary>
		/// The size and mode change at once here; Unity applies a resolution change when the
		/// current frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
		internal static void Reset() { SetResolution(1024, 768, false); }
		static Screen() { Reset(); }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
		// No graphics device: the stand-in renders nothing.
		public static string graphicsDeviceVendor { get { return "none"; } }
		public static string graphicsDeviceName { get { return "none"; } }
		public static string graphicsDeviceVersion { get { return "none"; } }
		public static int graphicsMemorySize { get { return 0; } }
		public static int graphicsShaderLevel { get { return 0; } }
		public static bool supportsShadows { get { return false; } }
		public static bool supportsImageEffects { get { return false; } }
		public static int supportedRenderTargetCount { get { return 0; } }
	}

	// Records the lines drawn, for the host to read back.
	public static class Gizmos
	{
		public static Color color;
		public static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static void DrawLine(Vector3 from, Vector3 to) { lines.Add((from, to, color)); }
		public static void DrawRay(Vector3 from, Vector3 direction) { DrawLine(from, from + direction); }
	}
}
