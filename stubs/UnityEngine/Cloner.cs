// Stand-in for the Unity engine's Instantiate: copies a whole hierarchy, making each component new
// and copying its serialised fields; references into the copied hierarchy point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly object Skip = new object();

		internal static Object Clone(Object original)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(src, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null) CopyFields(from, pair.Value, typeof(Component), map);
			}
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			if (!Engine.deferring && root.activeInHierarchy)
			{
				List<GameObject> subtree = new List<GameObject>();
				root.transform.Collect(subtree);
				foreach (GameObject g in subtree)
					if (!g.destroyed && g.activeInHierarchy) Engine.WakeAll(g);
			}
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject Copy(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			map[src] = dst;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst._activeSelf = src._activeSelf;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n._gameObject = dst;
				if (c is Behaviour) ((Behaviour)n)._enabled = ((Behaviour)c)._enabled;
				dst.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = Copy(child.gameObject, map);
				cc.transform._parent = dst.transform;
				dst.transform.children.Add(cc.transform);
			}
			return dst;
		}

		static void CopyFields(object from, object to, Type stop, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					object v = Remap(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			// A null field stays null in the copy. Unity's serialiser has no null for a field
			// whose type is one of the game's own [Serializable] classes, so Unity gives the copy
			// a new instance with default values instead.
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			Type vt = v.GetType();
			if (vt.IsValueType || v is string) return v;
			if (vt.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(vt.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(vt);
				foreach (object item in (IList)v) list.Add(Remap(item, map));
				return list;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt) && !(v is IEnumerable))
			{
				object copy = Activator.CreateInstance(vt, true);
				CopyFields(v, copy, typeof(object), map);
				return copy;
			}
			return Skip;
		}
	}
}
