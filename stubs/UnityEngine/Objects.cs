// Stand-in for the game engine's objects, components and transforms: only what src/ and the start call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Matrix4x4 = System.Numerics.Matrix4x4;

namespace UnityEngine
{
	public class Object
	{
		bool destroyed;

		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject>();
		List<Component> components = new List<Component>();
		public string name;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			EngineLoop.Message(component, "Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.Hierarchy().SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name);
		}

		// The host's UnitySendMessage: the named method of each script, with the text if it takes one.
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) {
				EngineLoop.Message(script, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool startCalled;

		public void StartCoroutine(IEnumerator routine)
		{
			EngineLoop.Step(routine);
		}
	}

	public enum Space { Self }

	public class Transform : Component
	{
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		Matrix4x4 World {
			get {
				Matrix4x4 local = Matrix4x4.CreateScale(localScale.v) * Matrix4x4.CreateFromQuaternion(localRotation.q) * Matrix4x4.CreateTranslation(localPosition.v);
				return parent == null ? local : local * parent.World;
			}
		}

		public Vector3 position {
			get { return new Vector3(World.Translation); }
			set {
				Matrix4x4 toLocal = Matrix4x4.Identity;
				if (parent != null) {
					Matrix4x4.Invert(parent.World, out toLocal);
				}
				localPosition = new Vector3(System.Numerics.Vector3.Transform(value.v, toLocal));
			}
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : new Quaternion(System.Numerics.Quaternion.Inverse(parent.rotation.q)) * value; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		internal IEnumerable<Transform> Hierarchy()
		{
			return new[] { this }.Concat(children.SelectMany(c => c.Hierarchy()));
		}
	}
}
