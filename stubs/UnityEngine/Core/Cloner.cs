// Stand-in for Unity's object cloning (Instantiate), written for this project: copies a whole tree with serialized fields, references remapped into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly HashSet<Type> core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(Transform), typeof(RectTransform) };

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object copy = (Object)New(original.GetType());
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root;
			Engine.Building++;
			try
			{
				root = CopyTree(src, map);
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform))
						CopyFields(c, pair.Value, map);
			}
			finally
			{
				Engine.Building--;
			}
			root.name = src.name + "(Clone)";
			foreach (GameObject g in root.Tree(true))
			{
				g.template = false;
				Engine.Register(g);
			}
			Transform t = root.transform;
			t.localPosition = src.transform.position;
			t.localRotation = src.transform.rotation;
			Engine.Refresh(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.activeSelf };
			RectTransform from = (RectTransform)src.transform, to = (RectTransform)g.transform;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.sizeDelta = from.sizeDelta;
			to.pivot = from.pivot;
			to.anchorMin = from.anchorMin;
			to.anchorMax = from.anchorMax;
			map[src] = g;
			map[from] = to;
			foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component n = (Component)New(c.GetType());
				g.Attach(n);
				if (c is Behaviour b)
					((Behaviour)n).enabledFlag = b.enabledFlag;
				map[c] = n;
			}
			foreach (Transform child in from.children.Where(c => !c.destroyed))
				CopyTree(child.gameObject, map).transform.SetParent(to, false);
			return g;
		}

		internal static object New(Type t)
		{
			return t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && !core.Contains(t) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
						&& (t.Assembly == stubs || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)))
						yield return f;
		}

		static bool Serializable(Type t)
		{
			// Jagged arrays and nested lists such as List<int[]> pass this check, though Unity's
			// serializer skips fields of such nested container types.
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == stubs
				|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), map));
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			// A null field stays null in the copy, while Unity's serializer fills a null field of
			// a plain serializable class with a new instance.
			if (v == null || v is string || v is Delegate)
				return v is Delegate ? null : v;
			// A plain object reached twice is copied once and shared in the clone, whereas Unity's
			// serializer gives each field its own copy unless SerializeReference is used.
			if (map.TryGetValue(v, out object done))
				return done;
			if (v is Object)
				return v;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t.Namespace == "UnityEngine" && t.IsValueType && t.Assembly == stubs && !t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Any(f => !f.FieldType.IsValueType))
				return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = r;
				for (int i = 0; i < a.Length; i++)
					r.SetValue(Copy(a.GetValue(i), map), i);
				return r;
			}
			if (v is IList list && t.IsGenericType)
			{
				IList r = (IList)Activator.CreateInstance(t);
				map[v] = r;
				foreach (object item in list)
					if (!(item is Delegate))
						r.Add(Copy(item, map));
				return r;
			}
			if (v is IDictionary dict && t.IsGenericType)
			{
				IDictionary r = (IDictionary)Activator.CreateInstance(t);
				map[v] = r;
				foreach (DictionaryEntry e in dict)
					r[Copy(e.Key, map)] = Copy(e.Value, map);
				return r;
			}
			if (t.Namespace != null && t.Namespace.StartsWith("System"))
				return v;
			object c = New(t);
			if (!t.IsValueType)
				map[v] = c;
			CopyFields(v, c, map);
			return c;
		}
	}
}
