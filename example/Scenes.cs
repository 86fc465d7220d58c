using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built as their scene files would hold them: one object with the scene's
/// script, and a shown object for every public field of the script, arrays as long as the
/// script indexes them.
/// </summary>
public static class Scenes
{
	static readonly Dictionary<string, (Type script, int arrayLength)> scenes = new Dictionary<string, (Type, int)>()
	{
		["Menu"] = (typeof(InputMAnagerScriptMenu), 7),
		["ModeSelection"] = (typeof(InputManagerModeSelection), 3),
		["ObjectiveMode"] = (typeof(InputMAnagerScriptObjectiveMood), 0),
		["TimeTrial"] = (typeof(InputMAnagerScriptTimeTrialMood), 0),
		["CCPPlayScene1"] = (typeof(inputManagerScript), 6),
	};

	// Engine.SceneLoader: a scene loads only under its own name.
	public static MonoBehaviour Build(string name)
	{
		if (!scenes.TryGetValue(name, out var scene))
		{
			Console.WriteLine(name + " has no script in this project; the scene stays as it is.");
			return null;
		}
		var script = (MonoBehaviour)new GameObject().AddComponent(scene.script);
		foreach (var field in scene.script.GetFields())
		{
			if (!field.FieldType.IsArray)
			{
				field.SetValue(script, Create(field.FieldType, field.Name));
				continue;
			}
			var items = Array.CreateInstance(field.FieldType.GetElementType(), scene.arrayLength);
			for (int i = 0; i < items.Length; i++)
				items.SetValue(Create(field.FieldType.GetElementType(), field.Name), i);
			field.SetValue(script, items);
		}
		if (script is InputMAnagerScriptMenu menu)
			menu.toggle_Sound.onValueChanged += isOn => menu.SoundOn();
		return script;
	}

	// UI objects carry a RectTransform; the wheel and the menu buttons also a Rigidbody2D.
	static object Create(Type type, string field)
	{
		var gameObject = new GameObject();
		if (type == typeof(AudioSource))
			return gameObject.AddComponent(type);
		var rect = gameObject.AddComponent(typeof(RectTransform));
		if (field == "Image_MenuBG" || field == "MenuButtons")
			gameObject.AddComponent(typeof(Rigidbody2D));
		if (type == typeof(GameObject))
			return gameObject;
		return type == typeof(RectTransform) ? rect : gameObject.AddComponent(type);
	}
}
