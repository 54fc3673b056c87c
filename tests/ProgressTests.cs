using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgressTests
{
	static GameObject NewGameVar()
	{
		var go = new GameObject("GameVar", typeof(AudioSource));
		go.AddComponent<GameVar>();
		return go;
	}

	static void FreshData()
	{
		Host.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
	}

	[Fact]
	public void ProgressIsSavedAndReadBackByAFreshGameVar()
	{
		FreshData();
		GameObject first = NewGameVar();
		Assert.True(GameVar.levels[0]);
		Assert.False(GameVar.levels[1]);
		Assert.Equal(810, GameVar.scoreMax[3]);

		GameVar.levels[1] = true;
		GameVar.scoreLevel[0] = 150;
		GameVar.MusicActive = false;
		GameVar.isVirtualMove = false;
		GameVar.CheckScoreTotal();
		Assert.Equal(150, GameVar.bestScoreTotal);

		Object.Destroy(first);
		Host.Frame(1 / 60f);
		GameVar.levels[1] = false;
		GameVar.scoreLevel[0] = 0;
		GameVar.MusicActive = true;
		GameVar.isVirtualMove = true;
		GameVar.bestScoreTotal = 0;
		NewGameVar();

		Assert.True(GameVar.levels[1]);
		Assert.Equal(150, GameVar.scoreLevel[0]);
		Assert.Equal(150, GameVar.scoreTotal);
		Assert.Equal(150, GameVar.bestScoreTotal);
		Assert.False(GameVar.MusicActive);
		Assert.False(GameVar.isVirtualMove);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ASaveHoldingAForeignTypeIsRefused()
	{
		FreshData();
		using (FileStream file = File.Create(Application.persistentDataPath + "/escapeFast.dat"))
			new BinaryFormatter().Serialize(file, new System.Collections.Hashtable { { "levels", 24 } });
		NewGameVar();
		Assert.IsType<SerializationException>(Assert.Single(Host.errors));
	}
}
