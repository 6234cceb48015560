// Stand-in for Unity's components: Component, Behaviour, MonoBehaviour (coroutines), Collider and BoxCollider.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken;
		internal bool started;
		GameObject _gameObject;

		public GameObject gameObject
		{
			get { return _gameObject; }
			internal set { _gameObject = value; }
		}

		public Transform transform
		{
			get { return _gameObject.transform; }
		}

		/// <summary>
		/// Here this returns GetComponent&lt;Collider&gt;(); in current Unity this shortcut is
		/// obsolete and using it is a compile error.
		/// </summary>
		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public override string name
		{
			get { return _gameObject.name; }
			set { _gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class
		{
			return _gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return _gameObject.GetComponent(type);
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in _gameObject.components)
			{
				if (c is T)
				{
					found.Add(c as T);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] found = GetComponentsInChildren<T>(false);
			return found.Length > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> found = new List<T>();
			Collect(transform, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> found) where T : class
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in t.gameObject.components)
			{
				if (c is T && !c.destroyed)
				{
					found.Add(c as T);
				}
			}
			foreach (Transform child in t.children)
			{
				Collect(child, includeInactive, found);
			}
		}

	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				if (awoken && gameObject.activeInHierarchy && !gameObject.isAsset)
				{
					Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 1;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Vector3 extents
		{
			get { return size * 0.5f; }
			set { size = value * 2f; }
		}
	}
}
