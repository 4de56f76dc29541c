// Stand-in for Unity's object model (UnityEngine): objects, game objects, components and
// transforms, with only what the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		/// <summary>False for null and for a destroyed object, as Unity's objects test.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			if (!aLive || !bLive) return !aLive && !bLive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_prefab;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.m_gameObject = this;
			m_components.Add(transform);
			Engine.m_objects.Add(this);
		}

		/// <summary>Unity 3's flag: each object is switched on its own, OnEnable/OnDisable follow.</summary>
		public bool active
		{
			get { return m_active; }
			set { Engine.SetActive(this, value); }
		}

		internal bool isPrefab
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.m_prefab) return true;
				return false;
			}
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		/// <summary>
		/// A tag that is not set up in the project is compared like any other string in this stub,
		/// unlike Unity, whose CompareTag throws for an undefined tag.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.m_gameObject = this;
			m_components.Add(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(string className)
		{
			Type type = Engine.FindType(className);
			return type == null ? null : GetComponent(type);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object value)
		{
			if (!Broadcast(methodName, value)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object value)
		{
			bool received = Engine.Send(this, methodName, value);
			foreach (Transform child in transform.m_children.ToArray())
				received |= child.gameObject.Broadcast(methodName, value);
			return received;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }
		public Component GetComponent(string className) { return m_gameObject.GetComponent(className); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { Engine.SetEnabled(this, value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null); }

		public void SendMessageUpwards(string methodName, object value)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= Engine.Send(t.gameObject, methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	/// <summary>Position and rotation kept local to the parent; moving a parent moves its children.</summary>
	public sealed class Transform : Component
	{
		Vector3 m_localPosition;
		Quaternion m_localRotation = Quaternion.identity;
		Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }

		public Vector3 position
		{
			// Parent scale is not applied in this stub: a child at local (1, 0, 0) under a parent
			// scaled by 2 stays one unit from it, where Unity would place it two units away.
			get { return m_parent == null ? m_localPosition : m_parent.position + m_parent.rotation * m_localPosition; }
			set { m_localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position and rotation, as Unity does.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		/// <summary>
		/// Only direct children with exactly this name match in this stub, unlike Unity, whose Find
		/// also takes a path such as "a/b" and walks down through it.
		/// </summary>
		public Transform Find(string name)
		{
			foreach (Transform child in m_children)
				if (child.name == name && !child.m_destroyed) return child;
			return null;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			m_localRotation = m_localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void LookAt(Transform target)
		{
			Vector3 forward = target.position - position;
			if (forward.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(forward);
		}

	}
}
