// Stand-in for Unity's Transform: the parent and children of a GameObject and its local placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool wasActive = gameObject.activeInHierarchy;
				if (_parent != null)
				{
					_parent.children.Remove(this);
				}
				else
				{
					Engine.roots.Remove(gameObject);
				}
				// Keeps localPosition, so the world position moves, whereas Unity's parent setter
				// keeps the world position.
				_parent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				else if (!gameObject.isAsset)
				{
					Engine.roots.Add(gameObject);
				}
				Engine.OnActivityChanged(gameObject, wasActive);
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Scale(value - _parent.position, _parent.lossyScale.Inverse()); }
		}

		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Transform Find(string childName)
		{
			foreach (Transform child in children)
			{
				if (child.name == childName)
				{
					return child;
				}
			}
			return null;
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
