// The start: does the engine's part for the game's scenes. It loads "Menu", then reads the
// player's actions from standard input, one a line, runs a frame after each and shows the scene.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Engine.SceneLoader = Scenes.Build;
Application.LoadLevel("Menu");
Engine.Step();
Show();
string line;
while (!Application.isQuitting && (line = Console.ReadLine()) != null)
{
	int frames = Act(line.Trim());
	if (frames < 0)
	{
		Console.WriteLine("Unknown action: " + line);
		continue;
	}
	for (int i = 0; i < frames && !Application.isQuitting; i++)
		Engine.Step();
	Show();
}
if (Application.isQuitting)
	Console.WriteLine("The application quit.");

// Carries out one action and returns the frames to run after it, or -1 for a line it does not know.
static int Act(string line)
{
	var script = Engine.Behaviours[0];
	var words = line.Split(' ', 3);
	var handler = script.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
	if (handler != null)
		handler.Invoke(script, null);
	else if (script.GetType().GetField(line)?.GetValue(script) is Toggle toggle)
		toggle.isOn = !toggle.isOn;
	else if (line == "Escape")
		Input.Release(KeyCode.Escape);
	else if (line == "touch")
		Input.touchCount = 1;
	else if (words[0] == "type" && words.Length > 1 && script.GetType().GetFields().Select(field => field.GetValue(script)).OfType<InputField>().FirstOrDefault() is InputField input)
		input.text = line.Substring(5);
	else if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out var frames) && frames >= 0)
		return frames;
	else if (words[0] == "set" && words.Length == 3 && typeof(ECDGlobalVariables).GetField(words[1]) is FieldInfo global)
		global.SetValue(null, Convert.ChangeType(words[2], global.FieldType));
	else
		return -1;
	return 1;
}

// Writes what the player sees: the scene, the listener volume, the time scale and the script's objects.
static void Show()
{
	var script = Engine.Behaviours[0];
	Console.WriteLine($"[{Application.loadedLevelName}] volume {AudioListener.volume}, time scale {Time.timeScale}");
	foreach (var field in script.GetType().GetFields())
	{
		var value = field.GetValue(script);
		if (value is Array items)
			for (int i = 0; i < items.Length; i++)
				Describe($"{field.Name}[{i}]", items.GetValue(i));
		else
			Describe(field.Name, value);
	}
}

static void Describe(string name, object value)
{
	if (value is AudioSource)
		return;
	var gameObject = value is Component component ? component.gameObject : (GameObject)value;
	var shown = value switch
	{
		Text text => $" \"{text.text}\"",
		InputField input => $" \"{input.text}\"",
		Toggle toggle => toggle.isOn ? " on" : " off",
		Image image when image.alpha != 1 => " alpha " + image.alpha,
		_ => "",
	};
	float angle = gameObject.GetComponent<RectTransform>().localEulerAngles.z;
	if (angle != 0)
		shown += $" turned {angle:0.#}°";
	Console.WriteLine($"  {name}: {(gameObject.activeSelf ? "shown" : "hidden")}{shown}");
}
