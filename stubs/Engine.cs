// A stand-in of the engine's player loop, for the host and the tests: it starts behaviours, runs
// frames, calls what Invoke asked for and loads the scenes that the scripts ask for.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1 / 60f;
		// Host side: builds the named scene's objects and returns its script, or null when there is
		// no such scene; the current scene then stays.
		public static Func<string, MonoBehaviour> SceneLoader;
		public static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		static readonly List<(MonoBehaviour behaviour, string method, double due)> invoked = new List<(MonoBehaviour, string, double)>();
		static double time;

		public static void Start(MonoBehaviour behaviour)
		{
			Behaviours.Add(behaviour);
			Call(behaviour, "Awake");
			Call(behaviour, "Start");
		}

		public static void Step()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			foreach (var behaviour in Behaviours.ToArray())
				if (behaviour.gameObject.activeSelf)
					Call(behaviour, "Update");
			foreach (var call in invoked.ToArray())
				if (call.due <= time && invoked.Remove(call))
					Call(call.behaviour, call.method);
			Input.EndFrame();
			var loading = Application.loading;
			if (loading != null && loading.Advance())
			{
				Application.loading = null;
				Load(loading.sceneName);
			}
		}

		// A fresh start: nothing loaded, nothing saved, the engine's settings at their defaults.
		public static void Reset()
		{
			Behaviours.Clear();
			invoked.Clear();
			time = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			PlayerPrefs.DeleteAll();
			Input.EndFrame();
			Application.loading = null;
			Application.loadedLevelName = null;
			Application.isQuitting = false;
		}

		internal static void Schedule(MonoBehaviour behaviour, string method, float delay)
		{
			invoked.Add((behaviour, method, time + delay));
		}

		static void Load(string sceneName)
		{
			var script = SceneLoader(sceneName);
			if (script == null)
				return;
			Behaviours.Clear();
			invoked.Clear();
			Application.loadedLevelName = sceneName;
			Start(script);
		}

		static void Call(MonoBehaviour behaviour, string method)
		{
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
		}
	}
}
