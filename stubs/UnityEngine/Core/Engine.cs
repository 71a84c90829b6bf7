// Stand-in for Unity's player loop, written for this project: messages by reflection, coroutines, Invoke timers and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class InvokeEntry
	{
		internal MonoBehaviour owner;
		internal string method;
		internal double due;
		internal float repeat;
	}

	internal static class Engine
	{
		internal static int Building;
		internal static int frame;
		internal static double now;
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Behaviour> pendingStart = new List<Behaviour>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const double Eps = 1e-5;

		internal static void RemoveRef<T>(List<T> list, T item) where T : class { list.RemoveAll(x => ReferenceEquals(x, item)); }

		internal static void Register(GameObject g)
		{
			if (!g.template)
				objects.Add(g);
		}

		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g))
						yield return g;
					foreach (Component c in g.Live(type).ToList())
						yield return c;
				}
		}

		internal static void Refresh(GameObject g)
		{
			foreach (GameObject o in g.Tree(true).ToList())
				foreach (Component c in o.components.ToList())
					RefreshOne(c);
		}

		internal static void RefreshOne(Component c)
		{
			if (!(c is Behaviour b) || b.destroyed || b.gameObject.template || b.gameObject.destroyed)
				return;
			bool active = b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				behaviours.Add(b);
				Call(b, "Awake", null);
				if (b.destroyed || b.gameObject.destroyed)
					return;
				active = b.gameObject.activeInHierarchy;
			}
			bool on = active && b.enabled;
			if (on && !b.onEnabled)
			{
				b.onEnabled = true;
				if (!b.started && !pendingStart.Contains(b))
					pendingStart.Add(b);
				Call(b, "OnEnable", null);
			}
			else if (!on && b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable", null);
			}
			if (!active)
				StopCoroutines(r => r.owner == b);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		internal static bool Call(Behaviour b, string name, object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null)
				return false;
			int n = m.GetParameters().Length;
			object result = Invoke(b, m, n == 0 ? null : (args ?? new object[0]).Concat(Enumerable.Repeat<object>(null, n)).Take(n).ToArray());
			// Any message whose method returns an IEnumerator runs as a coroutine here, Update and
			// Awake included, whereas Unity runs only a few messages such as Start this way and
			// rejects Update as a coroutine.
			if (result is IEnumerator routine && b is MonoBehaviour mb)
				StartCoroutine(mb, routine, null);
			return true;
		}

		static object Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(m.IsStatic ? null : target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, root = routine, methodName = name };
			c.stack.Push(routine);
			routines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach (Coroutine c in routines.Where(c => which(c)).ToList())
				Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done)
					return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						Finish(c);
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				c.wait = y;
				c.yieldFrame = frame;
				if (y is WaitForSeconds w)
					c.resumeAt = now + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			switch (c.wait)
			{
				case WaitForEndOfFrame _: return false;
				case WaitForSeconds _: return now >= c.resumeAt - Eps;
				case Coroutine other: return other.done;
				case AsyncOperation op: return op.isDone;
				default: return frame > c.yieldFrame;
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, due = now + time, repeat = repeat });
		}

		internal static void Destroy(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			obj.doomed = true;
			destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
				return;
			// Destroying a Transform destroys its whole GameObject here; Unity refuses to destroy
			// a Transform and logs an error instead.
			if (obj is Transform t)
				obj = t.gameObject;
			List<GameObject> tree = obj is GameObject g ? g.Tree(true).ToList() : new List<GameObject>();
			List<Component> comps = obj is Component one ? new List<Component> { one } : tree.SelectMany(o => o.components).ToList();
			foreach (Behaviour b in comps.OfType<Behaviour>().Where(b => b.onEnabled).ToList())
			{
				b.onEnabled = false;
				Call(b, "OnDisable", null);
			}
			foreach (Behaviour b in comps.OfType<Behaviour>().Where(b => b.awoken && !b.destroyed).ToList())
			{
				b.destroyed = true;
				Call(b, "OnDestroy", null);
			}
			foreach (Component c in comps)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(r => r.owner == mb);
					invokes.RemoveAll(i => i.owner == mb);
				}
				if (c is Behaviour b)
				{
					RemoveRef(behaviours, b);
					RemoveRef(pendingStart, b);
				}
			}
			if (obj is Component single)
			{
				RemoveRef(single.gameObject.components, single);
				return;
			}
			foreach (GameObject o in tree)
			{
				o.destroyed = true;
				RemoveRef(objects, o);
			}
			if (obj is GameObject root)
				if (root.transform.parent != null)
					RemoveRef(root.transform.parent.children, root.transform);
			obj.destroyed = true;
		}

		internal static void RunStarts()
		{
			while (pendingStart.Count > 0)
			{
				List<Behaviour> list = pendingStart.ToList();
				pendingStart.Clear();
				foreach (Behaviour b in list)
					if (!b.started && !b.destroyed && b.onEnabled && !Doomed(b))
					{
						b.started = true;
						Call(b, "Start", null);
					}
			}
		}

		// A behaviour destroyed earlier this frame still gets its Update and LateUpdate: destroys happen at the frame's end.
		internal static void RunUpdates(string name)
		{
			foreach (Behaviour b in behaviours.ToList())
				if (b.started && b.onEnabled && !b.destroyed)
					Call(b, name, null);
		}

		static bool Doomed(Behaviour b)
		{
			if (b.doomed)
				return true;
			for (Transform t = b.transform; t != null; t = t.parent)
				if (t.gameObject.doomed)
					return true;
			return false;
		}

		internal static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.ToList())
			{
				if (!invokes.Contains(i) || now < i.due - Eps)
					continue;
				if (i.repeat < 0f)
					invokes.Remove(i);
				else
					i.due += i.repeat;
				if (!Call(i.owner, i.method, null))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in routines.ToList())
				if (!c.done && (endOfFrame ? c.wait is WaitForEndOfFrame : Ready(c)))
					Advance(c);
		}

		internal static void RunDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				List<Object> batch = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
		}

		internal static void EndScene()
		{
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroy))
				DestroyNow(g);
		}

		internal static void Clear()
		{
			for (int pass = 0; pass < 3 && objects.Any(g => !g.destroyed); pass++)
				foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null))
					DestroyNow(g);
			foreach (GameObject g in objects)
				foreach (Object o in g.components.Cast<Object>().Append(g))
					o.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			pendingStart.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			frame = 0;
			now = 0;
		}
	}
}
