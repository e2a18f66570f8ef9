// A stand-in for the Unity engine: objects, components, transforms and behaviours of the running scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		internal bool _destroyed;

		/// <summary>
		/// This stub does not overload ==, so a destroyed object still compares unequal to null and
		/// only this bool test treats it as gone; in Unity, == treats a destroyed object as null.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && !o._destroyed;

		// An active copy in the running scene; fields that pointed into the original point at the copy's counterpart.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, copies);
			foreach (Component component in copies.Values.OfType<Component>())
				foreach (var field in Host.Fields(component.GetType()))
					if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object counterpart))
						field.SetValue(component, counterpart);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Awake(copies.Values.OfType<GameObject>());
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			// The copy keeps the original's name, whereas Unity adds (Clone) to it.
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original._components.Where(c => c is not Transform)) {
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy._components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in original.transform._children)
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		// At the end of the frame, or that many seconds later; children included.
		public static void Destroy(Object obj, float t = 0) => Host._destroys.Add(((GameObject)obj, Time.time + t));

		public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() =>
			Host._scene.Where(o => o.activeInHierarchy).SelectMany(o => o._components.OfType<T>()).ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		bool _active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host._scene.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf => _active;
		internal bool activeInHierarchy => _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here, while Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { _active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			_components.Add(component);
			return component;
		}

		public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host._scene.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();
		Vector3 _position;
		Transform _parent;

		// World position; the children move with it.
		public Vector3 position {
			get => _position;
			set {
				Vector3 delta = value - _position;
				_position = value;
				foreach (Transform child in _children)
					child.position += delta;
			}
		}

		public Vector3 localScale { get; set; } = Vector3.one;
		/// <summary>
		/// Setting rotation or scale moves no child in this stub, while in Unity children turn and
		/// scale with their parent.
		/// </summary>
		public Quaternion rotation { get; set; } = Quaternion.identity;

		// Setting it keeps the world position.
		public Transform parent {
			get => _parent;
			set {
				_parent?._children.Remove(this);
				_parent = value;
				_parent?._children.Add(this);
			}
		}

		public int childCount => _children.Count;
		public Transform GetChild(int index) => _children[index];

		public void Translate(Vector3 translation) { position += rotation * translation; }
	}

	public class MonoBehaviour : Component
	{
		internal bool _awoken, _started;

		public void Invoke(string methodName, float time) => Host._invokes.Add((this, methodName, Time.time + time));

		public void CancelInvoke() => Host._invokes.RemoveAll(i => i.behaviour == this);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so no required component is added, unlike in Unity.
		/// </summary>
		public RequireComponent(Type type) { }
	}
}
