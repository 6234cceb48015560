// Stand-in for Unity's GameObject: a named holder of components with a transform, active or not.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool _activeSelf = true;
		Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.loadingAsset;
			_transform = new Transform();
			_transform.gameObject = this;
			components.Add(_transform);
			if (!isAsset)
			{
				Engine.roots.Add(this);
			}
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = _transform; t != null; t = t._parent)
				{
					if (!t.gameObject._activeSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			Engine.OnActivityChanged(this, wasActive);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in _transform.children.ToArray())
			{
				child.gameObject.SetActiveRecursively(value);
			}
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			return GetComponent(typeof(T)) as T;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			return transform.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			return transform.GetComponentsInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			return transform.GetComponentsInChildren<T>(false);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			// A message that no component handles is dropped silently, whereas Unity's default
			// SendMessage logs an error for it.
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					Engine.Call(c, methodName, value);
				}
			}
		}
	}
}
