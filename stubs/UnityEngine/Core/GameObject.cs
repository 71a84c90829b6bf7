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
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			template = Engine.Building > 0;
			rectTransform = new RectTransform();
			Attach(rectTransform);
			Engine.Register(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return rectTransform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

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
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return Live(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return Live(type).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public Component GetComponentInChildren(Type type) { return Tree(false).SelectMany(g => g.Live(type)).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.Live(typeof(T))).Cast<T>().ToArray(); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent(type) is Component c)
					return c;
			return null;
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

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in Live(typeof(MonoBehaviour)).ToList())
				Engine.Call(b, methodName, value == null ? null : new[] { value });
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
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
	}
}
