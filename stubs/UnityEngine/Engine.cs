// Stand-in for Unity's player loop (UnityEngine): scenes, the frame loop, messages, coroutines,
// destruction and instantiation. Engine is this stand-in's own surface for the host (the example
// and the tests): register and load scenes, step frames, set the touch input, read the draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>One recorded GUI call of the last frame: depth, colour, rect and what it shows.</summary>
	public sealed class GUIDraw
	{
		public int depth;
		public Color color;
		public Rect rect;
		public string kind;
		public string text;

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0,4} {1,-7} ({2:0},{3:0} {4:0}x{5:0}) a{6:0.00} {7}",
				depth, kind, rect.x, rect.y, rect.width, rect.height, color.a, text == null ? "" : text.Replace("\n", "\\n"));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal WWW download;
		internal int startedFrame;
		internal bool done;
	}

	public static class Engine
	{
		public const float FixedStep = 0.02f;
		internal static readonly List<GameObject> m_objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<Behaviour> toStart = new List<Behaviour>();
		static readonly HashSet<Behaviour> awoken = new HashSet<Behaviour>();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static bool building;
		static string levelToLoad;

		internal static int frameCount { get; private set; }
		internal static double now { get { return frameCount * (double)FixedStep; } }
		public static string loadedLevel { get; private set; }

		/// <summary>The draws of the last frame's repaint, in call order.</summary>
		public static readonly List<GUIDraw> draws = new List<GUIDraw>();
		/// <summary>What print and Debug.Log wrote, in order.</summary>
		public static readonly List<string> log = new List<string>();
		public static Action<string> logWriter = Console.WriteLine;

		// Input the host sets for the next frame.
		internal static iPhoneTouch[] touches = new iPhoneTouch[0];
		internal static Vector3 acceleration;
		internal static int accelerationEvents;
		internal static readonly HashSet<string> keysUp = new HashSet<string>();

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Forgets every object, coroutine, the clock, the input and the log, and reloads PlayerPrefs from its file.</summary>
		public static void Reset()
		{
			foreach (GameObject go in m_objects.ToArray()) go.m_destroyed = true;
			m_objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			toStart.Clear();
			awoken.Clear();
			started.Clear();
			draws.Clear();
			log.Clear();
			keysUp.Clear();
			touches = new iPhoneTouch[0];
			acceleration = Vector3.zero;
			accelerationEvents = 0;
			levelToLoad = null;
			frameCount = 0;
			PlayerPrefs.Reload();
			PhysicsWorld.Reset();
		}

		/// <summary>Destroys the scene's objects and builds the named scene at once.</summary>
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				RequestLevel(name);
				return;
			}
			foreach (GameObject go in m_objects.ToArray()) DestroyNow(go);
			m_objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			loadedLevel = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in m_objects.ToArray())
				if (go.m_active && !go.isPrefab) Wake(go);
		}

		/// <summary>Makes a prefab of an object the host built: it never updates and is never found.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.m_prefab = true;
			return go;
		}

		public static void SetTouches(params iPhoneTouch[] frameTouches) { touches = frameTouches; }

		public static void SetAcceleration(Vector3 value)
		{
			acceleration = value;
			accelerationEvents++;
		}

		public static void KeyUp(string name) { keysUp.Add(name); }

		/// <summary>Runs one frame of one fixed step, in Unity's order.</summary>
		public static void Step()
		{
			frameCount++;
			RunStarts();
			// Each frame runs FixedUpdate once and steps physics once by FixedStep, unlike Unity,
			// where FixedUpdate can run zero or several times a frame depending on the frame's
			// real duration.
			ForEachRunning("FixedUpdate");
			RunStarts();
			PhysicsWorld.Step(FixedStep);
			ForEachRunning("Update");
			ResumeCoroutines();
			ForEachRunning("LateUpdate");
			RunStarts();
			GUI.RunOnGUI(RunningBehaviours());
			DestroyDue();
			keysUp.Clear();
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				LoadScene(level);
			}
		}

		public static void Step(int frames)
		{
			for (int n = 0; n < frames; n++) Step();
		}

		/// <summary>The active objects of the scene, prefabs and destroyed objects aside.</summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			return m_objects.Where(go => go.m_active && !go.m_destroyed && !go.isPrefab).ToArray();
		}

		internal static void RequestLevel(string name)
		{
			if (scenes.ContainsKey(name)) levelToLoad = name;
			else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		internal static void WriteLog(string line)
		{
			log.Add(line);
			if (logWriter != null) logWriter(line);
		}

		internal static Type FindType(string className)
		{
			Type type;
			if (types.TryGetValue(className, out type)) return type;
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] found;
				try { found = assembly.GetTypes(); }
				catch (ReflectionTypeLoadException e) { found = e.Types.Where(t => t != null).ToArray(); }
				type = found.FirstOrDefault(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
				if (type != null) break;
			}
			if (type != null) types[className] = type;
			return type;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo method;
			if (!byName.TryGetValue(name, out method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				byName[name] = method;
			}
			return method;
		}

		/// <summary>Calls a message on one component if it has it; an exception is logged, as Unity does, and play goes on.</summary>
		internal static bool Call(Component c, string name, object arg)
		{
			MethodInfo method = FindMethod(c.GetType(), name);
			if (method == null) return false;
			try
			{
				object result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
				IEnumerator routine = result as IEnumerator;
				if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + name + ")");
			}
			return true;
		}

		/// <summary>Sends a message to every script on the object; true when one had the method.</summary>
		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed) received |= Call(c, name, arg);
			return received;
		}

		static bool Running(Behaviour b)
		{
			return b && b.m_enabled && b.gameObject.m_active && awoken.Contains(b);
		}

		internal static List<MonoBehaviour> RunningBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in m_objects.ToArray())
				foreach (Component c in go.m_components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && Running(b)) list.Add(b);
				}
			return list;
		}

		static void ForEachRunning(string message)
		{
			foreach (MonoBehaviour b in RunningBehaviours())
				if (Running(b))
				{
					EnsureStarted(b);
					Call(b, message, null);
				}
		}

		static void EnsureStarted(Behaviour b)
		{
			if (started.Add(b))
			{
				toStart.Remove(b);
				Call(b, "Start", null);
			}
		}

		internal static void RunStarts()
		{
			foreach (Behaviour b in toStart.ToArray())
				if (Running(b)) EnsureStarted(b);
		}

		/// <summary>Awake then OnEnable for each script of an active object not woken yet.</summary>
		static void Wake(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || !b || awoken.Contains(b) || !go.m_active) continue;
				awoken.Add(b);
				toStart.Add(b);
				Call(b, "Awake", null);
				if (b.m_enabled && go.m_active) Call(b, "OnEnable", null);
			}
		}

		internal static void Added(Component c)
		{
			GameObject go = c.gameObject;
			if (!building && go.m_active && !go.isPrefab) Wake(go);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_active == value) return;
			go.m_active = value;
			if (building || go.isPrefab) return;
			if (value)
			{
				List<Behaviour> wasAwake = go.m_components.OfType<Behaviour>().Where(awoken.Contains).ToList();
				Wake(go);
				foreach (Behaviour b in wasAwake)
					if (b.m_enabled && go.m_active) Call(b, "OnEnable", null);
			}
			else
			{
				foreach (Coroutine co in coroutines)
					if (co.owner.gameObject == go) co.done = true;
				foreach (Behaviour b in go.m_components.OfType<Behaviour>().ToArray())
					if (b.m_enabled && awoken.Contains(b)) Call(b, "OnDisable", null);
			}
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.m_enabled == value) return;
			b.m_enabled = value;
			if (awoken.Contains(b) && b.gameObject.m_active) Call(b, value ? "OnEnable" : "OnDisable", null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, startedFrame = frameCount };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits on.</summary>
		static void Advance(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + co.owner.GetType().Name + ")");
				co.done = true;
				return;
			}
			object wait = co.routine.Current;
			WaitForSeconds seconds = wait as WaitForSeconds;
			co.resumeAt = seconds != null ? now + seconds.m_seconds : now;
			co.download = wait as WWW;
		}

		static void ResumeCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !co.owner || !co.owner.gameObject.m_active) co.done = true;
				else if (co.startedFrame < frameCount && now + 1e-6 >= co.resumeAt)
				{
					// The frame blocks here until the download ends, unlike Unity, where the frame
					// goes on and the coroutine resumes in a later frame once the request is done.
					if (co.download != null) co.download.Wait();
					Advance(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj) toDestroy.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void DestroyDue()
		{
			List<KeyValuePair<Object, double>> due = toDestroy.Where(d => d.Value <= now + 1e-6).ToList();
			toDestroy.RemoveAll(due.Contains);
			foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
		}

		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component part in go.m_components.ToArray()) DestroyNow(part);
				go.m_destroyed = true;
				if (go.transform.parent != null) go.transform.parent.m_children.Remove(go.transform);
				m_objects.Remove(go);
			}
			else if (c != null)
			{
				Behaviour b = c as Behaviour;
				if (b != null && awoken.Contains(b))
				{
					if (b.m_enabled && b.gameObject.m_active) Call(b, "OnDisable", null);
					Call(b, "OnDestroy", null);
				}
				c.m_destroyed = true;
				if (!(c is Transform)) c.gameObject.m_components.Remove(c);
				if (b != null)
				{
					awoken.Remove(b);
					started.Remove(b);
					toStart.Remove(b);
				}
			}
			else obj.m_destroyed = true;
		}

		/// <summary>
		/// A live copy of the whole hierarchy: fields copied, references into the original pointed at
		/// the copy. Returns the copy of what was given.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy = CloneHierarchy(source, map);
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building) WakeHierarchy(copy);
			return map[original];
		}

		static void WakeHierarchy(GameObject go)
		{
			if (go.m_active) Wake(go);
			foreach (Transform child in go.transform.m_children.ToArray()) WakeHierarchy(child.gameObject);
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.m_active = source.m_active;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.m_components)
			{
				if (c is Transform) continue;
				Component part = copy.AddComponent(c.GetType());
				if (c is Behaviour) ((Behaviour)part).m_enabled = ((Behaviour)c).m_enabled;
				map[c] = part;
			}
			foreach (Transform child in source.transform.m_children)
			{
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			// Copies every instance field that is not readonly, private unserialized ones
			// included, unlike Unity's Instantiate, which copies only serialized fields and leaves
			// the rest at their initial values.
			for (Type t = source.GetType(); !engineBases.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(source), map));
			if (source is MonoBehaviour) ((MonoBehaviour)copy).useGUILayout = ((MonoBehaviour)source).useGUILayout;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Object mapped;
			if (obj != null && map.TryGetValue(obj, out mapped)) return mapped;
			Material material = value as Material;
			// A Material held in a field is copied for each clone, unlike Unity, where a
			// referenced material asset stays shared between the original and the clone.
			if (material != null) return new Material(material);
			System.Array array = value as System.Array;
			if (array == null) return value;
			System.Array copy = (System.Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
