// Stand-in for Unity's prefab and asset loading, written for this project: reads the view/asset XML described in the team contract.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
	internal static class ViewLoader
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static GameObject LoadView(string file, string fallbackName)
		{
			XElement xml = XDocument.Load(file).Root;
			List<(Component c, XElement e)> comps = new List<(Component, XElement)>();
			Engine.Building++;
			try
			{
				GameObject root = Build(xml, null, comps, fallbackName);
				foreach (var (c, e) in comps)
					Fill(c, e, root);
				foreach (var (c, _) in comps)
					Host.FillBlankArt(c);
				return root;
			}
			finally
			{
				Engine.Building--;
			}
		}

		internal static ScriptableObject LoadAsset(string file, string name)
		{
			XElement xml = XDocument.Load(file).Root;
			ScriptableObject so = ScriptableObject.CreateInstance(ResolveType((string)xml.Attribute("type")));
			so.name = name;
			Fill(so, xml, null);
			return so;
		}

		static GameObject Build(XElement e, Transform parent, List<(Component, XElement)> comps, string fallbackName)
		{
			GameObject g = new GameObject((string)e.Attribute("name") ?? fallbackName);
			RectTransform t = (RectTransform)g.transform;
			if (parent != null)
				t.SetParent(parent, false);
			foreach (XAttribute a in e.Attributes())
				switch (a.Name.LocalName)
				{
					case "active": g.active = bool.Parse(a.Value); break;
					case "tag": g.tag = a.Value; break;
					case "layer": g.layer = int.Parse(a.Value); break;
					case "pos": t.localPosition = (Vector3)Convert(a.Value, typeof(Vector3), null); break;
					case "size": t.sizeDelta = (Vector2)Convert(a.Value, typeof(Vector2), null); break;
					case "pivot": t.pivot = (Vector2)Convert(a.Value, typeof(Vector2), null); break;
					case "scale": t.localScale = (Vector3)Convert(a.Value + (a.Value.Count(ch => ch == ',') == 1 ? ",1" : ""), typeof(Vector3), null); break;
					case "rot": t.localRotation = Quaternion.Euler(0f, 0f, Float(a.Value)); break;
				}
			HashSet<Component> claimed = new HashSet<Component>();
			foreach (XElement child in e.Elements())
				if (child.Name.LocalName == "C")
				{
					Type type = ResolveType((string)child.Attribute("type"));
					Component c = g.components.FirstOrDefault(x => x.GetType() == type && !claimed.Contains(x)) ?? g.AddComponent(type);
					claimed.Add(c);
					comps.Add((c, child));
				}
				else if (child.Name.LocalName == "GameObject")
					Build(child, t, comps, "GameObject");
			return g;
		}

		static void Fill(object target, XElement e, GameObject root)
		{
			foreach (XAttribute a in e.Attributes().Where(a => a.Name.LocalName != "type"))
				Set(target, a.Name.LocalName, mt => Convert(a.Value, mt, root));
			foreach (XElement child in e.Elements())
				Set(target, child.Name.LocalName, mt => Nested(child, mt, root));
		}

		static void Set(object target, string member, Func<Type, object> value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, All | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					f.SetValue(target, value(f.FieldType));
					return;
				}
				PropertyInfo p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite)
				{
					p.SetValue(target, value(p.PropertyType));
					return;
				}
			}
			throw new MissingMemberException(target.GetType().Name, member);
		}

		static Type ItemType(Type t) { return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null; }

		static object MakeList(Type t, IEnumerable<object> items)
		{
			Type it = ItemType(t);
			IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(it));
			foreach (object o in items)
				list.Add(o);
			if (!t.IsArray)
				return list;
			Array a = Array.CreateInstance(it, list.Count);
			list.CopyTo(a, 0);
			return a;
		}

		static bool Simple(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" && t.IsValueType; }

		static object Nested(XElement e, Type t, GameObject root)
		{
			Type it = ItemType(t);
			if (it != null)
				return MakeList(t, e.Elements().Select(item => Simple(it) ? Convert((string)item.Attribute("value") ?? item.Value, it, root) : Nested(item, it, root)));
			object o = Cloner.New(t);
			Fill(o, e, root);
			return o;
		}

		static float Float(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

		static object Convert(string s, Type t, GameObject root)
		{
			Type it = ItemType(t);
			if (it != null)
				return MakeList(t, s.Split(';').Where(x => x.Trim().Length > 0).Select(x => Convert(x.Trim(), it, root)));
			if (t == typeof(string))
				return s;
			if (t.IsEnum)
				return Enum.Parse(t, s, true);
			if (t.IsPrimitive)
				return System.Convert.ChangeType(s.Trim(), t, CultureInfo.InvariantCulture);
			float[] f = t.IsValueType ? s.Split(',').Select(Float).ToArray() : null;
			if (t == typeof(Vector2))
				return new Vector2(f[0], f[1]);
			if (t == typeof(Vector3))
				return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
			if (t == typeof(Color))
				return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
			if (s.Length == 0)
				return null;
			if (t.GetField("calls", All) is FieldInfo calls && !typeof(Object).IsAssignableFrom(t))
				return Calls(s, t, calls, root);
			if (s.StartsWith("res:"))
				return Resources.Load(s.Substring(4), t == typeof(Object) ? typeof(GameObject) : t);
			Transform found = s == "." ? root.transform : root.transform.Find(s.StartsWith("./") ? s.Substring(2) : s);
			if (found == null)
				throw new ArgumentException("no object at path '" + s + "' in view " + root.name);
			if (t == typeof(GameObject) || t == typeof(Object))
				return found.gameObject;
			return found.GetComponent(t) ?? throw new ArgumentException("no " + t.Name + " at path '" + s + "' in view " + root.name);
		}

		static object Calls(string s, Type t, FieldInfo field, GameObject root)
		{
			object ev = Activator.CreateInstance(t, true);
			IList list = (IList)field.GetValue(ev);
			Type ct = ItemType(field.FieldType);
			foreach (string one in s.Split(';').Where(x => x.Trim().Length > 0))
			{
				string[] p = one.Trim().Split(':');
				object call = Activator.CreateInstance(ct, true);
				ct.GetField("target").SetValue(call, p[0].StartsWith("/") ? GameObject.Find(p[0]) : Convert(p[0], typeof(GameObject), root));
				ct.GetField("method").SetValue(call, p[1].Substring(p[1].LastIndexOf('.') + 1));
				string arg = p.Length > 2 ? string.Join(":", p.Skip(2)) : null;
				if (arg != null && arg.StartsWith("@"))
					ct.GetField("objectArgument").SetValue(call, Convert(arg.Substring(1), typeof(GameObject), root));
				else
					ct.GetField("argument").SetValue(call, arg);
				list.Add(call);
			}
			return ev;
		}

		internal static Type ResolveType(string name)
		{
			if (types.TryGetValue(name, out Type t))
				return t;
			HashSet<string> loaded = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name).ToHashSet();
			foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll").Where(d => !loaded.Contains(System.IO.Path.GetFileNameWithoutExtension(d))))
				try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type x in all)
				{
					types.TryAdd(x.FullName, x);
					if (!(x.Namespace ?? "").StartsWith("System") && !(x.Namespace ?? "").StartsWith("Microsoft") && (!types.TryGetValue(x.Name, out Type old) || !typeof(Object).IsAssignableFrom(old) && typeof(Object).IsAssignableFrom(x)))
						types[x.Name] = x;
				}
			}
			return types.TryGetValue(name, out t) ? t : throw new TypeLoadException("no type named '" + name + "'");
		}
	}
}
