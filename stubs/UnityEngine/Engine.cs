// Stand-in for the Unity 4.6 engine's services (time, input, application, screen) and its asset and
// device classes, which hold their values and make no sound or picture. Members marked "host" are the
// stand-in's own, for the host program that does the Unity player's part.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; } // the host's unscaled frame time, and the time spent in another app
		internal static float scaledTime;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		internal static bool mouse, mouseBefore;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }
		/// <summary>
		/// Only button 0 can read as held in this stub; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !mouseBefore; }
		/// <summary>
		/// An axis or button name that was never set gives 0 or false in this stub, whereas Unity
		/// throws an ArgumentException for names not set up in the Input Manager.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButton(string name) { return buttons.Contains(name); }

		// host: the state for the next frames
		public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
		public static void SetMouse(bool held, float x, float y) { mouse = held; mousePosition = new Vector3(x, y, 0); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool held) { if (held) buttons.Add(name); else buttons.Remove(name); }
	}

	public static class Application
	{
		internal static string pendingLevel;
		public static string loadedLevelName { get; internal set; }
		public static int targetFrameRate;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarChaseGame");
		public static bool quitRequested; // host
		public static readonly List<string> openedURLs = new List<string>(); // host
		public static readonly HashSet<string> installedApps = new HashSet<string>(); // host: URL schemes whose app opens and keeps the player 5 s

		public static void LoadLevel(string name) { pendingLevel = name; }
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL " + url);
			if (installedApps.Contains(url.Substring(0, url.IndexOf(':')))) Time.realtimeSinceStartup += 5;
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public static ScreenOrientation orientation;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Handheld
	{
		public static readonly List<string> moviesPlayed = new List<string>(); // host
		public static void PlayFullScreenMovie(string file, Color background, FullScreenMovieControlMode control, FullScreenMovieScalingMode scaling)
		{
			moviesPlayed.Add(file);
			Debug.Log("Movie: " + file);
		}
	}

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// ReadPixels and Apply do nothing in this stub, whereas Unity copies screen pixels into
		/// the texture and uploads it.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main
		{
			get
			{
				// The Camera's enabled flag is not checked in this stub, whereas Unity's
				// Camera.main skips disabled cameras.
				foreach (GameObject go in Host.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
	}
}
