// Stand-in for the Unity engine (UnityEngine), which runs only inside Unity: the members that the
// game's scripts call, holding the values they are given, and Engine, a small driver that plays the
// engine's part of calling the scripts frame by frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void DestroyImmediate(Object o)
		{
			o.destroyed = true;
			Component component = o as Component;
			if (component != null)
				component.gameObject.components.Remove(component);
			GameObject go = o as GameObject;
			if (go != null)
			{
				Engine.objects.Remove(go);
				foreach (Component c in go.components)
					c.destroyed = true;
			}
		}

		// No level is unloaded here (Application.LoadLevel only records it), so every object outlives it.
		public static void DontDestroyOnLoad(Object o)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default(T);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.Find(go => go.activeSelf && go.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float d)
		{
			return new Vector3(v.x * d, v.y * d, v.z * d);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color yellow { get { return new Color(1f, 1f, 0f, 1f); } }

		public static Color Lerp(Color from, Color to, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Gizmos
	{
		public static Color color = new Color(1f, 1f, 1f, 1f);
		// Every cube drawn, with the colour it was drawn in, so a run can see what was drawn.
		public static readonly List<(Vector3 center, Vector3 size, Color color)> cubes = new List<(Vector3 center, Vector3 size, Color color)>();

		public static void DrawCube(Vector3 center, Vector3 size)
		{
			cubes.Add((center, size, color));
		}
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Math.Sign(target - current) * maxDelta;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class PlayerPrefs
	{
		// What Save wrote lies in a file beside the running program and is read back at the next start.
		private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		private static readonly Dictionary<string, string> values = File.Exists(path)
			? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
			: new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v;
			return values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v;
			return values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}
	}

	public static class Application
	{
		// No scene is loaded here: the level asked is recorded, for the program that plays the engine's part.
		public static int loadedLevel { get; internal set; }
		public static event Action quitting;

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
		}

		public static void Quit()
		{
			if (quitting != null)
				quitting();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// Stand-in for the platform's sign-in and leaderboards: signing in succeeds, and what is reported or
	// opened is kept.
	public static class Social
	{
		public static readonly SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();
		public static readonly List<(long score, string board)> reported = new List<(long score, string board)>();
		public static int leaderboardShown;

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reported.Add((score, board));
			if (callback != null)
				callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			leaderboardShown++;
		}
	}

	// The engine's part for scripts. Each frame advances Time by the frame, then calls Awake on every
	// behaviour of an active object not yet awake, then Start on those not yet started, then Update.
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		public static void RunFrames(int count, float deltaTime = 1f / 60f)
		{
			for (int i = 0; i < count; i++)
				RunFrame(deltaTime);
		}

		public static void RunFrame(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Live())
				if (!b.awoken && Runs(b, false))
				{
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (MonoBehaviour b in Live())
				if (b.awoken && !b.started && Runs(b, true))
				{
					b.started = true;
					Call(b, "Start");
				}
			foreach (MonoBehaviour b in Live())
				if (b.started && Runs(b, true))
					Call(b, "Update");
		}

		// A new scene: every object is destroyed and the engine's clocks and records start again.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Object.DestroyImmediate(go);
			Time.time = 0f;
			Time.deltaTime = 0f;
			Application.loadedLevel = 0;
			Gizmos.cubes.Clear();
			Social.localUser.authenticated = false;
			Social.reported.Clear();
			Social.leaderboardShown = 0;
		}

		private static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b)
						live.Add(b);
			return live;
		}

		private static bool Runs(MonoBehaviour b, bool needsEnabled)
		{
			return b && b.gameObject.activeSelf && (b.enabled || !needsEnabled);
		}

		private static void Call(MonoBehaviour b, string name)
		{
			MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback(true);
		}
	}
}
