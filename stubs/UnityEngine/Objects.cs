// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours, plain and in
// memory. Messages and routines are run by Engine, which the host drives.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Children are not copied and the rotation argument is ignored. Unity clones the whole
		/// hierarchy and applies the rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer, active = source.active };
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (var component in source.components)
				copy.components.Add(component.CopyTo(copy));
			return copy;
		}

		/// <summary>
		/// Only GameObjects can be destroyed here, and a component throws on the cast. Unity's
		/// Destroy also removes a single component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			foreach (var routine in Engine.routines)
				if (!routine.owner.gameObject.activeInHierarchy)
					routine.done = true;
		}

		internal bool IsUnder(GameObject root) => ReferenceEquals(this, root) || transform.parent != null && transform.parent.gameObject.IsUnder(root);

		/// <summary>
		/// Awake and Start wait for the next Engine.Frame. Unity calls Awake at once when a
		/// component is added to an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() where T : Component =>
			Engine.objects.Where(o => o.activeInHierarchy && o.IsUnder(this)).SelectMany(o => o.components.OfType<T>()).ToArray();
		public bool CompareTag(string tag) => this.tag == tag;

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var component in components.ToArray())
				Engine.Call(component, methodName, value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		internal Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName, (IEnumerator)Engine.Call(this, methodName));
		public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, null, routine);

		public void StopCoroutine(string methodName)
		{
			foreach (var routine in Engine.routines)
				if (ReferenceEquals(routine.owner, this) && routine.name == methodName)
					routine.done = true;
		}

		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		public Transform parent;

		/// <summary>
		/// relativeTo is ignored and the angles are simply added per axis. Unity composes the
		/// rotation and honours Space.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var sum = eulerAngles + eulers;
			eulerAngles = new Vector3((sum.x % 360 + 360) % 360, (sum.y % 360 + 360) % 360, (sum.z % 360 + 360) % 360);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			double angle = eulerAngles.z * System.Math.PI / 180, cos = System.Math.Cos(angle), sin = System.Math.Sin(angle);
			return new Vector3((float)(direction.x * cos - direction.y * sin), (float)(direction.x * sin + direction.y * cos), direction.z);
		}
	}
}
