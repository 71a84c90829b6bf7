// Stand-in for Unity's GameObject, written for this project: components, activation, tags, Find and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool template;
		internal bool dontDestroy;
		internal bool active = true;
		RectTransform rectTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			template = Engine.Building > 0;
			// Every object gets a RectTransform here, while Unity gives a plain Transform to
			// objects that are not part of a UI.
			rectTransform = new RectTransform();
			Attach(rectTransform);
			Engine.Register(this);
		}

		public Transform transform { get { return rectTransform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.RefreshOne(c);
			return c;
		}

		internal IEnumerable<Component> Live(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return Live(type).FirstOrDefault(); }
		public T[] GetComponents<T>() { return Live(typeof(T)).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.Live(typeof(T))).Cast<T>().FirstOrDefault(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(typeof(T)) is Component c)
					return (T)(object)c;
			return default;
		}

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject g in child.gameObject.Tree(includeInactive))
					yield return g;
		}

		public void SendMessage(string methodName)
		{
			// A message that no behaviour handles passes silently here; Unity's SendMessage logs
			// an error by default when it finds no receiver.
			foreach (MonoBehaviour b in Live(typeof(MonoBehaviour)).ToList())
				Engine.Call(b, methodName, null);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject g in Engine.SceneObjects())
			{
				if (!g.activeInHierarchy || g.name != parts[^1])
					continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1])
				{
					t = t.parent;
					i--;
				}
				if (i == 0 && (!name.StartsWith("/") || t.parent == null))
					return g;
			}
			return null;
		}
	}
}
