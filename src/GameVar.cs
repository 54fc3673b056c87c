/*
 * Keeps game-wide state in statics that live across scene loads: unlocked levels, scores, fuel,
 * audio settings and social sign-in. Awake keeps a single instance, fills the per-level tables,
 * loads saved progress and derives each level's maximum score. Several static helpers go through
 * that instance for coroutines, the audio source and textures, so they need Awake to have run.
 * CheckScoreTotal adds up level scores, and when the best total rises it saves the file and
 * reports the score. Save writes the player data with BinaryFormatter, and Awake reads it back
 * through a binder that accepts only a few types.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Reflection;
using System.Runtime.InteropServices;

public class GameVar : MonoBehaviour {
	
	public AudioClip inGameMusic;
	public AudioClip menuMusic;
	
	/// <summary>
	/// Zero-based index into the 24-entry per-level arrays.
	/// </summary>
	public static int currentLevel = 0;
	/// <summary>
	/// Unlock flags. A fresh start unlocks only index 0.
	/// </summary>
	public static bool[] levels = new bool[24];
	public static int[] scoreLevel = new int[24];
	/// <summary>
	/// Filled in Awake from levelCoinMax and never saved.
	/// </summary>
	public static int[] scoreMax = new int[24];
	public static int[] levelCoinMax = new int[24];
	
	public static int levelCoin = 0;
	public static int score = 0;
	
	public static int scoreTotal = 0;
	public static int scoreTotalMax = 0;
	public static int bestScoreTotal = 0;
	
	public static bool  isPaused = false;
	public static bool  canGO = false;
	
	/// <summary>
	/// Reset copies the current level's entry into levelFuel.
	/// </summary>
	public static float[] levelFuelMax = new float[24];
	public static float levelFuel = 0;
	
	/// <summary>
	/// Set by the first Awake. TakeShot, PostTwitter, PostFacebook and PlayMusic* dereference it.
	/// </summary>
	static GameVar instance;
	
	public static bool  isComingFromGame = false;
	
	public static bool SndActive = true;
	public static bool MusicActive = true;	
	
	/// <summary>
	/// The share methods compare this with WINGAME, and any other value takes their losing branch.
	/// </summary>
	public static string gameStatus = string.Empty;
	public static string WINGAME = "WinGame";
	public static string LOSEGAME = "LoseGame";	
	public static float timeToGameOver = 3.0f;
	
	public static AudioSource musicLoop;	
	
	public static Texture2D imageShot;
	public Texture2D[] medals;
	public Texture2D banner;	
	
	public static bool  introShow = false;
	public static bool isVirtualMove = true;
	public static bool firstTimeController = true;
	public static bool  alreadyWin = false;
	
	public static bool isGameCenter = false;
	
	public static string[] listAchievements = new string[25];
	
	public static string LOSE_CRASH = "CRASH";
	public static string LOSE_COP = "COP";
	public static string LOSE_FALL = "FALL";
	public static string LOSE_FUEL = "FUEL";
	/// <summary>
	/// Expected to hold one of the LOSE_* strings. If it matches none, the losing branch of the
	/// share methods posts nothing.
	/// </summary>
	public static string loseReason = string.Empty;
	
	public static bool isRetry = false;
	

	/// <summary>
	/// Sets up one run of a level. currentLevel must already be set, because fuel is taken from its
	/// entry.
	/// </summary>
	public static void Reset () {
		canGO = false;
		isPaused = false;
		levelFuel = levelFuelMax[currentLevel];
		levelCoin = 0;
		score = 0;
		gameStatus = string.Empty;
		timeToGameOver = 3.0f;
	}
	
	void Start()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		// The texture is the full screen width and floor(65% of the height) tall, so a
		// 1920-pixel-tall screen gives 1248 rows. It has no mipmaps.
		imageShot = new Texture2D(Screen.width,System.Convert.ToInt32(System.Math.Floor(Screen.height*0.65)),TextureFormat.RGB24,false);
	}
	
	public static void RateAPP()
	{	
	}
	
	public static System.Collections.IEnumerator CoroutineTakeShot()
	{
		// ReadPixels reads the current render target, so it waits until the frame has finished
		// rendering.
		yield return new WaitForEndOfFrame ();

		// Captures from 10% up the screen with the texture's height, 65% of the screen.
		imageShot.ReadPixels(new Rect(0,System.Convert.ToInt32(System.Math.Floor(Screen.height*0.1)), Screen.width, imageShot.height ),0,0,false);
		// Apply pushes the pixels read into the texture so it can be used.
		imageShot.Apply();
	}
	
	public static void TakeShot()
	{
		// A static method cannot start a coroutine itself, so it borrows the singleton
		// MonoBehaviour.
		instance.StartCoroutine(CoroutineTakeShot());
	}
	
	public static void PostTwitter()
	{
		// Wins choose a message by whether the score is perfect, and losses choose one by
		// loseReason. A random number picks the text.
		if(gameStatus == WINGAME)
		{								
			int num = UnityEngine.Random.Range(0,4);							
			// A perfect run attaches the medal for currentLevel, so medals needs an entry for each
			// level played. Other wins attach the banner.
			if(score == scoreMax[currentLevel])
			{				
				//Score Medal						
				if(num == 0) SPShareUtility.TwitterShare("I got a medal in #EscapeFast It's shiny and awesome! Get yours! http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 1) SPShareUtility.TwitterShare("A true gamer gets a perfect score in #EscapeFast You won't beat me! http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 2) SPShareUtility.TwitterShare("Only a PRO have a medal in #EscapeFast !!! http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 3) SPShareUtility.TwitterShare("My awesomeness is unreacheable in #EscapeFast http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 4) SPShareUtility.TwitterShare("My awesomeness is unreacheable in #EscapeFast http://game.example/escapefast",instance.medals[currentLevel]);	 
				
			}
			else
			{
				num = UnityEngine.Random.Range(0,2);
				if(num == 0) SPShareUtility.TwitterShare("My awesomeness is unreacheable in #EscapeFast "+score+"/"+scoreMax[currentLevel]+" on level "+(currentLevel+1)+" http://game.example/escapefast" , instance.banner);
				if(num == 1) SPShareUtility.TwitterShare("I made "+score+"/"+scoreMax[currentLevel]+" on level "+(currentLevel+1)+" in #EscapeFast ... I'm unbeatable!! http://game.example/escapefast" , instance.banner);
				if(num == 2) SPShareUtility.TwitterShare("I made "+score+"/"+scoreMax[currentLevel]+" on level "+(currentLevel+1)+" in #EscapeFast ... I'm unbeatable!! http://game.example/escapefast" , instance.banner); 	
			}
			
		}
		else
		{	
			// Losing posts attach imageShot, which holds whatever the last TakeShot copied.
			int num = UnityEngine.Random.Range(0,3);
			if(loseReason == LOSE_COP) 
			{
				//Cop Message						
				if(num == 0) SPShareUtility.TwitterShare("I lose in #EscapeFast like a boss. Lose like a boss too! http://game.example/escapefast",imageShot);
				if(num == 1) SPShareUtility.TwitterShare("Is #EscapeFast about losing? I think I'm winning D: http://game.example/escapefast",imageShot);
				if(num == 2) SPShareUtility.TwitterShare("I lose... again... again... AGAIN, but always with style! #EscapeFast http://game.example/escapefast",imageShot);	
				if(num == 3) SPShareUtility.TwitterShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);	
			}
			else if(loseReason == LOSE_CRASH) 
			{
				//Crash Message
				if(num == 0) SPShareUtility.TwitterShare("Is #EscapeFast about losing? I think I'm winning D: http://game.example/escapefast",imageShot);
				if(num == 1) SPShareUtility.TwitterShare("I lose in #EscapeFast but don't worry, it was cool. Want to be cool...LOSING? http://game.example/escapefast",imageShot);
				if(num == 2) SPShareUtility.TwitterShare("Crashing and losing in #EscapeFast A matter of attitude http://game.example/escapefast",imageShot);	
				if(num == 3) SPShareUtility.TwitterShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);	
			}
			else if(loseReason == LOSE_FALL) 
			{
				//Fall Message
				if(num == 0) SPShareUtility.TwitterShare("I lose in #EscapeFast but don't worry, it was cool. Want to be cool...LOSING? http://game.example/escapefast",imageShot);
				if(num == 1) SPShareUtility.TwitterShare("Just falling as usual in #EscapeFast http://game.example/escapefast",imageShot);
				if(num == 2) SPShareUtility.TwitterShare("Why is the road floating??!! !@#!@#@ #EscapeFast http://game.example/escapefast",imageShot);	
				if(num == 3) SPShareUtility.TwitterShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);	
			}
			else if(loseReason == LOSE_FUEL) 
			{
				//Fuel Message
				if(num == 0) SPShareUtility.TwitterShare("Out of fuel in #EscapeFast ..I'm pretty..can you help me(?) http://game.example/escapefast",imageShot);						
				if(num == 1) SPShareUtility.TwitterShare("Well... who has never run out of fuel? http://game.example/escapefast #EscapeFast",imageShot);						
				if(num == 2) SPShareUtility.TwitterShare("And suddenly... out of fuel! #$@!#@@!#! http://game.example/escapefast #EscapeFast",imageShot);						
				if(num == 3) SPShareUtility.TwitterShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);						
			}
		}
		
	}
	
	/// <summary>
	/// Uses the same selection as PostTwitter, with FacebookShare in place of TwitterShare.
	/// </summary>
	public static void PostFacebook()
	{
		if(gameStatus == WINGAME)
		{						
			//Facebook Message
			if(score == scoreMax[currentLevel])
			{				
				//Score Medal						
				int num = UnityEngine.Random.Range(0,4);							
				if(num == 0) SPShareUtility.FacebookShare("I got a medal in #EscapeFast It's shiny and awesome! Get yours! http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 1) SPShareUtility.FacebookShare("A true gamer gets a perfect score in #EscapeFast You won't beat me! http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 2) SPShareUtility.FacebookShare("Only a PRO have a medal in #EscapeFast !!! http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 3) SPShareUtility.FacebookShare("My awesomeness is unreacheable in #EscapeFast http://game.example/escapefast",instance.medals[currentLevel]);
				if(num == 4) SPShareUtility.FacebookShare("My awesomeness is unreacheable in #EscapeFast http://game.example/escapefast",instance.medals[currentLevel]);	 
			}
			else
			{
				int num = UnityEngine.Random.Range(0,2);
				if(num == 0) SPShareUtility.FacebookShare("My awesomeness is unreacheable in #EscapeFast "+score+"/"+scoreMax[currentLevel]+" on level "+(currentLevel+1)+" http://game.example/escapefast" , instance.banner);
				if(num == 1) SPShareUtility.FacebookShare("I made "+score+"/"+scoreMax[currentLevel]+" on level "+(currentLevel+1)+" in #EscapeFast ... I'm unbeatable!! http://game.example/escapefast" , instance.banner);
				if(num == 2) SPShareUtility.FacebookShare("I made "+score+"/"+scoreMax[currentLevel]+" on level "+(currentLevel+1)+" in #EscapeFast ... I'm unbeatable!! http://game.example/escapefast" , instance.banner);
			}
			
		}
		else
		{	
			int num = UnityEngine.Random.Range(0,3);
			if(loseReason == LOSE_COP) 
			{
				//Cop Message						
				if(num == 0) SPShareUtility.FacebookShare("I lose in #EscapeFast like a boss. Lose like a boss too! http://game.example/escapefast",imageShot);
				if(num == 1) SPShareUtility.FacebookShare("Is #EscapeFast about losing? I think I'm winning D: http://game.example/escapefast",imageShot);
				if(num == 2) SPShareUtility.FacebookShare("I lose... again... again... AGAIN, but always with style! #EscapeFast http://game.example/escapefast",imageShot);	
				if(num == 3) SPShareUtility.FacebookShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);	
			}
			else if(loseReason == LOSE_CRASH) 
			{
				//Crash Message
				if(num == 0) SPShareUtility.FacebookShare("Is #EscapeFast about losing? I think I'm winning D: http://game.example/escapefast",imageShot);
				if(num == 1) SPShareUtility.FacebookShare("I lose in #EscapeFast but don't worry, it was cool. Want to be cool...LOSING? http://game.example/escapefast",imageShot);
				if(num == 2) SPShareUtility.FacebookShare("Crashing and losing in #EscapeFast A matter of attitude http://game.example/escapefast",imageShot);	
				if(num == 3) SPShareUtility.FacebookShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);	
			}
			else if(loseReason == LOSE_FALL) 
			{
				//Fall Message
				if(num == 0) SPShareUtility.FacebookShare("I lose in #EscapeFast but don't worry, it was cool. Want to be cool...LOSING? http://game.example/escapefast",imageShot);
				if(num == 1) SPShareUtility.FacebookShare("Just falling as usual in #EscapeFast http://game.example/escapefast",imageShot);
				if(num == 2) SPShareUtility.FacebookShare("Why is the road floating??!! !@#!@#@ #EscapeFast http://game.example/escapefast",imageShot);	
				if(num == 3) SPShareUtility.FacebookShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);	
			}
			else if(loseReason == LOSE_FUEL) 
			{
				//Fuel Message
				if(num == 0) SPShareUtility.FacebookShare("Out of fuel in #EscapeFast ..I'm pretty..can you help me(?) http://game.example/escapefast",imageShot);						
				if(num == 1) SPShareUtility.FacebookShare("Well... who has never run out of fuel? http://game.example/escapefast #EscapeFast",imageShot);						
				if(num == 2) SPShareUtility.FacebookShare("And suddenly... out of fuel! #$@!#@@!#! http://game.example/escapefast #EscapeFast",imageShot);						
				if(num == 3) SPShareUtility.FacebookShare("Peeeeeewwwwwww Deja vu in #EscapeFast http://game.example/escapefast",imageShot);						
			}
		}
		
	}
	
	public static void ConnectGC()
	{
		// Sign-in runs asynchronously, so isGameCenter stays false until ProcessAuthentication
		// gets a successful result.
		if(!isGameCenter)
			Social.localUser.Authenticate (ProcessAuthentication);
	}
	
	public static void ProcessAuthentication (bool success) {
		if (success) {
			isGameCenter = true;
		}
		else {
			Debug.Log ("Failed to authenticate");
		}
	}
	
	public static void ShowLeaderboards()
	{
		// When not signed in, this only starts sign-in, so the player has to ask again after it
		// succeeds.
		if(isGameCenter)
			Social.ShowLeaderboardUI ();
		else
			ConnectGC();
	}
	
	public static void ShowAchievements()
	{
		if(isGameCenter)
			Social.ShowAchievementsUI ();
		else
			ConnectGC();
	}
	
	public static void UpdateScore(long newScore)
	{
		string myLeaderboardID = "LEADERBOARD_ID";	
		
		// Without a session the score is not sent and not queued.
		if(isGameCenter)
			Social.ReportScore (newScore, myLeaderboardID, (bool result) => {
				if (result) {
					Debug.Log ("Success score");
				} else {
					Debug.Log ("Failed to report score");
				}
			});
	}
	
	public static void UnlockAchievement(string idAchievement) {
		if(isGameCenter)
			Social.ReportProgress (idAchievement, 100.0, (bool result) => {
				if (result) {
					Debug.Log ("Success achievement");
				} else {
					Debug.Log ("Failed to report achievement");
				}
			});
	}
	
	public static void CheckSFXVol(AudioSource audio)
	{
		if(SndActive)
		{
			// Sound is fully on or fully muted, with no level in between.
			audio.volume = 1.0f;
		}
		else
		{
			audio.volume = 0.0f;
		}
	}
	
	public static void CheckMusicVol()
	{
		// musicLoop is null until PlayMusicInGame or PlayMusicMenu has run.
		if(MusicActive)
		{
			musicLoop.volume = 1.0f;
		}
		else
		{
			musicLoop.volume = 0.0f;
		}
	}
	
	public static void PlayMusicInGame()
	{
		// Each call fetches the singleton's AudioSource, swaps the clip and plays it from the
		// start.
		musicLoop = instance.GetComponent<AudioSource>();
		if(MusicActive)
		{
			musicLoop.volume = 1.0f;
		}
		else
		{
			musicLoop.volume = 0.0f;
		}
		musicLoop.clip = instance.inGameMusic;
		musicLoop.loop = true;
		musicLoop.Play();
	}
	
	public static void PlayMusicMenu()
	{
		musicLoop = instance.GetComponent<AudioSource>();
		if(MusicActive)
		{
			musicLoop.volume = 1.0f;
		}
		else
		{
			musicLoop.volume = 0.0f;
		}
		musicLoop.clip = instance.menuMusic;
		musicLoop.loop = true;
		musicLoop.Play();
	}
	
	void Awake()
	{
		// A later GameVar, such as one in a reloaded scene, is destroyed. The first one survives
		// scene loads.
		if(instance)
		{
			Destroy(this.gameObject);
		}
		else
		{
			instance = this;
			
			
			DontDestroyOnLoad(gameObject);
			
			// Coin count per level. It feeds scoreMax below.
			levelCoinMax[0] = 0;
			levelCoinMax[1] = 0;
			levelCoinMax[2] = 10;
			levelCoinMax[3] = 66;
			levelCoinMax[4] = 47;
			levelCoinMax[5] = 45;
			levelCoinMax[6] = 70;
			levelCoinMax[7] = 40;
			levelCoinMax[8] = 104;
			levelCoinMax[9] = 80;
			levelCoinMax[10] = 40;
			levelCoinMax[11] = 115;
			levelCoinMax[12] = 93;
			levelCoinMax[13] = 110;
			levelCoinMax[14] = 54;
			levelCoinMax[15] = 55;
			levelCoinMax[16] = 109;
			levelCoinMax[17] = 93;
			levelCoinMax[18] = 110;
			levelCoinMax[19] = 54;
			levelCoinMax[20] = 109;
			levelCoinMax[21] = 100;
			levelCoinMax[22] = 152;
			levelCoinMax[23] = 314;
			
			// Fuel each level starts with, copied by Reset.
			levelFuelMax[0] = 100.0f;
			levelFuelMax[1] = 14.0f;
			levelFuelMax[2] = 12.0f;
			levelFuelMax[3] = 35.0f;
			levelFuelMax[4] = 20.0f;
			levelFuelMax[5] = 25.0f;
			levelFuelMax[6] = 25.0f;
			levelFuelMax[7] = 15.0f;
			levelFuelMax[8] = 16.0f;
			levelFuelMax[9] = 16.0f;
			levelFuelMax[10] = 20.0f;
			levelFuelMax[11] = 25.0f;
			levelFuelMax[12] = 25.0f;
			levelFuelMax[13] = 28.0f;
			levelFuelMax[14] = 20.0f;
			levelFuelMax[15] = 20.0f;
			levelFuelMax[16] = 20.0f;
			levelFuelMax[17] = 25.0f;
			levelFuelMax[18] = 28.0f;
			levelFuelMax[19] = 20.0f;
			levelFuelMax[20] = 20.0f;
			levelFuelMax[21] = 16.0f;
			levelFuelMax[22] = 20.0f;
			levelFuelMax[23] = 30.0f;
			
			
			listAchievements[0] = "ACHIEVEMENT_ID_00";
			listAchievements[1] = "ACHIEVEMENT_ID_01";
			listAchievements[2] = "ACHIEVEMENT_ID_02";
			listAchievements[3] = "ACHIEVEMENT_ID_03";
			listAchievements[4] = "ACHIEVEMENT_ID_04";
			listAchievements[5] = "ACHIEVEMENT_ID_05";
			listAchievements[6] = "ACHIEVEMENT_ID_06";
			listAchievements[7] = "ACHIEVEMENT_ID_07";
			listAchievements[8] = "ACHIEVEMENT_ID_08";
			listAchievements[9] = "ACHIEVEMENT_ID_09";
			listAchievements[10] = "ACHIEVEMENT_ID_10";
			listAchievements[11] = "ACHIEVEMENT_ID_11";
			listAchievements[12] = "ACHIEVEMENT_ID_12";
			listAchievements[13] = "ACHIEVEMENT_ID_13";
			listAchievements[14] = "ACHIEVEMENT_ID_14";
			listAchievements[15] = "ACHIEVEMENT_ID_15";
			listAchievements[16] = "ACHIEVEMENT_ID_16";
			listAchievements[17] = "ACHIEVEMENT_ID_17";
			listAchievements[18] = "ACHIEVEMENT_ID_18";
			listAchievements[19] = "ACHIEVEMENT_ID_19";
			listAchievements[20] = "ACHIEVEMENT_ID_20";
			listAchievements[21] = "ACHIEVEMENT_ID_21";
			listAchievements[22] = "ACHIEVEMENT_ID_22";
			listAchievements[23] = "ACHIEVEMENT_ID_23";
			listAchievements[24] = "ACHIEVEMENT_ID_24";
						
			// Loads progress if a save exists; the binder limits which types the file may contain, and
			// a save that cannot be read counts as none.
			PlayerData data = null;
			// Same path that Save writes.
			if(File.Exists(Application.persistentDataPath+"/escapeFast.dat"))
			{
				//Load Game
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new PlayerDataBinder();
				FileStream file =  File.Open(Application.persistentDataPath+"/escapeFast.dat",FileMode.Open);
				// A SerializationException, including one thrown by the binder, leaves data null,
				// so defaults are used. Other exception types are not caught here, and the finally
				// block still closes the file.
				try { data = (PlayerData)bf.Deserialize(file); }
				catch(SerializationException) {}
				finally { file.Close(); }
			}
			if(data != null)
			{
				// Copies 24 entries, so the saved arrays must be at least that long.
				for(int i = 0;i < levels.Length; i++)
				{
					levels[i] = data.levels[i];
					scoreLevel[i] = data.scoreLevel[i];
				}				
				SndActive = data.SndActive;
				MusicActive = data.MusicActive;				
				introShow = data.introShow;
				firstTimeController = data.firstTimeController;
				alreadyWin = data.alreadyWin;
				isVirtualMove = data.isVirtualMove;
				bestScoreTotal = data.bestScoreTotal;
			}
			else
			{
				for(int i = 0;i < levels.Length; i++)
				{
					levels[i] = false;
					scoreLevel[i] = 0;
				}
				
				// On a fresh start only the first level is playable.
				levels[0] = true;
			}
			
			scoreTotalMax = 0;
			for(int i = 0; i < levels.Length; i++)
			{
				// For example, level 3 with 66 coins gives 66*10 + 150 = 810. scoreTotalMax is the
				// sum over all 24 levels.
				scoreMax[i] = (levelCoinMax[i]*10)+150;				
				scoreTotalMax += scoreMax[i];
			}	
		}
        // These lines run outside the singleton check, so a duplicate instance also applies them
        // and calls CheckScoreTotal before its Destroy takes effect at the end of the frame.
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        // Allows auto-rotation only between the two portrait orientations.
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.orientation = ScreenOrientation.AutoRotation;
		CheckScoreTotal();		
	}
	
	/// <summary>
	/// Rebuilds scoreTotal from scoreLevel each time. For example, level scores of 400 and 250 give
	/// 650, and only a total above bestScoreTotal saves the file and reports it.
	/// </summary>
	public static void CheckScoreTotal()
	{
		scoreTotal = 0;
		
		for(int i = 0; i < levels.Length; i++)
		{
			scoreTotal += scoreLevel[i];
		}
		
		if(bestScoreTotal < scoreTotal)
		{
			bestScoreTotal = scoreTotal;
			Save();
			UpdateScore(bestScoreTotal);
		}
	}
	
	public static void  Save()
	{
		BinaryFormatter bf = new BinaryFormatter();		
		// File.Create replaces any existing save.
		FileStream file =  File.Create(Application.persistentDataPath+"/escapeFast.dat");		
		PlayerData data = new PlayerData();
				
		for(int i = 0;i < levels.Length; i++)
		{		
			data.levels[i] = levels[i];
			data.scoreLevel[i] = scoreLevel[i];		
		}
		data.SndActive = SndActive;
		data.MusicActive = MusicActive;	
		data.firstTimeController = firstTimeController;
		data.alreadyWin = alreadyWin;
		data.isVirtualMove = isVirtualMove;
		data.bestScoreTotal = bestScoreTotal;
		
		bf.Serialize(file,data);
		file.Close();		
	}
}

/// <summary>
/// Used only when loading. It matches on type name alone, ignores the assembly name, and rejects
/// every type except PlayerData, bool[] and int[] by throwing.
/// </summary>
sealed class PlayerDataBinder : SerializationBinder {
	public override Type BindToType(string assemblyName, string typeName)
	{
		if(typeName == typeof(PlayerData).FullName) return typeof(PlayerData);
		if(typeName == typeof(bool[]).FullName) return typeof(bool[]);
		if(typeName == typeof(int[]).FullName) return typeof(int[]);
		throw new SerializationException("Unexpected type in save data: " + typeName);
	}
}

/// <summary>
/// BinaryFormatter stores fields by name, so renaming or retyping them can stop existing save files
/// from loading. The array sizes match GameVar's 24 levels.
/// </summary>
[Serializable]
class PlayerData {
	public bool[] levels = new bool[24];
	public int[] scoreLevel = new int[24];
	public bool SndActive = true;
	public bool MusicActive = true;	
	public bool introShow = false;
	public bool firstTimeController;
	public bool alreadyWin = false;
	public bool isVirtualMove;
	public int bestScoreTotal = 0;
}
