/*
 * Plays levels to their end and checks what follows: the end screen's coin and counted score,
 * saved progress and achievements, retry and continue, level eight's early win, the final movie,
 * pause, shared posts, the banner, interstitial counts and mesh rebuilding on load. Each test
 * starts with Game.Fresh, enters a level through Game.Play or Game.Open, and advances with
 * Program.Run or Game.Drive between button clicks. EndCoin and End read the end screen's coin
 * sprite name and its CtrlEndGame.
 */
using System.Collections.Generic;
using System.IO;
using ChartboostSDK;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests
{
	static string EndCoin { get { return Scenes.endGame.transform.FindChild("CoinAndLight").FindChild("Coin").GetComponent<Image>().sprite.name; } }
	static CtrlEndGame End { get { return Scenes.endGame.GetComponent<CtrlEndGame>(); } }

	[Fact]
	public void TheFinishClearsTheLevelAndTheEndScreenCountsTheScore()
	{
		Game.Fresh();
		Game.Play(0);
		Assert.True(Game.Drive(0, 15, () => GameVar.gameStatus != string.Empty));
		Assert.Equal(GameVar.WINGAME, GameVar.gameStatus);
		Assert.True(Scenes.endGame.activeSelf);
		Assert.False(Scenes.hud.activeSelf);
		// By 1.6 s after the win the gold coin and the score box are up; 1.5 s later the count has
		// reached 150/150.
		Program.Run(1.6f);
		Assert.Equal("gold", EndCoin);
		Assert.True(Scenes.scoreText.transform.parent.gameObject.activeSelf);
		Program.Run(1.5f);
		Assert.Equal("150/150", Scenes.scoreText.text);
		// Winning unlocks the next level, stores the best score and writes the save file under
		// persistentDataPath.
		Assert.True(GameVar.levels[1]);
		Assert.Equal(150, GameVar.scoreLevel[0]);
		Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_00"]);
		Assert.True(File.Exists(Application.persistentDataPath + "/escapeFast.dat"));
		Assert.False(GameVar.musicLoop.isPlaying);

		End.ClickRetry();
		Program.Run(0.2f);
		Assert.Equal("level0", Application.loadedLevelName);
		Assert.Equal(string.Empty, GameVar.gameStatus);
		Assert.False(Scenes.intro.ProtaMsg.activeSelf);
		End.ClickContinue();
		Program.Run(0.2f);
		Assert.Equal("MenuMain", Application.loadedLevelName);
		Assert.False(Scenes.menu.levelsMenuAnimator.GetBool("shouldHide"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBestIsOnlyKeptWhenBeatenAndALostLifeGivesASilverCoin()
	{
		Game.Fresh();
		// A best of 150 is set before play, so the 100 scored after one hit leaves it unchanged
		// while the next level still unlocks.
		GameVar.scoreLevel[0] = 150;
		Game.Play(0);
		Scenes.player.ApplyDamage();
		Assert.True(Game.Drive(0, 15, () => GameVar.gameStatus != string.Empty));
		Program.Run(3.1f);
		Assert.Equal("silver", EndCoin);
		Assert.False(Scenes.endGame.transform.FindChild("CoinAndLight").FindChild("Light").gameObject.activeSelf);
		Assert.Equal(100, GameVar.score);
		Assert.Equal(150, GameVar.scoreLevel[0]);
		Assert.True(GameVar.levels[1]);
	}

	[Fact]
	public void OnLevelEightAllTheCoinsClearTheLevelBeforeTheFinish()
	{
		Game.Fresh();
		Game.Play(7);
		Assert.True(Game.Drive(0, 8, () => GameVar.gameStatus != string.Empty));
		Assert.Equal(GameVar.WINGAME, GameVar.gameStatus);
		// Level index 7 is won on 40 coins, before the car reaches Scenes.TurboZ.
		Assert.Equal(40, GameVar.levelCoin);
		Assert.True(Game.Car.z < Scenes.TurboZ);
	}

	[Fact]
	public void TheFinalMovieShowsOnlyAfterTheFirstWinOfTheLastLevel()
	{
		Game.Fresh();
		Game.Open(23);
		End.ClickContinue();
		Program.Run(0.3f);
		// Index 1 is the second movie played; the second continue below adds none, so the count
		// stays 2.
		Assert.Equal("vid final.mp4", Handheld.moviesPlayed[1]);
		Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_24"]);
		Assert.Equal("MenuMain", Application.loadedLevelName);
		Game.Open(23);
		End.ClickContinue();
		Program.Run(0.3f);
		Assert.Equal(2, Handheld.moviesPlayed.Count);
		Assert.Equal("MenuMain", Application.loadedLevelName);
	}

	[Fact]
	public void PauseSlowsTimeAndItsButtonsContinueRetryAndQuit()
	{
		Game.Fresh();
		Game.Play(0);
		Program.HoldStick(0, 1);
		Program.Run(1);
		Assert.False(BannerView.last.visible);
		Scenes.pause.ClickPause();
		Program.Run(0.1f);
		// Pause sets timeScale to 0.05, yet the car's z must not change at all over 0.5 s with the
		// stick still held.
		Assert.Equal(0.05f, Time.timeScale);
		Assert.True(Scenes.pauseScreen.activeSelf);
		Assert.True(BannerView.last.visible);
		float z = Game.Car.z;
		Program.Run(0.5f);
		Assert.Equal(z, Game.Car.z);
		Scenes.pause.ClickContinue();
		Program.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Scenes.pauseScreen.activeSelf);
		Assert.False(BannerView.last.visible);
		Assert.True(Game.Car.z > z);

		Scenes.pause.ClickRetry();
		Program.Run(0.1f);
		Assert.Equal("level0", Application.loadedLevelName);
		Assert.False(Scenes.intro.ProtaMsg.activeSelf);
		Scenes.pause.ClickQuit();
		Program.Run(0.1f);
		Assert.Equal("MenuMain", Application.loadedLevelName);
		Assert.Equal(1, GameVar.currentLevel);
		Program.Release();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void SharedPostsFollowTheResult()
	{
		Game.Fresh();
		Game.Play(0);
		GameVar.levelFuel = 0.1f;
		Program.Run(1.5f);
		Scenes.pause.ClickTwitter();
		Assert.Equal("Twitter", SPShareUtility.lastNetwork);
		Assert.Same(GameVar.imageShot, SPShareUtility.lastImage);
		Assert.Contains("fuel", SPShareUtility.lastMessage);
		GameVar.gameStatus = GameVar.WINGAME;
		// A win at the level's maximum score shares medal0; at 100 it shares the banner with the
		// score in the text.
		GameVar.score = GameVar.scoreMax[0];
		Scenes.pause.ClickFacebook();
		Assert.Equal("medal0", SPShareUtility.lastImage.name);
		GameVar.score = 100;
		Scenes.pause.ClickFacebook();
		Assert.Equal("banner", SPShareUtility.lastImage.name);
		Assert.Contains("100/150 on level 1", SPShareUtility.lastMessage);
	}

	[Fact]
	public void TheBannerShowsOnALossAndTheBackKeyQuits()
	{
		Game.Fresh();
		Game.Play(0);
		GameVar.levelFuel = 0.1f;
		Program.Run(0.2f);
		Assert.True(BannerView.last.visible);
		Input.SetKey(KeyCode.Escape, true);
		Program.Run(0.1f);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void InterstitialsComeOnEveryThirdBannerStartOfALossAndEverySecondOrThirdMenuReturn()
	{
		Game.Fresh();
		Game.Play(0);
		// Three losses in a row, each after a retry and 3 s of play, record the running
		// interstitial count: only the second loss adds one.
		int[] shown = new int[3];
		for (int run = 0; run < 3; run++)
		{
			if (run > 0) { Scenes.pause.ClickRetry(); Program.Run(3); }
			GameVar.levelFuel = 0.1f;
			Program.Run(0.5f);
			shown[run] = Chartboost.shown;
		}
		Assert.Equal(new[] { 0, 1, 1 }, shown);

		// The menu's intro visit caches, so its first return shows one.
		var returns = new List<int>();
		// Eight quits to the menu, each followed by reopening level 0, record which quits showed
		// an interstitial; after the first, they must come 2 or 3 quits apart.
		for (int back = 1; back <= 8; back++)
		{
			int before = Chartboost.shown;
			Scenes.pause.ClickQuit();
			Program.Run(1.5f);
			if (Chartboost.shown > before) returns.Add(back);
			Game.Open(0);
		}
		Assert.Equal(1, returns[0]);
		Assert.True(returns.Count >= 3);
		for (int i = 1; i < returns.Count; i++) Assert.InRange(returns[i] - returns[i - 1], 2, 3);
	}

	[Fact]
	public void TheLevelsMeshesAreRebuiltWhenItWakes()
	{
		Game.Fresh();
		Game.Open(0);
		// Both a top-level building and one nested under Block must be rebuilt.
		Assert.True(Scenes.scenery.transform.FindChild("Building0").GetComponent<pb_Object>().rebuilt);
		Assert.True(Scenes.scenery.transform.FindChild("Block").FindChild("Building1").GetComponent<pb_Object>().rebuilt);
	}
}
