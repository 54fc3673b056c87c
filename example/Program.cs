// The start: does the Unity player's part (loads the scenes, runs frames of 1/60 s, turns the user's
// taps and the stick into Input and UI clicks into handler calls) and plays the game once through.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1 / 60f;

	public static void Main(string[] args)
	{
		if (args.Length > 0) Application.persistentDataPath = args[0];
		Directory.CreateDirectory(Application.persistentDataPath);
		Host.SetSceneBuilder(Scenes.Build);
		Application.LoadLevel("MenuMain");
		Run(1);
		Say("Menu shown, music " + (GameVar.musicLoop.isPlaying ? "playing" : "silent"));

		Scenes.menu.ClickPlay();
		Run(1.5f);
		Say("Level picker: " + Scenes.levelScore.scoreText.text + " points");
		Click(Scenes.levelButtons[0]);
		Run(0.5f);

		PlayIntro(true);
		Say("Ready, go!");

		HoldStick(0, 1);
		float next = 0;
		Run(30, () =>
		{
			if (Time.timeSinceLevelLoad >= next)
			{
				next = Time.timeSinceLevelLoad + 1;
				Say(string.Format("Car at {0}, fuel {1:F1}, coins {2}", Scenes.player.transform.position, GameVar.levelFuel, GameVar.levelCoin));
			}
			return GameVar.gameStatus != string.Empty;
		});
		Release();
		Say("Result: " + GameVar.gameStatus + (GameVar.loseReason != string.Empty ? " (" + GameVar.loseReason + ")" : ""));
		Run(4);
		Say("Score: " + Scenes.scoreText.text);

		if (GameVar.gameStatus == GameVar.WINGAME) Scenes.endGame.GetComponent<CtrlEndGame>().ClickContinue();
		else Scenes.pause.ClickQuit();
		Run(1.5f);
		Say("Back in the level picker; level 2 " + (GameVar.levels[1] ? "unlocked" : "locked") + ", total " + GameVar.scoreTotal);
		Say("Saved in " + Application.persistentDataPath);
	}

	// The level's intro as the user plays it: each dialogue box tapped once its text is out and tapped
	// again to hide it, the tutorial closed, the controls chosen, then Ready/Go until the car may go.
	public static void PlayIntro(bool stick)
	{
		for (int box = 0; box < 10 && Scenes.intro.gameObject.activeSelf && !Scenes.tutorial.activeSelf; box++)
		{
			Run(5, () => Array.Exists(Scenes.intro.gameMsgs, m => Writer(m).isTextReady));
			GameObject shown = Array.Find(Scenes.intro.gameMsgs, m => Writer(m).isTextReady);
			if (shown != null) Say(shown.name + ": " + Writer(shown).Message);
			Tap();
			Run(0.5f);
		}
		if (Scenes.tutorial.activeSelf)
		{
			Say("Tutorial shown");
			Scenes.intro.ClickTutorial();
			Run(0.5f);
		}
		if (Scenes.controlsChoice.activeSelf)
		{
			Say("Control choice: " + (stick ? "the stick" : "the buttons"));
			if (stick) Scenes.intro.ClickVirtualPad();
			else Scenes.intro.ClickButtons();
			Run(0.5f);
		}
		Run(3, () => GameVar.canGO);
	}

	public static TextWriter Writer(GameObject box) { return box.GetComponentInChildren<TextWriter>(); }

	static void Say(string line) { Console.WriteLine("> " + line); }

	// Runs frames for the given seconds, or until the condition holds or the game quits.
	public static bool Run(float seconds, Func<bool> until = null)
	{
		for (float t = 0; t < seconds && !Application.quitRequested; t += FrameTime)
		{
			if (until != null && until()) return true;
			Host.Frame(FrameTime);
		}
		return until != null && until();
	}

	// A button's press, release and click, as the event system sends them.
	public static void Click(Levels button)
	{
		button.PointerDown();
		button.PointerUp();
		button.PointerClick();
	}

	public static void Tap()
	{
		Input.SetMouse(true, 240, 600);
		Host.Frame(FrameTime);
		Release();
		Host.Frame(FrameTime);
	}

	// The stick pushed toward a heading of the car, in degrees (0 is along +z, 90 along +x); the
	// car steers to 300 less the stick's angle.
	public static void HoldStick(float heading, float push)
	{
		float a = (300 - heading) * Mathf.Deg2Rad, r = 100 * push;
		Input.SetMouse(true, Scenes.PadX + Mathf.Cos(a) * r * 0.5f, Scenes.PadY + Mathf.Sin(a) * r * 0.5f);
		Host.Frame(FrameTime);
		Input.SetMouse(true, Scenes.PadX + Mathf.Cos(a) * r, Scenes.PadY + Mathf.Sin(a) * r);
	}

	public static void Release() { Input.SetMouse(false, Input.mousePosition.x, Input.mousePosition.y); }
}
