// Stand-in for the Unity engine: Debug, PlayerPrefs, Application, Screen, Time, Input, Cursor,
// Texture2D, WWW and WaitForSeconds.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// With no onLog set, Log output is dropped while LogError goes to standard error; Unity
		/// keeps both in its log.
		/// </summary>
		public static void Log(object message) { if (Engine.onLog != null) Engine.onLog("" + message); }

		public static void LogError(object message)
		{
			if (Engine.onLog != null) Engine.onLog("" + message);
			else Console.Error.WriteLine(message);
		}
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> strings = new Dictionary<string, string>();
		public static void SetString(string key, string value) { strings[key] = value; }
		public static string GetString(string key, string defaultValue = "") { string v; return strings.TryGetValue(key, out v) ? v : defaultValue; }
	}

	public static class Application
	{
		static string data, streaming, persistent;

		public static string dataPath { get { return data ?? Path.GetFullPath("Assets"); } set { data = value; } }
		public static string streamingAssetsPath { get { return streaming ?? dataPath + "/StreamingAssets"; } set { streaming = value; } }
		public static string persistentDataPath
		{
			get { return persistent ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "match3save"); }
			set { persistent = value; }
		}

		/// <summary>
		/// Only sets the flag that hasQuit reads, and frames go on running, while a Unity player
		/// closes.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
		public static void LoadLevel(string name) { Engine.loads.Add(new KeyValuePair<string, bool>(name, false)); }
		public static void LoadLevelAdditive(string name) { Engine.loads.Add(new KeyValuePair<string, bool>(name, true)); }
		internal static void reset() { data = streaming = persistent = null; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	// A 1024x768 display; SetResolution is recorded.
	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool fullScreen { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = 1024, height = 768 }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	// Frames are a fixed 1/30 s of game time, scaled by timeScale.
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get { return timeScale / 30f; } }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mouse; } }
	}

	public enum CursorMode { Auto, ForceSoftware }

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	}

	// Reads a file:// URL or a plain path from disk at once, so it is always done.
	public class WWW
	{
		public string text { get; private set; } = "";
		public byte[] bytes { get; private set; } = new byte[0];

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path))
			{
				bytes = File.ReadAllBytes(path);
				text = File.ReadAllText(path);
			}
		}

		// Takes the size of a JPEG image; the pixels are not kept.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			// A PNG or other non-JPEG file leaves the texture size unchanged, while Unity's
			// LoadImageIntoTexture also reads PNG.
			for (int i = 2; i + 8 < bytes.Length && bytes[i] == 0xFF; i += 2 + (bytes[i + 2] << 8 | bytes[i + 3]))
			{
				if (bytes[i + 1] >= 0xC0 && bytes[i + 1] <= 0xC3)
				{
					tex.height = bytes[i + 5] << 8 | bytes[i + 6];
					tex.width = bytes[i + 7] << 8 | bytes[i + 8];
					return;
				}
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
