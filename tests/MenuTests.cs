/*
 * Checks the main menu scene: the intro movie, panel switching through each Animator's shouldHide
 * flag, the half-second button lock, social links, the level picker, and Play Games reporting.
 * Assertions read recorded side effects in Handheld.moviesPlayed, Application.openedURLs,
 * Application.installedApps, Application.loadedLevelName, and the scores and achievements of
 * PlayGamesPlatform.Instance.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// True when the panel's animator has been told to hide.
	/// </summary>
	static bool Hidden(Animator menu) { return menu.GetBool("shouldHide"); }

	[Fact]
	public void TheMenuPlaysItsIntroOnceAndSwitchesItsPanels()
	{
		Game.Fresh();
		MenuCtrl menu = Scenes.menu;
		Assert.Equal(new[] { "vid intro.mp4" }, Handheld.moviesPlayed);
		Assert.Equal("menu", GameVar.musicLoop.clip.name);
		Assert.True(GameVar.musicLoop.isPlaying);

		menu.ClickCredits();
		Assert.True(Hidden(menu.mainMenuAnimator));
		Assert.False(Hidden(menu.creditsMenuAnimator));
		// Each 0.6 s wait outlasts the lock that follows a button press, so the next click is
		// accepted.
		Program.Run(0.6f);
		menu.ClickBackFromCredits();
		Assert.False(Hidden(menu.mainMenuAnimator));
		Assert.True(Hidden(menu.creditsMenuAnimator));
		Program.Run(0.6f);
		menu.ClickPlay();
		Assert.False(Hidden(menu.levelsMenuAnimator));
		// The row button swaps the picker from the first level group to the second.
		menu.ClickRowLevel();
		Assert.False(menu.lvlGroup1.gameObject.activeSelf);
		Assert.True(menu.lvlGroup2.gameObject.activeSelf);
		Program.Run(0.6f);
		menu.ClickBackFromLevels();
		Assert.False(Hidden(menu.mainMenuAnimator));
		Assert.True(Hidden(menu.levelsMenuAnimator));

		menu.ClickMiniChase();
		menu.ClickTwitter();
		menu.ClickFacebook();
		// With no apps installed, each social button opens the app link and then the web fallback,
		// giving five links in order.
		Assert.Equal(new[] { "market://details?id=com.example.minichase", "twitter:///user?screen_name=examplestudio", "http://twitter.com/ExampleStudio",
			"fb://profile/000000000000000", "https://facebook.com/ExampleStudio" }, Application.openedURLs);
		// with the apps installed, the player is taken to the app and no web page opens
		Application.openedURLs.Clear();
		// The links are chosen by the names in installedApps.
		Application.installedApps.UnionWith(new[] { "twitter", "fb" });
		menu.ClickTwitter();
		menu.ClickFacebook();
		Assert.Equal(new[] { "twitter:///user?screen_name=examplestudio", "fb://profile/000000000000000" }, Application.openedURLs);

		// back from a game on level 16: the picker opens on the second row, with no movie
		GameVar.isComingFromGame = true;
		GameVar.currentLevel = 15;
		// Reloading the menu must not replay the movie and must open the picker directly. The menu
		// clears isComingFromGame so the flag only applies to one load.
		Application.LoadLevel("MenuMain");
		Program.Run(0.5f);
		Assert.Single(Handheld.moviesPlayed);
		Assert.True(Hidden(Scenes.menu.mainMenuAnimator));
		Assert.False(Hidden(Scenes.menu.levelsMenuAnimator));
		Assert.True(Scenes.menu.lvlGroup2.gameObject.activeSelf);
		Assert.False(GameVar.isComingFromGame);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void MenuButtonsAreLockedForHalfASecondAfterAPress()
	{
		Game.Fresh();
		Scenes.menu.ClickPlay();
		// The back click right after Play is ignored; at 0.45 s the lock still holds, and by 0.55
		// s a click goes through.
		Scenes.menu.ClickBackFromLevels();
		Assert.True(Hidden(Scenes.menu.mainMenuAnimator));
		Program.Run(0.45f);
		Scenes.menu.ClickBackFromLevels();
		Assert.True(Hidden(Scenes.menu.mainMenuAnimator));
		Program.Run(0.1f);
		Scenes.menu.ClickBackFromLevels();
		Assert.False(Hidden(Scenes.menu.mainMenuAnimator));
	}

	/// <summary>
	/// Finds a named child of a level's picker button, such as its Locked overlay or Coin.
	/// </summary>
	static GameObject Part(int level, string name) { return Scenes.levelButtons[level].transform.FindChild(name).gameObject; }

	[Fact]
	public void ThePickerShowsLockedLevelsAndCoinsAndOpensALevel()
	{
		Game.Fresh();
		// Scores of 150 and 50 must show a gold and a silver coin. Level 2 stays locked, so its
		// number and coin are hidden.
		GameVar.levels[1] = true;
		GameVar.scoreLevel[0] = 150;
		GameVar.scoreLevel[1] = 50;
		GameVar.CheckScoreTotal();
		Application.LoadLevel("MenuMain");
		Program.Run(0.2f);
		Scenes.menu.ClickPlay();

		Assert.False(Part(0, "Locked").activeSelf);
		Assert.Equal("gold", Part(0, "Coin").GetComponent<Image>().sprite.name);
		Assert.Equal("silver", Part(1, "Coin").GetComponent<Image>().sprite.name);
		Assert.True(Part(2, "Locked").activeSelf);
		Assert.False(Part(2, "Lvl").activeSelf);
		Assert.False(Part(2, "Coin").activeSelf);

		Program.Run(1.6f);
		// The counter animates to the sum of the level scores over scoreTotalMax: 150 + 50 = 200.
		Assert.Equal("200 / 23300", Scenes.levelScore.scoreText.text);

		// Pressing shows the White highlight and releasing hides it; clicking loads level1 and
		// sets currentLevel to 1.
		Scenes.levelButtons[1].PointerDown();
		Assert.True(Part(1, "White").activeSelf);
		Scenes.levelButtons[1].PointerUp();
		Assert.False(Part(1, "White").activeSelf);
		Scenes.levelButtons[1].PointerClick();
		Program.Run(0.1f);
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal(1, GameVar.currentLevel);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ALockedLevelButtonDoesNothing()
	{
		Game.Fresh();
		// A locked button gives no highlight, and a click leaves the menu loaded and currentLevel
		// at 0.
		Scenes.levelButtons[2].PointerDown();
		Assert.False(Part(2, "White").activeSelf);
		Scenes.levelButtons[2].PointerClick();
		Program.Run(0.1f);
		Assert.Equal("MenuMain", Application.loadedLevelName);
		Assert.Equal(0, GameVar.currentLevel);
	}

	[Fact]
	public void PlayGamesSignsInAndTakesTheScoresAndAchievements()
	{
		Game.Fresh();
		// After Fresh the player is signed in, so the total of 300 and the achievement at 100
		// percent reach the platform.
		Assert.True(GameVar.isGameCenter);
		GameVar.scoreLevel[4] = 300;
		GameVar.CheckScoreTotal();
		GameVar.UnlockAchievement(GameVar.listAchievements[4]);
		Assert.Equal(300, PlayGamesPlatform.Instance.scores["LEADERBOARD_ID"]);
		Assert.Equal(100.0, PlayGamesPlatform.Instance.achievements["ACHIEVEMENT_ID_04"]);
		Scenes.menu.ClickLeaderboards();
		Program.Run(0.6f);
		Scenes.menu.ClickAchievements();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ReportsAreSkippedAndTheBoardsOnlySignInWhileSignedOut()
	{
		Game.Fresh();
		// While signed out, scores are not reported, and opening the leaderboards signs the player
		// in.
		GameVar.isGameCenter = false;
		GameVar.UpdateScore(10);
		Assert.Empty(PlayGamesPlatform.Instance.scores);
		GameVar.ShowLeaderboards();
		Assert.True(GameVar.isGameCenter);
	}
}
