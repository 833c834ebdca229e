// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines) and the built-in
// components the game uses. Renderers, cameras, sounds and particles keep state only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Debug.Log(message); }

		// Runs the routine up to its first yield now, like Unity; the rest runs in the frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { e = routine, owner = this };
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				c.done = true;
				return c;
			}
			Engine.routines.Add(c);
			Engine.step(c);
			return c;
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator e;
		internal MonoBehaviour owner;
		internal bool done;
		internal Coroutine waitFor;
		internal double resumeAt;
		internal int stepFrame;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
	}

	public class Material : Object
	{
		Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public Material() { }
		public Material(Material source) { textures = new Dictionary<string, Texture2D>(source.textures); }
		public void SetTexture(string propertyName, Texture2D texture) { textures[propertyName] = texture; }
	}

	// Camera.main is a camera of its own, outside the scene; world and screen units are the same.
	public class Camera : Behaviour
	{
		static Camera mainCamera;
		public static Camera main { get { return mainCamera ?? (mainCamera = new Camera()); } }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public int particleCount { get; private set; }
		public void Emit() { particleCount++; }
	}
}
