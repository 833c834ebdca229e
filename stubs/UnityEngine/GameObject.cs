// Stand-in for the Unity engine: GameObject and Transform. Every GameObject has a Transform and a
// Renderer; a child's position follows its parent's, scale and rotation stay per object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep;

		public int layer;
		public Transform transform { get; private set; }
		public Renderer renderer { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			renderer = new Renderer { gameObject = this };
			components.Add(transform);
			components.Add(renderer);
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) Engine.wakeTree(this);
			else Engine.stopInactive();
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.wake((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T) return (T)(object)c;
			return default(T);
		}

		// Finds an active object by name, or by a path "a/b" of names up its parents.
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in Engine.objects)
			{
				if (!g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
				if (i < 0) return g;
			}
			return null;
		}
	}

	public class Transform : Component
	{
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + localPosition; }
			set { localPosition = parentT == null ? value : value - parentT.position; }
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				if (!Engine.building) Engine.wakeTree(gameObject);
			}
		}
	}
}
