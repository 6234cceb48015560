// Stand-in for Unity's player loop, driven by the host: each frame sends Awake/OnEnable/Start to new
// components and Update to active enabled ones, steps coroutines and carries out pending destroys.
// Messages are found by name on the most derived class, private or not, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Component> live = new List<Component>();
		internal static bool loadingAsset;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> pendingDestroys = new List<Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static GameObject[] rootObjects
		{
			get { return roots.ToArray(); }
		}

		/// Empties the scene (its objects read as destroyed) and the loaded assets and sets the clock back
		/// to zero, as a new start of the player.
		public static void Reset()
		{
			foreach (Component c in live)
			{
				c.destroyed = true;
				c.gameObject.destroyed = true;
			}
			roots.Clear();
			live.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			Resources.cache.Clear();
			Random.generator = new System.Random(1);
			Time.now = 0;
			Time.frame = 0;
		}

		public static void Run(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		public static void RunSeconds(float seconds)
		{
			Run((int)Math.Round(seconds * 30));
		}

		public static void Step()
		{
			Time.frame++;
			// Game time advances a fixed 1/30 s per step, whereas Unity's clock follows the real
			// time each frame takes.
			Time.now = Time.frame / 30.0;
			live.RemoveAll(delegate(Component c) { return c.destroyed; });
			foreach (Component c in live.ToArray())
			{
				Wake(c);
				if (!c.started && c is Behaviour && IsRunning(c))
				{
					c.started = true;
					Call(c, "Start", null);
				}
			}
			foreach (Component c in live.ToArray())
			{
				if (c.started && IsRunning(c))
				{
					Call(c, "Update", null);
				}
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				Advance(co);
			}
			coroutines.RemoveAll(delegate(Coroutine co) { return co.done; });
			foreach (Object o in pendingDestroys.ToArray())
			{
				DestroyNow(o);
			}
			pendingDestroys.Clear();
		}

		static bool IsRunning(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && ((Behaviour)c)._enabled;
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed || c.gameObject.isAsset || !c.gameObject.activeInHierarchy)
			{
				return;
			}
			c.awoken = true;
			Call(c, "Awake", null);
			if (c is Behaviour && ((Behaviour)c)._enabled && !c.destroyed)
			{
				Call(c, "OnEnable", null);
			}
		}

		internal static void Register(Component c)
		{
			if (c.gameObject.isAsset)
			{
				return;
			}
			live.Add(c);
			Wake(c);
		}

		internal static void OnActivityChanged(GameObject go, bool wasActive)
		{
			bool isActive = go.activeInHierarchy;
			if (go.isAsset || wasActive == isActive)
			{
				return;
			}
			foreach (Component c in go.transform.GetComponentsInChildren<Component>(true))
			{
				if (c.gameObject.activeInHierarchy != isActive)
				{
					continue;
				}
				if (isActive && !c.awoken)
				{
					Wake(c);
				}
				else if (c is Behaviour && ((Behaviour)c)._enabled && c.awoken)
				{
					Call(c, isActive ? "OnEnable" : "OnDisable", null);
				}
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			methods[key] = found;
			return found;
		}

		/// Sends a message to one component: calls its method of that name, if it has one.
		public static void Call(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
			{
				return;
			}
			object result;
			try
			{
				result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return;
			}
			if (result is IEnumerator && c is MonoBehaviour)
			{
				StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.steppedFrame = -1;
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			if (co.done || co.steppedFrame == Time.frame)
			{
				return;
			}
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
			{
				co.done = true;
				return;
			}
			object w = co.waitingOn;
			if (w is WaitForSeconds && Time.now + 1e-6 < co.until)
			{
				return;
			}
			if (w is Coroutine && !((Coroutine)w).done)
			{
				return;
			}
			if (w is WWW && !((WWW)w).isDone)
			{
				return;
			}
			co.steppedFrame = Time.frame;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more)
			{
				co.done = true;
				return;
			}
			co.waitingOn = co.routine.Current;
			if (co.waitingOn is WaitForSeconds)
			{
				co.until = Time.now + ((WaitForSeconds)co.waitingOn).seconds;
			}
		}

		internal static void DestroyLater(Object o)
		{
			if (o != null && !pendingDestroys.Contains(o))
			{
				pendingDestroys.Add(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null)
			{
				return;
			}
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Component c in go.transform.GetComponentsInChildren<Component>(true))
				{
					Finish(c);
				}
				foreach (Component c in go.transform.GetComponentsInChildren<Component>(true))
				{
					c.destroyed = true;
					c.gameObject.destroyed = true;
				}
				if (go.transform._parent != null)
				{
					go.transform._parent.children.Remove(go.transform);
				}
				roots.Remove(go);
				return;
			}
			Component comp = (Component)o;
			Finish(comp);
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		static void Finish(Component c)
		{
			if (c.awoken && !c.gameObject.isAsset)
			{
				if (c is Behaviour && ((Behaviour)c)._enabled && c.gameObject.activeInHierarchy)
				{
					Call(c, "OnDisable", null);
				}
				Call(c, "OnDestroy", null);
			}
		}
	}
}
