/*
 * Checks that GameVar progress survives Game.Restart through escapeFast.dat in persistentDataPath.
 * It also checks that the saved best total never falls and that a save of the wrong shape is
 * refused. Parallel runs are off because the tests share static GameVar, scene and file state.
 */
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgressTests
{
	[Fact]
	public void ProgressIsSavedAndReadBackByTheNextRun()
	{
		Game.Fresh();
		Assert.True(GameVar.levels[0]);
		Assert.False(GameVar.levels[1]);
		// Fresh defaults: only level 0 is unlocked and the maximum total is 23300.
		Assert.Equal(810, GameVar.scoreMax[3]);
		Assert.Equal(23300, GameVar.scoreTotalMax);

		GameVar.levels[1] = true;
		GameVar.scoreLevel[0] = 150;
		GameVar.MusicActive = false;
		GameVar.isVirtualMove = false;
		GameVar.CheckScoreTotal();
		// Music switched off comes back as volume 0.
		Game.Restart();

		Assert.True(GameVar.levels[1]);
		Assert.False(GameVar.levels[2]);
		Assert.Equal(150, GameVar.scoreLevel[0]);
		Assert.Equal(150, GameVar.scoreTotal);
		Assert.Equal(150, GameVar.bestScoreTotal);
		Assert.False(GameVar.isVirtualMove);
		Assert.Equal(0f, GameVar.musicLoop.volume);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheBestTotalOnlyRisesAndIsSavedWhenItDoes()
	{
		Game.Fresh();
		GameVar.scoreLevel[0] = 150;
		GameVar.CheckScoreTotal();
		GameVar.scoreLevel[0] = 100;
		// Lowering a score drops the total but keeps the best; the restart shows the lower score
		// was never saved.
		GameVar.CheckScoreTotal();
		Assert.Equal(100, GameVar.scoreTotal);
		Assert.Equal(150, GameVar.bestScoreTotal);
		Game.Restart();
		Assert.Equal(150, GameVar.scoreLevel[0]);
	}

	[Fact]
	public void ASaveHoldingAForeignTypeIsRefusedAndTheRunStartsAsANewOne()
	{
		Game.Fresh();
		// Writes a save whose levels entry is an int.
		using (FileStream file = File.Create(Application.persistentDataPath + "/escapeFast.dat"))
			new BinaryFormatter().Serialize(file, new Hashtable { { "levels", 24 } });
		Game.Restart();
		Assert.Empty(Host.errors);
		Assert.True(GameVar.levels[0]);
		Assert.Equal(23300, GameVar.scoreTotalMax);
		Assert.True(GameVar.firstTimeController);

		GameVar.scoreLevel[0] = 150;
		GameVar.CheckScoreTotal();
		Game.Restart();
		Assert.Equal(150, GameVar.bestScoreTotal);
	}
}
