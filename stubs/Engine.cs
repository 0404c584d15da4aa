// Stand-in for the Unity engine (UnityEngine): time, input, stored prefs, the application, devices and the simple components.
// Members marked "Host-side" are not Unity's: the example and the tests use them to play the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1 / 60f;
		public static float fixedDeltaTime = 0.02f;
		public static float time;
		public static int frameCount;
		/// <summary>Host-side: the fixed length of a frame.</summary>
		public static float frameTime = 1 / 60f;
	}

	public enum KeyCode { None, A, D, F, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static Dictionary<string, int> held = new Dictionary<string, int>();
		public static Vector3 acceleration;
		public static Touch[] touches { get; private set; } = new Touch[0];

		static string Name(KeyCode key) { return key >= KeyCode.Alpha1 ? (key - KeyCode.Alpha1 + 1).ToString() : key.ToString(); }
		public static bool GetKey(KeyCode key) { return held.ContainsKey(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		/// <summary>True in the first frame the key is held only.</summary>
		public static bool GetKeyDown(string name) { return held.ContainsKey(name) && held[name] == Time.frameCount; }

		/// <summary>Host-side: holds a key from the next frame on.</summary>
		public static void Hold(KeyCode key) { if (!GetKey(key)) held[Name(key)] = Time.frameCount + 1; }
		/// <summary>Host-side: releases a held key.</summary>
		public static void Release(KeyCode key) { held.Remove(Name(key)); }
		/// <summary>Host-side: touches at these screen points during the next frame.</summary>
		public static void SetTouches(params Vector2[] points)
		{
			touches = Array.ConvertAll(points, p => new Touch { position = p });
		}
		internal static void EndFrame() { touches = new Touch[0]; }
		internal static void Clear() { held.Clear(); touches = new Touch[0]; acceleration = Vector3.zero; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.ContainsKey(key) ? ints[key] : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum RuntimePlatform { IPhonePlayer, Android, OSXPlayer, WindowsPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static string loadedLevelName = "";
		/// <summary>Host-side: the last URL opened.</summary>
		public static string openedURL;
		/// <summary>Loading a scene clears the current one; the host then builds the new scene.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Scene.Unload();
		}
		public static void OpenURL(string url) { openedURL = url; }
		internal static void Clear() { loadedLevelName = ""; openedURL = null; platform = RuntimePlatform.IPhonePlayer; Social.reported.Clear(); }
	}

	public static class Screen
	{
		/// <summary>Settable by the host.</summary>
		public static int width = 1136, height = 640;
	}

	public static class SystemInfo
	{
		/// <summary>Settable by the host.</summary>
		public static string deviceModel = "iPhone7,2";
		public static string operatingSystem = "iPhone OS 8.1";
	}

	public enum iPhoneGeneration { Unknown, iPhone4, iPhone5, iPhone5S, iPhone6, iPhone6Plus, iPadAir2 }

	public static class iPhoneSettings
	{
		/// <summary>Settable by the host.</summary>
		public static iPhoneGeneration generation = iPhoneGeneration.iPhone6;
	}

	/// <summary>Game Center is a sign-in service: no player is signed in, so a report is kept here and answers false.</summary>
	public static class Social
	{
		/// <summary>Host-side: the scores reported.</summary>
		public static List<long> reported = new List<long>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reported.Add(score);
			callback(false);
		}
	}

	/// <summary>Resources.Register is host-side: a registered prefab is an asset, out of the scene, and does not run.</summary>
	public static class Resources
	{
		internal static Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
		public static Object Load(string name, Type type) { return assets.ContainsKey(name) ? assets[name] : null; }

		public static GameObject Register(string name, GameObject prefab)
		{
			foreach (GameObject g in Scene.Tree(prefab)) { g.asset = true; Scene.objects.Remove(g); }
			prefab.SetActiveQuiet(true);
			assets[name] = prefab;
			return prefab;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}
}
