// A plain stand-in of the parts of the Unity engine (UnityEngine) that the game's scripts call, so
// that they build and run without Unity. It is not the engine: it draws, simulates and plays nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject
	{
		readonly List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject => this;

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in components)
				if (component is T found)
					return found;
			return null;
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		// Calls the named method, private too, once that much game time has passed.
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, time);
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		// Set by the host for the one frame in which the screen is touched.
		public static int touchCount;

		public static bool GetKeyUp(KeyCode key) => released.Contains(key);

		// Host side: the key is reported up during the next frame.
		public static void Release(KeyCode key)
		{
			released.Add(key);
		}

		internal static void EndFrame()
		{
			released.Clear();
			touchCount = 0;
		}
	}

	public static class Application
	{
		// Host side: the scene last loaded, and whether Quit was called.
		public static string loadedLevelName;
		public static bool isQuitting;
		internal static AsyncOperation loading;

		public static void LoadLevel(string name)
		{
			loading = new AsyncOperation(name, 0);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return loading = new AsyncOperation(name, AsyncOperation.Frames);
		}

		public static void Quit()
		{
			isQuitting = true;
		}

		// There is no browser here: the address is written out instead.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	// A scene load that completes after a number of frames; Engine.Step advances it.
	public class AsyncOperation
	{
		internal const int Frames = 6;
		internal readonly string sceneName;
		readonly int frames;
		int elapsed;

		internal AsyncOperation(string sceneName, int frames)
		{
			this.sceneName = sceneName;
			this.frames = frames;
		}

		public float progress => frames == 0 ? 1 : Math.Min(1, (float)elapsed / frames);
		public bool isDone { get; private set; }

		internal bool Advance()
		{
			return isDone = ++elapsed >= frames;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	// Saved settings, kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

		public static bool HasKey(string key) => saved.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
		public static string GetString(string key) => saved.TryGetValue(key, out var value) && value is string text ? text : "";

		public static void SetInt(string key, int value)
		{
			saved[key] = value;
		}

		public static void SetString(string key, string value)
		{
			saved[key] = value;
		}

		public static void DeleteAll()
		{
			saved.Clear();
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) => (int)Math.Floor(f);

		// Moves a toward b the shorter way round the circle, by the share t of the difference.
		public static float LerpAngle(float a, float b, float t)
		{
			float delta = (b - a) % 360;
			if (delta < 0)
				delta += 360;
			if (delta > 180)
				delta -= 360;
			return a + delta * Math.Clamp(t, 0, 1);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class RectTransform : Component
	{
		Vector3 angles;
		public Vector3 localPosition;

		// Read back wrapped into [0, 360), as the engine reports them.
		public Vector3 localEulerAngles
		{
			get => new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z));
			set => angles = value;
		}

		public void Rotate(float x, float y, float z)
		{
			angles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
		}

		static float Wrap(float angle)
		{
			angle %= 360;
			return angle < 0 ? angle + 360 : angle;
		}
	}

	// Holds the settings the scripts give it; nothing is simulated.
	public class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public bool isKinematic;
	}
}

namespace UnityEngine.SocialPlatforms
{
	// The scripts import this namespace and use nothing from it; a namespace needs a type to exist.
	public interface ILocalUser
	{
	}
}
