/*
 * Drives level 0 under xUnit and checks the chase: the cop, helicopter and traffic car patrolling,
 * helicopter bullets, the one-second damage cooldown, a cop wrecking on a wall, running out of
 * fuel, the last-life wreck, a crash bounce, a cop catching the car and a fall off the road. Every
 * test starts with Game.Fresh then Game.Play and moves time through Program.Run or Game.Drive.
 * Static state such as PlayerController.lives and GameVar is set between those steps to force a
 * case quickly.
 */
using UnityEngine;
using Xunit;

public class ChaseTests
{
	[Fact]
	public void TheCopTheHelicopterAndTheTrafficCarDoTheirRounds()
	{
		Game.Fresh();
		Game.Play(0);
		Vector3 cop = Scenes.cop.transform.position, copter = Scenes.copter.transform.position;
		float trafficTop = 0;
		// The stop predicate also samples: each call raises trafficTop to the traffic car's
		// furthest z, and the drive ends once the player's car passes z 75.
		Assert.True(Game.Drive(0, 12, () =>
		{
			trafficTop = Mathf.Max(trafficTop, Scenes.car.transform.position.z);
			return Game.Car.z > 75;
		}));
		Assert.True(Scenes.cop.transform.position.z > cop.z + 20);
		Program.Run(1);
		Assert.Equal(1.5f, Scenes.copter.transform.position.y, 1);
		Assert.True(Vector3.Distance(Scenes.copter.transform.position, copter) > 1);
		Program.Run(5);
		// The traffic car must have peaked between z 58 and 65 and then come back more than 5
		// below that peak.
		Assert.InRange(trafficTop, 58, 65);
		Assert.True(Scenes.car.transform.position.z < trafficTop - 5);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HelicopterBulletsHitTheCar()
	{
		Game.Fresh();
		Game.Play(0);
		Game.Put(Scenes.player.gameObject, -3, 61);
		Scenes.copter.GetComponent<CopterController>().ReadyForAction();
		Assert.True(Program.Run(3, () => PlayerController.lives < 3));
		Assert.Equal(2, PlayerController.lives);
		Assert.Equal(2, Scenes.player.livesAnimator.GetInteger("live"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHitCostsALifeAtMostOnceASecond()
	{
		Game.Fresh();
		Game.Play(0);
		// The second call in the same frame is ignored; 0.9 s later a hit is still blocked, and by
		// 1.1 s it costs the next life.
		Scenes.player.ApplyDamage();
		Scenes.player.ApplyDamage();
		Assert.Equal(2, PlayerController.lives);
		Program.Run(0.9f);
		Scenes.player.ApplyDamage();
		Assert.Equal(2, PlayerController.lives);
		Program.Run(0.2f);
		Scenes.player.ApplyDamage();
		Assert.Equal(1, PlayerController.lives);
	}

	[Fact]
	public void ACopThatHitsAWallTwiceIsWreckedAndGone()
	{
		Game.Fresh();
		Game.Play(0);
		Game.Put(Scenes.player.gameObject, -4.5f, 57);
		Game.Put(Scenes.cop, -4.5f, 43);
		CopController cop = Scenes.cop.GetComponent<CopController>();
		cop.ReadyForAction();
		// Two stop conditions in turn: lives reaching 0 marks the first wall hit, dropping below 0
		// the second.
		Assert.True(Program.Run(4, () => cop.lives == 0));
		Assert.True(Program.Run(4, () => cop.lives < 0));
		Assert.False(cop.characterDrive.activeSelf);
		Program.Run(10.5f);
		Assert.False(Scenes.cop);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void RunningOutOfFuelShowsItsScreensAndTheReason()
	{
		Game.Fresh();
		Game.Play(0);
		Program.HoldStick(0, 1);
		GameVar.levelFuel = 0.2f;
		// With the stick held, 0.2 fuel runs out within 0.4 s, and the gauge is left at exactly 0.
		Program.Run(0.4f);
		Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
		Assert.Equal(GameVar.LOSE_FUEL, GameVar.loseReason);
		Assert.Equal(0f, GameVar.levelFuel);
		Assert.True(Scenes.outOfFuel.activeSelf);
		Assert.False(Scenes.hud.activeSelf);
		Assert.False(Scenes.levelFailed.activeSelf);
		Program.Run(1.1f);
		Assert.True(Scenes.levelFailed.activeSelf);
		Assert.False(GameVar.musicLoop.isPlaying);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AHitOnTheLastLifeWrecksTheCarAndFailsTheLevelOnceTheWreckLands()
	{
		Game.Fresh();
		Game.Play(0);
		PlayerController.lives = 0;
		Scenes.player.ApplyDamage();
		Assert.Equal(GameVar.LOSE_CRASH, GameVar.loseReason);
		Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
		Assert.False(GameVar.canGO);
		Assert.False(Scenes.player.characterDrive.activeSelf);
		Program.Run(0.1f);
		GameObject wreck = Scenes.player.CanvasLives.GetComponent<LivesCtrl>().player;
		Assert.Equal(wreck.transform, Camera.main.GetComponent<CameraFollow>().target);
		Scenes.player.ApplyDamage();
		Assert.Equal(-1, PlayerController.lives);
		float last = GameVar.timeToGameOver;
		// last keeps the lowest timeToGameOver seen so far, so the predicate fires on the first
		// frame the timer rises again.
		Assert.True(Program.Run(5, () => GameVar.timeToGameOver > (last = Mathf.Min(last, GameVar.timeToGameOver))));
		Program.Run(2.3f);
		Assert.False(Scenes.levelFailed.activeSelf);
		Program.Run(0.2f);
		Assert.True(Scenes.levelFailed.activeSelf);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ACrashCostsALifeAndBouncesTheCarBack()
	{
		Game.Fresh();
		Game.Play(0);
		Game.Put(Scenes.player.gameObject, -4.5f, 45);
		Program.HoldStick(0, 1);
		Assert.True(Program.Run(3, () => PlayerController.lives < 3));
		float z = Game.Car.z;
		Program.Run(0.3f);
		Assert.True(Game.Car.z < z - 0.3f);
		Assert.Equal(2, PlayerController.lives);
		Assert.Equal(string.Empty, GameVar.gameStatus);
	}

	[Theory]
	[InlineData(3)]
	[InlineData(0)]
	public void ACopThatReachesTheCarCatchesIt(int lives)
	{
		Game.Fresh();
		Game.Play(0);
		PlayerController.lives = lives;
		Game.Put(Scenes.cop, 0.5f, -6);
		Scenes.cop.GetComponent<CopController>().ReadyForAction();
		float heading = 0;
		Assert.True(Program.Run(4, () =>
		{
			float y = Scenes.cop.transform.eulerAngles.y;
			// Headings of 180° and over, reached by turning left across 0, count as 0, so heading
			// only grows if the cop swings right; more than 5° fails the check.
			heading = Mathf.Max(heading, y < 180 ? y : 0);
			return GameVar.gameStatus != string.Empty;
		}));
		Assert.True(heading < 5, "the cop turned the long way across 0 to reach the car");
		Assert.Equal(GameVar.LOSE_COP, GameVar.loseReason);
		Assert.Equal(-2, PlayerController.lives);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void LeavingTheRoadIsAFall()
	{
		Game.Fresh();
		Game.Play(0);
		Assert.True(Game.Drive(90, 5, () => GameVar.loseReason != string.Empty));
		Assert.Equal(GameVar.LOSE_FALL, GameVar.loseReason);
		Assert.True(Program.Run(5, () => Scenes.levelFailed.activeSelf));
		Assert.Equal(GameVar.LOSEGAME, GameVar.gameStatus);
		Assert.True(Game.Car.y < -18);
		Assert.Empty(Host.errors);
	}
}
