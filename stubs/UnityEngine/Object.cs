// Stand-in for the Unity engine: Object, the base of every engine object, with Instantiate,
// Destroy and DontDestroyOnLoad. A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }

		static bool isNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return clone(original, true, position, rotation);
		}

		public static Object Instantiate(Object original)
		{
			return clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			// The root of the hierarchy is kept even when a child was passed, whereas Unity
			// applies DontDestroyOnLoad only to root objects and warns for others.
			g.keep = true;
		}

		// Copies the original's GameObject with its children and components; references into the
		// original's hierarchy are pointed at the copy. The copy is woken when its root is activated.
		static Object clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = copyTree(src, null, map);
			foreach (var kv in map)
				if (kv.Key is Component && !(kv.Key is Transform || kv.Key is Renderer)) copyFields((Component)kv.Key, (Component)kv.Value, map);
			root.name = src.name + "(Clone)";
			root.transform.position = place ? position : src.transform.position;
			root.transform.rotation = place ? rotation : src.transform.rotation;
			// The copy is always made active, whereas Unity's clone keeps the original's active
			// state, so an inactive original gives an inactive clone there.
			root.SetActive(true);
			return map[original];
		}

		static GameObject copyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name);
			g.active = false;
			g.layer = s.layer;
			g.transform.parent = parent;
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localScale = s.transform.localScale;
			g.transform.rotation = s.transform.rotation;
			g.renderer.enabled = s.renderer.enabled;
			g.renderer.material = new Material(s.renderer.material);
			map[s] = g;
			map[s.transform] = g.transform;
			map[s.renderer] = g.renderer;
			foreach (Component c in s.components)
			{
				if (c is Transform || c is Renderer) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in s.transform.children) copyTree(ch.gameObject, g.transform, map);
			if (parent != null) g.active = s.active;
			return g;
		}

		static void copyFields(Component a, Component b, Dictionary<Object, Object> map)
		{
			// Private fields are copied too and delegate fields never are, whereas Unity's
			// Instantiate copies only serialized fields and leaves the others at their defaults.
			for (Type t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(b, remap(f.GetValue(a), map));
			if (a is Behaviour) ((Behaviour)b).enabled = ((Behaviour)a).enabled;
		}

		static object remap(object v, Dictionary<Object, Object> map)
		{
			Object c;
			if (v is Object) return map.TryGetValue((Object)v, out c) ? c : v;
			if (v is Array)
			{
				var a = (Array)((Array)v).Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) a.SetValue(remap(a.GetValue(i), map), i);
				return a;
			}
			if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(remap(e, map));
				return l;
			}
			return v;
		}
	}
}
