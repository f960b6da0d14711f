// Plain stand-in for the Unity engine (not Unity's code): objects, components, their lifecycle and
// messages, written from what the scripts under src/ expect and Unity's public documentation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Cube }

	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	/// <summary>
	/// RequireComponent is only a marker here: AddComponent never adds the types it names, as Unity
	/// does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public class Object
	{
		internal bool destroyed;
		public string name;

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
		}

		static Object Clone(Object original, Action<GameObject> beforeAwake)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = source.CopyTree(null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Value is Component c && !(c is Transform))
					c.RemapFields(map);
			if (beforeAwake != null) beforeAwake(copy);
			copy.Awaken();
			return original is GameObject ? copy : (Object)map[original];
		}

		/// <summary>
		/// A Transform passed in is removed like any other component; Unity refuses to destroy a
		/// Transform and logs an error.
		/// </summary>
		public static void DestroyImmediate(Object o)
		{
			if (IsNull(o)) return;
			if (o is GameObject go) go.Destroy();
			else ((Component)o).Destroy();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		bool active = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Type tt = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
			transform = (Transform)Activator.CreateInstance(tt);
			Attach(transform);
			all.Add(this);
			foreach (Type t in components)
				if (t != tt) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			// As the engine's serializer does, a script's public strings, arrays, lists and fields of
			// serializable classes are never null.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
			Attach(c);
			if (activeInHierarchy) c.Wake();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed); }

		public T GetComponentInChildren<T>() { return (T)(object)Array.Find(GetComponentsInChildren(typeof(T), false), c => true); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			foreach (GameObject go in Hierarchy())
				if (includeInactive || go.activeInHierarchy)
					found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			return found.ToArray();
		}

		// This object then its descendants, depth first.
		internal List<GameObject> Hierarchy()
		{
			List<GameObject> list = new List<GameObject> { this };
			foreach (Transform child in transform.children.ToArray())
				list.AddRange(child.gameObject.Hierarchy());
			return list;
		}

		public void SetActive(bool value)
		{
			if (value == active || destroyed) return;
			List<GameObject> tree = Hierarchy();
			List<bool> before = tree.ConvertAll(g => g.activeInHierarchy);
			active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (before[i] == tree[i].activeInHierarchy) continue;
				foreach (Component c in tree[i].components.ToArray())
					if (value) c.Wake(); else c.Sleep();
			}
		}

		// Awake then OnEnable for every component of the active part of the hierarchy.
		internal void Awaken()
		{
			foreach (GameObject go in Hierarchy())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) c.Wake();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method on this object's scripts, disabled ones too; an inactive object gets nothing.
		bool Deliver(string methodName, object value)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour && !c.destroyed)
						received |= c.Call(methodName, value, true);
			return received;
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (GameObject go in Hierarchy())
				if (!go.destroyed) received |= go.Deliver(methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return all.Find(g => g.tag == tag && g.activeInHierarchy); }

		/// <summary>
		/// The cube's mesh has only its eight corners and no triangles; Unity's primitive cube has
		/// 24 vertices with normals, UVs and triangles.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject("Cube");
			Mesh mesh = new Mesh();
			List<Vector3> corners = new List<Vector3>();
			for (int i = 0; i < 8; i++)
				corners.Add(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
			mesh.vertices = corners.ToArray();
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			go.AddComponent<BoxCollider>();
			return go;
		}

		internal GameObject CopyTree(Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = (GameObject)MemberwiseClone();
			map[this] = copy;
			copy.components = new List<Component>();
			foreach (Component c in components)
			{
				Component cc = c.Copy();
				map[c] = cc;
				copy.Attach(cc);
				if (c is Transform t) copy.transform = (Transform)cc;
			}
			copy.transform.parent_ = parent;
			copy.transform.children = new List<Transform>();
			if (parent != null) parent.children.Add(copy.transform);
			all.Add(copy);
			foreach (Transform child in transform.children)
				child.gameObject.CopyTree(copy.transform, map);
			return copy;
		}

		internal void Destroy()
		{
			foreach (GameObject go in Hierarchy())
			{
				foreach (Component c in go.components.ToArray()) c.Destroy();
				go.destroyed = true;
				all.Remove(go);
			}
			if (transform.parent_ != null) transform.parent_.children.Remove(transform);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }
		public new string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, options); }

		internal virtual void Wake() { }
		internal virtual void Sleep() { }
		internal virtual void Destroy() { destroyed = true; gameObject.components.Remove(this); }

		internal virtual Component Copy()
		{
			// Every field is copied, private and non-serialized ones included; Unity's Instantiate
			// carries over only serialized fields, and the others keep the values the new
			// instance's field initializers give them.
			Component c = (Component)MemberwiseClone();
			c.awoken = false;
			return c;
		}

		// Points the copied references to objects of the cloned tree at their clones.
		internal void RemapFields(Dictionary<object, object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Array a)
					{
						a = (Array)a.Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out object m)) a.SetValue(m, i);
						f.SetValue(this, a);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						IList copy = (IList)Activator.CreateInstance(v.GetType());
						foreach (object item in list)
							copy.Add(item != null && map.TryGetValue(item, out object m) ? m : item);
						f.SetValue(this, copy);
					}
					else if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(this, mapped);
				}
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string methodName)
		{
			if (!methods.TryGetValue((type, methodName), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						x => x.Name == methodName && x.GetParameters().Length <= 1);
				methods[(type, methodName)] = m;
			}
			return m;
		}

		// Calls a script's method by name, as the engine does, whatever its visibility. An exception
		// is logged and the frame goes on.
		internal bool Call(string methodName, object arg = null, bool withArg = false)
		{
			MethodInfo m = Method(GetType(), methodName);
			if (m == null) return false;
			ParameterInfo[] p = m.GetParameters();
			object[] args = p.Length == 0 ? null : new object[] { arg ?? (p[0].ParameterType.IsValueType ? Activator.CreateInstance(p[0].ParameterType) : null) };
			try
			{
				object result = m.Invoke(this, args);
				if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return true;
		}
	}

	public class Behaviour : Component
	{
		bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set
			{
				if (value == enabled_) return;
				enabled_ = value;
				if (gameObject != null && gameObject.activeInHierarchy && awoken)
					Call(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy && !destroyed; } }

		internal override void Wake()
		{
			if (!awoken) { awoken = true; Call("Awake"); }
			if (enabled_) Call("OnEnable");
		}
		internal override void Sleep()
		{
			if (enabled_) Call("OnDisable");
		}
		internal override void Destroy()
		{
			if (isActiveAndEnabled && awoken) Call("OnDisable");
			if (awoken) Call("OnDestroy");
			base.Destroy();
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal object waitingFor;
		internal float resumeAt;
		internal int startFrame;
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Coroutine> coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, startFrame = Time.frameCount };
			coroutines.Add(c);
			Step(c);
			return c;
		}
		/// <summary>
		/// A name with no matching method throws here; Unity logs an error that the coroutine
		/// couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Method(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value }));
		}
		public void StopAllCoroutines() { coroutines.Clear(); }

		// Runs the coroutine to its next yield and notes what it waits for.
		void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { coroutines.Remove(c); return; }
			c.waitingFor = c.routine.Current;
			if (c.waitingFor is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
		}

		/// <summary>
		/// Any yielded value other than WaitForSeconds or a CustomYieldInstruction resumes on the
		/// next frame, a nested IEnumerator or Coroutine included; Unity waits for a nested routine
		/// to finish.
		/// </summary>
		internal void ResumeCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c) || c.startFrame == Time.frameCount) continue;
				if (c.waitingFor is WaitForSeconds && Time.time < c.resumeAt - 1e-4f) continue;
				if (c.waitingFor is CustomYieldInstruction y && y.keepWaiting) continue;
				Step(c);
			}
		}

		internal override void Sleep()
		{
			base.Sleep();
			coroutines.Clear();
		}

		internal override Component Copy()
		{
			MonoBehaviour c = (MonoBehaviour)base.Copy();
			c.started = false;
			c.coroutines = new List<Coroutine>();
			return c;
		}
	}
}
