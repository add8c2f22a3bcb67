// Stand-in for the game engine's value types, assets and services (maths, time, input, screen, sound,
// camera, logging, application, web requests). Assets are blank placeholders: nothing is drawn or played.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public bool Contains(Vector3 p) { return Contains((Vector2)p); }
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public Bounds(Vector3 center, Vector3 size) { min = center - size * 0.5f; max = center + size * 0.5f; }
		public Vector3 center { get { return (min + max) * 0.5f; } }
		public void Encapsulate(Bounds b)
		{
			min = new Vector3(Math.Min(min.x, b.min.x), Math.Min(min.y, b.min.y), Math.Min(min.z, b.min.z));
			max = new Vector3(Math.Max(max.x, b.max.x), Math.Max(max.y, b.max.y), Math.Max(max.z, b.max.z));
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Ray(Vector3 origin) { this.origin = origin; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	/// <summary>An orthographic view whose world units are screen pixels around the screen's centre.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity projects through the camera's transform and projection, but this stub ignores both
		/// and only shifts by half the screen, so (0, 0) maps to (640, 360) at 1280 by 720.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, p.z); }
		/// <summary>
		/// Unity's Ray also carries a direction; here only the origin is set, by undoing the shift
		/// used in WorldToScreenPoint.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x - Screen.width / 2f, p.y - Screen.height / 2f, 0)); }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public static class AudioListener { public static float volume = 1; }

	public static class Screen
	{
		/// <summary>
		/// Unity reports the real window size and does not let these be assigned; here they are
		/// fixed defaults that any code can overwrite.
		/// </summary>
		public static int width = 1280, height = 720;
		public static float dpi = 160;
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>Both bounds are included.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>0, the default, is this host, which the scripts never name.</summary>
	public enum RuntimePlatform { WindowsPlayer = 1 }

	public static class Input
	{
		/// <summary>There is no keyboard: every axis rests at zero.</summary>
		public static float GetAxis(string axisName) { return 0f; }
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform;
		/// <summary>GAME_DATA_DIR when set, else a folder under the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		/// <summary>The level loads at the end of the current frame.</summary>
		public static void LoadLevel(string name) { Debug.Log("LoadLevel: " + name); Engine.RequestLevel(name); }
		/// <summary>
		/// Unity opens the address in the system browser; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A real HTTP GET, finished by the time the coroutine that yields it resumes.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string text = "", error;
		public WWW(string url)
		{
			try
			{
				HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
				text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}
	}
}
