// Stand-in for Unity's Object.Instantiate: clones a GameObject hierarchy (or a component's) into the
// scene, copying serialized fields: references inside the hierarchy point at the clones, nested
// serializable objects are copied by value, other references are shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Instantiate(Object original)
		{
			Component comp = original as Component;
			GameObject source = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>();
			bool wasLoading = Engine.loadingAsset;
			Engine.loadingAsset = true;
			GameObject clone = CloneTree(source, null, map);
			Engine.loadingAsset = wasLoading;
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component)
				{
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			clone.name = source.name + "(Clone)";
			Engine.roots.Add(clone);
			foreach (Component c in clone.transform.GetComponentsInChildren<Component>(true))
			{
				c.gameObject.isAsset = false;
			}
			foreach (Component c in clone.transform.GetComponentsInChildren<Component>(true))
			{
				Engine.Register(c);
			}
			return comp != null ? (Object)map[comp] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go._activeSelf = source._activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			if (parent != null)
			{
				go.transform.parent = parent;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			if (from is Behaviour)
			{
				((Behaviour)to)._enabled = ((Behaviour)from)._enabled;
			}
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				// Only public fields are read, so a private field marked SerializeField keeps its
				// constructor value in the clone, unlike Unity, which copies it.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized)
					{
						continue;
					}
					object value = CopyValue(f.GetValue(from), map);
					if (value != Skip)
					{
						f.SetValue(to, value);
					}
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				return value;
			}
			if (value is Object)
			{
				object mapped;
				return map.TryGetValue(value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					copy.SetValue(CopyValue(source.GetValue(i), map), i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			if (type.IsValueType)
			{
				return value;
			}
			if (type.IsSerializable && !(value is Delegate))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			return Skip;
		}
	}
}
