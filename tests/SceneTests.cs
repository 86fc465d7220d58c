/*
 * Checks the menu, mode selection, level picker and play scene scripts by loading each scene
 * through the engine, stepping frames and reading back widgets, sounds, saved preferences and the
 * static globals in ECDGlobalVariables. The constructor resets the engine and every global before
 * each test, because xUnit builds a fresh instance per test and all of that state is static. Open
 * loads a scene and steps once, so Current is then the new scene's script. The helpers read mode
 * flags, sound state and visibility, so each test can seed state, act through a handler or key and
 * assert on the result.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a feature of the scripts, each on a scene built by the example and run by the
/// engine stand-in's player loop, with the handlers called as their buttons would.
/// </summary>
public class SceneTests
{
	/// <summary>
	/// Receives everything the scripts write to the console, so tests can look for logged messages
	/// and opened URLs.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public SceneTests()
	{
		// Resetting first clears the previous test's scene and behaviours before the globals are
		// rebuilt.
		Engine.Reset();
		// Gives every static global a new default instance of its type, for example false for a
		// bool flag and 0 for a count.
		foreach (var field in typeof(ECDGlobalVariables).GetFields())
			field.SetValue(null, Activator.CreateInstance(field.FieldType));
		// Starts each test with sound on; tests that need it off set it to 0 themselves.
		ECDGlobalVariables.Sound = 1;
		// Scene loads go through Scenes.Build, so loading "Menu" or "CCPPlayScene1" builds that
		// scene's objects.
		Engine.SceneLoader = Scenes.Build;
		Console.SetOut(output);
	}

	/// <summary>
	/// After a scene load and one step, the first behaviour is that scene's script.
	/// </summary>
	static MonoBehaviour Current => Engine.Behaviours[0];

	/// <summary>
	/// The step makes the requested load take effect. The dynamic return lets a caller assign the
	/// script to its own type or call handlers that differ per scene.
	/// </summary>
	static dynamic Open(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
		return Current;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Step();
	}

	/// <summary>
	/// Releasing the key and then stepping lets the scripts' update see Escape as if the player had
	/// pressed it.
	/// </summary>
	static void Escape()
	{
		Input.Release(KeyCode.Escape);
		Engine.Step();
	}

	/// <summary>
	/// The mode flags are every global whose name contains "Mood", plus EndLessMode.
	/// </summary>
	static System.Reflection.FieldInfo[] ModeFlags => typeof(ECDGlobalVariables).GetFields().Where(flag => flag.Name.Contains("Mood") || flag.Name == "EndLessMode").ToArray();

	/// <summary>
	/// Turning every flag on lets a test show that a scene clears them when it opens.
	/// </summary>
	static void SetModeFlags()
	{
		foreach (var field in ModeFlags)
			field.SetValue(null, true);
	}

	static string[] ModeFlagsSet() => ModeFlags.Where(field => (bool)field.GetValue(null)).Select(field => field.Name).ToArray();

	/// <summary>
	/// A default of -1 tells an unsaved Volume apart from a saved 0.
	/// </summary>
	static (float listener, int global, int saved) Sound() => (AudioListener.volume, ECDGlobalVariables.Sound, PlayerPrefs.GetInt("Volume", -1));

	/// <summary>
	/// Reads the object's own active flag, not whether its parents are active.
	/// </summary>
	static bool Shown(Component component) => component.gameObject.activeSelf;

	[Fact]
	public void MenuOpeningClearsFlagsAndSeedsOnlyMissingUnlocks()
	{
		SetModeFlags();
		// OML2 and TML1 are saved beforehand, so the expected values show that saved unlocks are
		// kept rather than overwritten.
		PlayerPrefs.SetInt("OML2", 1);
		PlayerPrefs.SetInt("TML1", 0);
		InputMAnagerScriptMenu menu = Open("Menu");
		Assert.Empty(ModeFlagsSet());
		var keys = new[] { "OML1", "OML2", "OML3", "OML4", "TML1", "TML2", "TML3", "TML4", "Volume" };
		// Keys still missing are seeded: OML1 to 1, the other unlocks to 0, and Volume to 1 from
		// the global Sound.
		Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0, 1 }, keys.Select(key => PlayerPrefs.GetInt(key, -1)));
		Assert.False(Shown(menu.Image_Help) || menu.LoadingBar.activeSelf);
	}

	[Theory, InlineData(0), InlineData(1)]
	public void MenuRestoresTheSavedSound(int saved)
	{
		PlayerPrefs.SetInt("Volume", saved);
		// Setting the global to the opposite value shows that the saved preference, not the
		// global, decides the sound.
		ECDGlobalVariables.Sound = 1 - saved;
		InputMAnagerScriptMenu menu = Open("Menu");
		Assert.Equal(saved == 1, menu.toggle_Sound.isOn);
		Assert.Equal(((float)saved, saved, saved), Sound());
	}

	[Fact]
	public void SoundToggleFlipsOnlyBetweenZeroAndOne()
	{
		InputMAnagerScriptMenu menu = Open("Menu");
		menu.toggle_Sound.isOn = false;
		Assert.Equal((0f, 0, 0), Sound());
		menu.toggle_Sound.isOn = true;
		Assert.Equal((1f, 1, 1), Sound());
		// With the listener at 0.5 the toggle changes neither the volume, the global nor the saved
		// value, because it only switches between exactly 0 and 1.
		AudioListener.volume = 0.5f;
		menu.toggle_Sound.isOn = false;
		Assert.Equal((0.5f, 1, 1), Sound());
	}

	[Fact]
	public void WheelTurnsBackAtBothWindowsAndButtonsSendIt()
	{
		InputMAnagerScriptMenu menu = Open("Menu");
		var wheel = menu.Image_MenuBG.gameObject.GetComponent<RectTransform>();
		// The clockwise sound plays in the window (179, 180) and the wheel turns down; the
		// anticlockwise one in (0, 2) and it turns up.
		foreach (var (sound, low, high, turn) in new[] { (menu.Sound_clckwise, 179f, 180f, -1), (menu.Sound_anticlckwise, 0f, 2f, 1) })
		{
			// Steps until the wheel's sound starts, giving up after 1000 frames. Before holds the
			// angle on the frame that triggered it, so it must lie in the window, and the sign of
			// the change gives the direction of the turn.
			float before;
			int frames = 0;
			do
			{
				before = wheel.localEulerAngles.z;
				Engine.Step();
			}
			while (!sound.isPlaying && ++frames < 1000);
			Assert.InRange(before, low, high);
			Assert.Equal(turn, Math.Sign(wheel.localEulerAngles.z - before));
		}

		// Hidden first, so the later check proves that one of the handlers shows the name entry
		// again.
		menu.UserName.gameObject.SetActive(false);
		foreach (var (handler, target) in new[] { ("OnShopButtonClick", 10), ("OnAchievmentsButtonClick", 312), ("OnHelpButtonClick", 254), ("OnShareButtonClick", 190), ("OnSettingButtonClick", 132), ("OnMoreButtonClick", 75) })
		{
			// Stopped so that each handler has to start the click sound itself.
			menu.Sound_Click.Stop();
			// Every handler starts from 100 degrees, so one step's change can be turned into a
			// heading.
			wheel.localEulerAngles = new Vector3(0, 0, 100);
			typeof(InputMAnagerScriptMenu).GetMethod(handler).Invoke(menu, null);
			Engine.Step();
			Assert.True(menu.Sound_Click.isPlaying);
			// Scales one step's change by 1/FrameTime, adds it to 100 and wraps it into 0 to 360.
			// For example, a change of -90×FrameTime gives 100 − 90 + 360 = 370, which wraps to
			// 10.
			Assert.Equal(target, Math.Round((100 + (wheel.localEulerAngles.z - 100) / Engine.FrameTime + 360) % 360));
		}
		Assert.True(Shown(menu.UserName));
		Assert.Contains("Help has no script", output.ToString());
		// None of the six handlers leaves the menu scene.
		Assert.Same(menu, Current);
		menu.morelink();
		// Counts the URL openings: two means one came from the handlers above and one from
		// morelink.
		Assert.Equal(2, output.ToString().Split("OpenURL https://").Length - 1);
		menu.Sound_Click.Stop();
		menu.ratelink();
		Assert.True(menu.Sound_Click.isPlaying);
	}

	[Fact]
	public void NameEntryIgnoresAnEmptyName()
	{
		InputMAnagerScriptMenu menu = Open("Menu");
		menu.OnInputFieldOkButtonClick();
		Assert.True(Shown(menu.UserName));
		Assert.False(PlayerPrefs.HasKey("PlayerName"));
		menu.UserName.text = "Ann";
		menu.OnInputFieldOkButtonClick();
		Assert.False(Shown(menu.UserName));
		Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
	}

	[Fact]
	public void PlayDropsTheWheelAndLoadsModeSelectionAfterFiveSeconds()
	{
		InputMAnagerScriptMenu menu = Open("Menu");
		menu.OnPlayButtonClick();
		Assert.True(menu.LoadingBar.activeSelf);
		// At 290 steps the menu is still loaded; 20 more steps bring in mode selection.
		Frames(290);
		Assert.Same(menu, Current);
		Frames(20);
		Assert.IsType<InputManagerModeSelection>(Current);
		Assert.Equal((0f, 0f), (menu.Sound_clckwise.volume, menu.Sound_anticlckwise.volume));
		Assert.True(menu.Sound_Click.isPlaying);
		// A gravity scale of 10 on the wheel and on button 6 is what makes them drop.
		Assert.Equal(10f, menu.Image_MenuBG.gameObject.GetComponent<Rigidbody2D>().gravityScale);
		Assert.Equal(10f, menu.MenuButtons[6].gameObject.GetComponent<Rigidbody2D>().gravityScale);
		Assert.False(Shown(menu.UserName));
	}

	[Fact]
	public void QuitPathsQuitAndQuitNoBringsTheMenuBack()
	{
		InputMAnagerScriptMenu menu = Open("Menu");
		foreach (Action quit in new Action[] { menu.OnQuitYesButtonClick, menu.OnPowerButtonClick, Escape })
		{
			// Cleared before each path, so each of the three shows on its own that it quits.
			Application.isQuitting = false;
			quit();
			Assert.True(Application.isQuitting);
		}
		// The menu's parts are hidden and the listener muted, so Quit No must show them again and
		// restore volume 1.
		foreach (var component in new Component[] { menu.Image_Logo, menu.Image_MenuBG, menu.Button_Play })
			component.gameObject.SetActive(false);
		AudioListener.volume = 0;
		menu.OnQuitNoButtonClick();
		Assert.True(Shown(menu.Image_Logo) && Shown(menu.Image_MenuBG) && Shown(menu.Button_Play));
		Assert.False(Shown(menu.Image_Quit));
		Assert.Equal(1f, AudioListener.volume);
		menu.Image_Help.gameObject.SetActive(true);
		menu.OnHelpButtonImageClick();
		Assert.False(Shown(menu.Image_Help));
	}

	[Fact]
	public void ModeSelectionOpensWithSavedVolumeAndNoFlags()
	{
		SetModeFlags();
		// Pausing time beforehand shows that opening the scene restores a time scale of 1.
		Time.timeScale = 0;
		Open("ModeSelection");
		Assert.Equal((0f, 1f), (AudioListener.volume, Time.timeScale));
		Assert.Empty(ModeFlagsSet());
	}

	[Fact]
	public void ModesLoadTheirScenesWithAFlooredReadout()
	{
		InputManagerModeSelection modes = Open("ModeSelection");
		modes.OnObjectiveButtonClick();
		// Five steps in, the readout shows the floored percentage; the sixth step loads the scene.
		Frames(5);
		Assert.Equal("66 %", modes.Text_Progress.text);
		Frames(1);
		Assert.IsType<InputMAnagerScriptObjectiveMood>(Current);
		foreach (var (click, scene) in new (Action<InputManagerModeSelection>, Type)[] { (m => m.OnEndlessButtonClick(), typeof(inputManagerScript)), (m => m.OnTimeTrialButtonClick(), typeof(InputMAnagerScriptTimeTrialMood)), (m => m.OnBackButtonClick(), typeof(InputMAnagerScriptMenu)) })
		{
			click(Open("ModeSelection"));
			Frames(6);
			Assert.IsType(scene, Current);
			// EndLessMode is set only by the endless button.
			Assert.Equal(scene == typeof(inputManagerScript), ECDGlobalVariables.EndLessMode);
		}
		Open("ModeSelection");
		Escape();
		Assert.IsType<InputMAnagerScriptMenu>(Current);
	}

	[Fact]
	public void ModeButtonsStopFallingOnceTheFirstReachesTheFloor()
	{
		InputManagerModeSelection modes = Open("ModeSelection");
		var first = modes.MenuButtons[0].gameObject.GetComponent<RectTransform>();
		// The floor is between -309 and -310: at -309 the buttons still fall, and at -310 all of
		// them become kinematic.
		foreach (var (y, stopped) in new[] { (-309f, false), (-310f, true) })
		{
			first.localPosition = new Vector3(0, y, 0);
			Engine.Step();
			Assert.All(modes.MenuButtons, button => Assert.Equal(stopped, button.gameObject.GetComponent<Rigidbody2D>().isKinematic));
		}
	}

	[Theory, InlineData("ObjectiveMode", "OML"), InlineData("TimeTrial", "TML")]
	public void PickerOpensWithLocksFromSavedFlags(string scene, string key)
	{
		SetModeFlags();
		ECDGlobalVariables.Sound = 0;
		// Each lock in turn sees a saved 1, 2 and 0; only 1 hides it.
		var saved = new[] { 1, 2, 0 };
		dynamic picker = null;
		for (int turn = 0; turn < 3; turn++)
		{
			for (int level = 2; level <= 4; level++)
				PlayerPrefs.SetInt(key + level, saved[(level + turn) % 3]);
			picker = Open(scene);
			Assert.Equal(new[] { 2, 3, 4 }.Select(level => saved[(level + turn) % 3] != 1), new Button[] { picker.Lock2, picker.Lock3, picker.Lock4 }.Select(Shown));
		}
		// The message stays hidden and the listener stays at 0 because Sound was set to 0.
		Assert.False(Shown(picker.ImageMsg));
		Assert.Empty(ModeFlagsSet());
		Assert.Equal(0f, AudioListener.volume);
	}

	[Theory, InlineData("ObjectiveMode", "ObjectiveMood"), InlineData("TimeTrial", "TimeTrialMood")]
	public void LevelButtonsSetOneLevelAndBriefThePlayer(string scene, string mode)
	{
		PlayerPrefs.SetString("PlayerName", "Ann");
		var picker = Open(scene);
		// The bullets each level's briefing asks for, from level 1 to level 4.
		var bullets = new[] { 3, 5, 8, 10 };
		for (int level = 1; level <= 4; level++)
		{
			// Resetting before each click lets every level's click show on its own that it shows
			// the message and hides the back button.
			picker.ImageMsg.gameObject.SetActive(false);
			picker.back_Button.gameObject.SetActive(true);
			((object)picker).GetType().GetMethod($"OnLevel{level}ButtonClick").Invoke(picker, null);
			Assert.Equal(new[] { mode, mode + "Level" + level }, ModeFlagsSet());
			string briefing = picker.Objectivemsg.text;
			// The briefing greets the player by the name saved in PlayerPrefs.
			Assert.StartsWith("Hi! Ann,", briefing);
			Assert.EndsWith($"hit it with {bullets[level - 1]} bullets", briefing);
			Assert.True(Shown(picker.ImageMsg));
			Assert.False(Shown(picker.back_Button));
		}
	}

	[Theory, InlineData("ObjectiveMode"), InlineData("TimeTrial")]
	public void PickerLeavesForPlayOrModeSelection(string scene)
	{
		var picker = Open(scene);
		Engine.Step();
		// One step after opening, the background has turned to 0.3 degrees, checked to three
		// decimals.
		Assert.Equal(0.3f, ((RectTransform)picker.Bg).localEulerAngles.z, 3);
		picker.OnOkButtonClick();
		Frames(5);
		Assert.Equal("66 %", (string)picker.Text_Loading.text);
		Frames(1);
		Assert.IsType<inputManagerScript>(Current);

		picker = Open(scene);
		picker.ImageMsg.gameObject.SetActive(true);
		picker.OnBackButtonClick();
		Assert.False(Shown(picker.ImageMsg));
		Engine.Step();
		Assert.IsType<InputManagerModeSelection>(Current);
		// The More button and Escape are only checked on the objective picker.
		if (scene != "ObjectiveMode")
			return;
		Open(scene).OnMoreButtonClick();
		Assert.Contains("OpenURL https://", output.ToString());
		Open(scene);
		Escape();
		Assert.IsType<InputManagerModeSelection>(Current);
	}

	[Fact]
	public void PlaySceneOpensRunningWithItsPanelsHidden()
	{
		// A paused, muted and game-over state is set before opening, so the scene must reset the
		// time scale and the game-over flag itself.
		Time.timeScale = 0;
		ECDGlobalVariables.Sound = 0;
		ECDGlobalVariables.isGameover = true;
		inputManagerScript hud = Open("CCPPlayScene1");
		Assert.Equal((1f, 0f), (Time.timeScale, AudioListener.volume));
		Assert.False(Shown(hud.Image_LevelFaild) || Shown(hud.Image_Pause) || Shown(hud.Image_LevelComplete) || hud.LoadingBar.activeSelf);
		Assert.False(ECDGlobalVariables.isGameover);
	}

	[Fact]
	public void BulletsShowAndFireFadesWithoutThem()
	{
		inputManagerScript hud = Open("CCPPlayScene1");
		Engine.Step();
		// With no bullets, the fire image is faded to 0.1 alpha. With 7 bullets it stays faded
		// while paused and becomes fully shown only once play resumes.
		Assert.Equal(("0", 0.1f), (hud.Text_Bullets.text, hud.Image_Fire.alpha));
		ECDGlobalVariables.User_Bullets = 7;
		ECDGlobalVariables.isPause = true;
		Engine.Step();
		Assert.Equal(("7", 0.1f), (hud.Text_Bullets.text, hud.Image_Fire.alpha));
		ECDGlobalVariables.isPause = false;
		Engine.Step();
		Assert.Equal(1f, hud.Image_Fire.alpha);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void GameOverAndLevelCompleteStopThePlay(bool gameOver)
	{
		inputManagerScript hud = Open("CCPPlayScene1");
		ECDGlobalVariables.isGameover = gameOver;
		ECDGlobalVariables.isLevelComplate = !gameOver;
		Engine.Step();
		// Every GUI item the play scene hides is off once the game ends either way.
		Assert.All(hud.GuiHidden, item => Assert.False(item.activeSelf));
		Assert.Equal((0f, 0f), (AudioListener.volume, Time.timeScale));
		Assert.Equal((gameOver, !gameOver), (Shown(hud.Image_LevelFaild), Shown(hud.Image_LevelComplete)));
		if (!gameOver)
			return;
		// Escape does not pause, or resume, a game that is over.
		Escape();
		Assert.Equal(0f, Time.timeScale);
		Assert.False(Shown(hud.Image_Pause) || ECDGlobalVariables.isPause);
	}

	[Fact]
	public void HornTogglesOnTouchAndStopsOnRelease()
	{
		inputManagerScript hud = Open("CCPPlayScene1");
		hud.SirenImage.SetActive(false);
		// Each touch toggles the siren image, the horn sound and the Siren flag together, and a
		// release stops the horn and clears the flag.
		hud.OnTouchStartHorn();
		Assert.Equal((true, true, true), (hud.SirenImage.activeSelf, hud.Horn_Sound.isPlaying, ECDGlobalVariables.Siren));
		hud.OnTouchStartHorn();
		Assert.Equal((false, false, false), (hud.SirenImage.activeSelf, hud.Horn_Sound.isPlaying, ECDGlobalVariables.Siren));
		hud.OnTouchStartHorn();
		hud.OnTouchEndHorn();
		Assert.Equal((false, false), (hud.Horn_Sound.isPlaying, ECDGlobalVariables.Siren));
	}

	[Theory, InlineData(false), InlineData(true)]
	public void PauseHidesTheGuiAndResumeShowsItButTheTimeTrialOne(bool timeTrial)
	{
		ECDGlobalVariables.TimeTrialMood = timeTrial;
		inputManagerScript hud = Open("CCPPlayScene1");
		hud.OnPauseButtonClick();
		Assert.True(Shown(hud.Image_Pause));
		Assert.All(hud.GuiHidden, item => Assert.False(item.activeSelf));
		Assert.Equal((0f, 0f, true), (AudioListener.volume, Time.timeScale, ECDGlobalVariables.isPause));
		Escape();
		Assert.False(Shown(hud.Image_Pause));
		// On resume, the item at index 3 comes back only outside time trial.
		Assert.Equal(new[] { true, true, true, timeTrial, true, true }, hud.GuiHidden.Select(item => item.activeSelf));
		Assert.Equal((1f, 1f, false), (AudioListener.volume, Time.timeScale, ECDGlobalVariables.isPause));
	}

	[Fact]
	public void AfterALevelRetryMenuAndNextLoadTheirScenes()
	{
		inputManagerScript hud = Open("CCPPlayScene1");
		Time.timeScale = 0;
		// Retry restores the time scale before the new scene loads, and the load brings a new
		// script instance.
		hud.OnRetryButtonClick();
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();
		Assert.NotSame(hud, Current);
		Assert.IsType<inputManagerScript>(Current);
		Time.timeScale = 0;
		Open("CCPPlayScene1").OnMenuButtonClick();
		Assert.Equal(1f, Time.timeScale);
		Engine.Step();
		Assert.IsType<InputManagerModeSelection>(Current);
		// With each mood flag set in turn, the next-level button opens that mode's level picker.
		foreach (var (mode, scene) in new[] { ("TimeTrialMood", typeof(InputMAnagerScriptTimeTrialMood)), ("ObjectiveMood", typeof(InputMAnagerScriptObjectiveMood)) })
		{
			typeof(ECDGlobalVariables).GetField(mode).SetValue(null, true);
			Open("CCPPlayScene1").OnNextLevelButtonClick();
			Engine.Step();
			Assert.IsType(scene, Current);
		}
	}
}
