// Stand-in for Unity's objects, components and scene hierarchy: only the members that the game and
// its example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object tests false, as in Unity.
		public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, ((GameObject)original).transform.rotation);

		// Copies the object with its components into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name) { tag = from.tag };
			copy.components.Clear();
			foreach (var component in from.components)
			{
				var c = component.Copy();
				c.gameObject = copy;
				copy.components.Add(c);
				if (c is Transform t)
				{
					copy.transform = t;
					// Only the root's components are copied and the copy starts with no children,
					// unlike Unity, which clones the whole hierarchy.
					t.children = new List<Transform>();
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) => Engine.After(null, t, 0, () =>
		{
			DestroyImmediate(obj);
			return false;
		});

		public static void DestroyImmediate(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray())
					DestroyImmediate(child.gameObject);
				go.transform.parent = null;
				foreach (var c in go.components)
					c.destroyed = true;
				Engine.objects.Remove(go);
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name = "New Game Object", params Type[] types)
		{
			this.name = name;
			foreach (var type in types.Prepend(typeof(Transform)))
			{
				var c = (Component)Activator.CreateInstance(type);
				c.gameObject = this;
				// A RectTransform takes the plain Transform's place.
				if (c is Transform t)
				{
					components.Remove(transform);
					transform = t;
				}
				components.Add(c);
			}
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public AudioSource audio => GetComponent<AudioSource>();
		public GameObject gameObject => this;

		public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Deactivating runs no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Engine.Wake(this);
		}

		/// <summary>
		/// A message that no component receives is dropped silently, whereas Unity logs an error by
		/// default.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToArray())
				Engine.Send(c, methodName, value);
		}

		/// <summary>
		/// Matches the whole name only; Unity also reads a name with slashes as a path.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// Any tag is accepted here and an unmatched one gives null, while Unity throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal Component Copy()
		{
			var copy = (Component)MemberwiseClone();
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool on = true;

		// Enabling an awake component on an active object runs its OnEnable again.
		public bool enabled
		{
			get => on;
			set
			{
				// Disabling runs no OnDisable here, unlike Unity.
				bool wake = value && !on && awoken && gameObject.activeInHierarchy;
				on = value;
				if (wake)
					Engine.Send(this, "OnEnable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.After(this, time, repeatRate, () =>
		{
			Engine.Send(this, methodName, null);
			return repeatRate > 0;
		});

		// Runs to the first yield now, then one step a frame.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				Engine.After(this, 0, 0, routine.MoveNext);
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => up;
			set
			{
				var p = position;
				var r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class HideInInspectorAttribute : Attribute
	{
	}
}
