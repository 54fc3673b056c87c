using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Starts the game as a new run of the program would, through the example's scenes.
static class Game
{
	public static PlayerController Player { get { return Scenes.player; } }
	public static Vector3 Car { get { return Scenes.player.transform.position; } }

	static readonly string saves = Path.Combine(Path.GetTempPath(), "car-chase-tests");
	static int runs;

	// A new run with an empty save folder, in the menu.
	public static void Fresh()
	{
		if (runs++ == 0 && Directory.Exists(saves)) Directory.Delete(saves, true);
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(saves, "" + runs)).FullName;
		Restart();
	}

	// A new run on the same save folder: the engine cleared and every static of the game and the
	// plug-ins back at its first value.
	public static void Restart()
	{
		Host.Reset();
		foreach (Type t in typeof(GameVar).Assembly.GetTypes()) Init(t);
		foreach (Type t in new[] { typeof(ChartboostSDK.Chartboost), typeof(GooglePlayGames.PlayGamesPlatform), typeof(SPShareUtility), typeof(GoogleMobileAds.Api.BannerView) }) Init(t);
		Social.Active = null;
		GooglePlayGames.PlayGamesPlatform.Instance = new GooglePlayGames.PlayGamesPlatform();
		Host.SetSceneBuilder(Scenes.Build);
		Application.LoadLevel("MenuMain");
		Program.Run(1);
	}

	static Dictionary<FieldInfo, object> first;

	// Each static back at the value it had when the first test began; arrays are copied.
	static void Init(Type t)
	{
		if (first == null) first = new Dictionary<FieldInfo, object>();
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (f.IsLiteral || f.IsInitOnly || t.ContainsGenericParameters) continue;
			if (!first.ContainsKey(f)) first[f] = f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null);
			f.SetValue(null, first[f] is Array ? ((Array)first[f]).Clone() : first[f]);
		}
	}

	// The level's button clicked in the picker.
	public static void Open(int level)
	{
		GameVar.levels[level] = true;
		if (level >= 12 && !Scenes.menu.lvlGroup2.gameObject.activeSelf)
		{
			Scenes.menu.ClickRowLevel();
			Program.Run(Program.FrameTime);
		}
		Program.Click(Scenes.levelButtons[level]);
		Program.Run(0.2f);
	}

	// The level opened and its intro played until the car may go.
	public static void Play(int level, bool stick = true)
	{
		Open(level);
		Program.PlayIntro(stick);
		Assert.True(GameVar.canGO);
	}

	// Drives with the stick toward the heading until the condition holds; false if it never did.
	public static bool Drive(float heading, float seconds, Func<bool> until)
	{
		Program.HoldStick(heading, 1);
		bool done = Program.Run(seconds, until);
		Program.Release();
		Program.Run(2 * Program.FrameTime);
		return done;
	}

	public static void Put(GameObject go, float x, float z)
	{
		go.transform.position = new Vector3(x, 0.2f, z);
	}
}
