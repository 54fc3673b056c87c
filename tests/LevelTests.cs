/*
 * Drives level scenes through the Game and Program helpers and checks the intro dialogue, replay
 * skipping, both steering controls, camera and shadow following, the low-fuel chat, and pickups
 * against the HUD bars. Each test starts from Game.Fresh, opens or plays a level, then advances
 * simulated time with Program.Run. When Run is given a condition and asserted true, that condition
 * must hold within the given time. Most tests end by requiring Host.errors to be empty.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Gets the Text component on the object that Program.Writer returns for a message box.
	/// </summary>
	static Text TextOf(GameObject box) { return Program.Writer(box).GetComponent<Text>(); }
	/// <summary>
	/// Gets the sprite on the Image of the box's MsgSprites child, which is the speaker face
	/// currently shown.
	/// </summary>
	static Sprite Face(GameObject box) { return box.GetComponentInChildren<MsgSprites>().GetComponent<Image>().sprite; }

	[Fact]
	public void TheIntroTypesTheDialogueThenAsksForTheControlsAndCountsDown()
	{
		Game.Fresh();
		Game.Open(0);
		GameObject prota = Scenes.intro.ProtaMsg, enem = Scenes.intro.EnemMsg;
		// A length from 1 to one short of the full line shows the first line is still being typed
		// out.
		Assert.InRange(TextOf(prota).text.Length, 1, Scenes.intro.textMsg[0].Length - 1);
		Assert.Equal(prota.GetComponentInChildren<MsgSprites>().sprs[0], Face(prota));
		// The first tap finishes the typing and shows the tap prompt; the second tap dismisses it.
		Program.Tap();
		Assert.Equal(Scenes.intro.textMsg[0], TextOf(prota).text);
		Assert.True(prota.GetComponent<CtrlMsgs>().TapContainer.activeSelf);
		Program.Tap();
		Assert.False(prota.GetComponent<CtrlMsgs>().TapContainer.activeSelf);
		// About 0.4 s after the dismissal, the protagonist's text is cleared and the enemy's
		// writer starts with its second face.
		Program.Run(0.4f);
		Assert.Equal("", TextOf(prota).text);
		Assert.True(Program.Writer(enem).isComponentActive);
		Assert.Equal(enem.GetComponentInChildren<MsgSprites>().sprs[1], Face(enem));
		// Driving stays blocked until the controls have been chosen.
		Assert.False(GameVar.canGO);

		// Choosing with false leaves isVirtualMove off and clears firstTimeController, so the
		// choice is not offered again.
		Program.PlayIntro(false);
		Assert.False(Scenes.tutorial.activeSelf);
		Assert.False(GameVar.isVirtualMove);
		Assert.False(GameVar.firstTimeController);
		Assert.True(GameVar.canGO);
		Assert.True(Scenes.hud.activeSelf);
		Assert.False(Scenes.intro.gameObject.activeSelf);
		Assert.Equal("inGame", GameVar.musicLoop.clip.name);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AReplayedLevelSkipsTheDialogueAndTheChoiceMadeBefore()
	{
		Game.Fresh();
		// Marking levels[1] and clearing firstTimeController reproduce a replay, so neither the
		// dialogue nor the control choice appears, and driving must be allowed within 2.5 s.
		GameVar.levels[1] = true;
		GameVar.firstTimeController = false;
		Game.Open(0);
		Assert.False(Scenes.intro.ProtaMsg.activeSelf);
		Assert.False(Scenes.controlsChoice.activeSelf);
		Assert.False(Scenes.intro.gameObject.activeSelf);
		Assert.False(GameVar.isRetry);
		Assert.True(Program.Run(2.5f, () => GameVar.canGO));
	}

	[Fact]
	public void TheButtonsAndTheStickSteerAndThePauseScreenSwitchesThem()
	{
		Game.Fresh();
		Game.Play(0, false);
		Assert.True(Scenes.buttons.activeSelf);
		Assert.False(Scenes.pad.activeSelf);
		var buttons = Scenes.buttons.GetComponent<VirtualButtons>();
		Program.Run(0.5f);
		// Holding right for 0.5 s must move the car past x 0.3 and turn its heading into the
		// 10–170° range; releasing resets HORIZONTAL to 0.
		buttons.PointerDownRight();
		Program.Run(0.5f);
		buttons.PointerUpRight();
		Assert.Equal(0, VirtualButtons.HORIZONTAL);
		Assert.True(Game.Car.x > 0.3f);
		Assert.InRange(Game.Player.transform.eulerAngles.y, 10, 170);
		// With Vertical at -1 for 0.5 s, forward progress must stay under 1.5 units.
		Input.SetAxis("Vertical", -1);
		float z = Game.Car.z;
		Program.Run(0.5f);
		Input.SetAxis("Vertical", 0);
		Assert.True(Game.Car.z - z < 1.5f);

		// The pause screen switches to the stick, so after continuing the pad shows and the
		// buttons hide.
		Scenes.pause.ClickPause();
		Scenes.pauseScreen.GetComponent<ChangeControls>().ClickVirtualButton();
		Scenes.pause.ClickContinue();
		Assert.True(GameVar.isVirtualMove);
		Assert.True(Scenes.pad.activeSelf);
		Assert.False(Scenes.buttons.activeSelf);
		// Steering at 270 for 1.5 s must bring the heading within 10° of it and start the skid
		// sound.
		Game.Drive(270, 1.5f, null);
		Assert.InRange(Game.Player.transform.eulerAngles.y, 260, 280);
		Assert.True(Scenes.player.sfxDerrape.isPlaying);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheCarRunsOverThePadsWhileTheCameraShadowAndLivesFollow()
	{
		Game.Fresh();
		Game.Play(0);
		Transform camera = Camera.main.transform;
		Program.HoldStick(0, 1);
		Program.Run(1.5f);
		Assert.True(Game.Car.z > 3);
		// Measures the forward distance covered in 0.5 s at cruising speed, so the turbo can be
		// compared against it.
		float z = Game.Car.z;
		Program.Run(0.5f);
		float cruising = Game.Car.z - z;
		Program.Run(5, () => Game.Car.z > Scenes.TurboZ + 0.5f);
		z = Game.Car.z;
		Program.Run(0.5f);
		// Past TurboZ, the same 0.5 s must cover over 1.3 times the cruising distance, with the
		// camera zoomed past size 6 and held behind and to the side of the car.
		Assert.True(Game.Car.z - z > cruising * 1.3f);
		Assert.True(Camera.main.orthographicSize > 6);
		Assert.InRange(camera.position.x - Game.Car.x, -6.5f, -5.5f);
		Assert.InRange(camera.position.z - Game.Car.z, -4, -1);

		// Above the jump the nose pitches up, and Unity reports that pitch as a wrapped angle
		// above 300°. The shadow shows under the car at the same z.
		Assert.True(Program.Run(3, () => Game.Car.y > 2));
		Program.Run(0.4f);
		Assert.True(Scenes.player.playerObject3D.transform.localEulerAngles.x > 300);
		Assert.True(Scenes.shadow.shadow.activeSelf);
		Assert.Equal(Game.Car.z, Scenes.shadow.transform.position.z, 3);
		// After landing, pitch returns to 0, and the lives canvas sits up to 1 unit behind the car
		// at a height of 2.3.
		Assert.True(Program.Run(3, () => Game.Car.y < 0.3f));
		Program.Run(0.1f);
		Assert.Equal(0f, Scenes.player.playerObject3D.transform.localEulerAngles.x, 3);
		Assert.InRange(Scenes.player.CanvasLives.transform.position.z - Game.Car.z, -1, 0);
		Assert.Equal(2.3f, Scenes.player.CanvasLives.transform.position.y, 3);
		Assert.InRange(GameVar.levelFuel, 90, 99.99f);
		Program.Release();
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheLowFuelChatShowsOnceUnderFiveAndHidesAfterItsTime()
	{
		Game.Fresh();
		Game.Play(0);
		// From 5.1, fuel drops under five within 0.2 s and the lowFuel chat appears. It is gone by
		// 1.7 s and does not come back.
		GameVar.levelFuel = 5.1f;
		Program.Run(0.2f);
		Assert.True(Scenes.player.chat.activeSelf);
		Assert.Equal("lowFuel", Scenes.player.chat.GetComponent<Image>().sprite.name);
		Program.Run(1.5f);
		Assert.False(Scenes.player.chat.activeSelf);
		Program.Run(0.5f);
		Assert.False(Scenes.player.chat.activeSelf);
	}

	[Fact]
	public void CoinsAndOilAreTakenAndTheBarsAndCountersShowThem()
	{
		Game.Fresh();
		Game.Play(3);
		Program.Run(0.6f);
		// After 0.6 s, the FPS counter reads the simulated 60 frames per second.
		Assert.Equal("60.00 FPS", Scenes.hud.transform.FindChild("FPS").GetComponent<Text>().text);
		Assert.Equal("Score: 0", Scenes.hud.transform.FindChild("Score").GetComponent<Text>().text);
		GameVar.levelFuel = 20;
		// Driving straight past CoinsTo must collect 66 coins, and the oil picked up must outweigh
		// the fuel used, leaving 21–24.9.
		Assert.True(Game.Drive(0, 6, () => Game.Car.z > Scenes.CoinsTo + 0.5f));
		Assert.Equal(66, GameVar.levelCoin);
		Assert.InRange(GameVar.levelFuel, 21, 24.9f);
		Program.Run(0.1f);
		Assert.Equal(0f, ((RectTransform)Scenes.hud.transform.FindChild("CoinBar").FindChild("Fill")).sizeDelta.x);
		// The fuel bar is 340 wide at full width and fills with the floored percentage of missing
		// fuel out of 35; fuel 24 gives floor(31.4) = 31 and a width of 105.4.
		int fuelPercent = Mathf.FloorToInt((35 - GameVar.levelFuel) * 100f / 35);
		Assert.Equal(340f * fuelPercent / 100, ((RectTransform)Scenes.hud.transform.FindChild("FuelBar").FindChild("Fill")).sizeDelta.x);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OilNeverFillsTheTankPastTheLevelsMaximum()
	{
		Game.Fresh();
		Game.Play(0);
		// Oil taken near a full tank must leave fuel between 97 and 100, never above.
		Assert.True(Game.Drive(0, 5, () => Game.Car.z > 16));
		Assert.InRange(GameVar.levelFuel, 97, 100);
	}
}
