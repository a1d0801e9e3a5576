// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, with the
// members the game's scripts call. The player loop that drives them is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// GameObjects keep their components in a list with the Transform added first, and Transforms
	/// link parents and children; lookups, activity checks, instancing, destruction, messages and
	/// coroutines pass through to Engine.
	/// </summary>
	public class Object
	{
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool inWorld;
		internal bool self = true, persistent, awoken, destroyed;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inWorld)
		{
			this.name = name;
			transform = (Transform)Add(typeof(Transform));
			this.inWorld = inWorld;
			if (inWorld)
				Engine.objects.Add(this);
		}

		internal Component Add(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>An active object by name, or by a path A/B/C whose last names match its own and its parents'.</summary>
		public static GameObject Find(string name)
		{
			string[] names = name.Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && Ends(o.transform, names, names.Length));
		}

		static bool Ends(Transform t, string[] names, int n)
		{
			return n == 0 || t != null && t.name == names[n - 1] && Ends(t.parent, names, n - 1);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return self; } set { SetActive(value); } }

		/// <summary>Waking what becomes active; what becomes inactive leaves its contacts.</summary>
		public void SetActive(bool value)
		{
			self = value;
			if (value && inWorld && !destroyed)
				Engine.Awaken(this, true);
			if (!value)
				Physics.contacts.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponentsInChildren<T>() where T : Component { return transform.GetComponentsInChildren<T>(); }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return transform.Descendants().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(string methodName)
		{
			Engine.StartCoroutine(this, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutine(this, methodName);
		}
	}

	/// <summary>Position, rotation (Euler angles, about each axis in turn) and the hierarchy.</summary>
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		public Vector3 localPosition;
		internal Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set { Vector3 p = position, e = eulerAngles; SetParent(value); position = p; eulerAngles = e; }
		}

		internal void SetParent(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position
		{
			// World position here adds the local offset turned by the parent's z angle only and
			// ignores scale; Unity applies the parent's full rotation and its scale.
			get { return _parent == null ? localPosition : _parent.position + Vector3.RotateZ(localPosition, _parent.eulerAngles.z); }
			set { localPosition = _parent == null ? value : Vector3.RotateZ(value - _parent.position, -_parent.eulerAngles.z); }
		}

		public Vector3 eulerAngles
		{
			get { return _parent == null ? localEulerAngles : Vector3.Wrap(_parent.eulerAngles + localEulerAngles); }
			set { localEulerAngles = Vector3.Wrap(_parent == null ? value : value - _parent.eulerAngles); }
		}

		public Quaternion localRotation { get { return new Quaternion(localEulerAngles); } set { localEulerAngles = Vector3.Wrap(value.euler); } }
		internal Quaternion rotation { get { return new Quaternion(eulerAngles); } set { eulerAngles = value.euler; } }
		public Vector3 up { get { return Vector3.RotateZ(Vector3.up, eulerAngles.z); } }

		public void Rotate(Vector3 eulerAngles)
		{
			localEulerAngles = Vector3.Wrap(localEulerAngles + eulerAngles);
		}

		/// <summary>A child by relative path, inactive ones included.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) == null) return null;
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal IEnumerable<GameObject> Descendants()
		{
			yield return gameObject;
			foreach (Transform c in children.ToArray())
				foreach (GameObject o in c.Descendants()) yield return o;
		}

		internal string Path { get { return _parent == null ? name : _parent.Path + "/" + name; } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored here; Unity adds the required component to the object when
		/// this script is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
