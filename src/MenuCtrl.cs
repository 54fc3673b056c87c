/*
 * Runs the main menu scene. The first time through in a run it plays the intro movie, and every
 * later time it builds the menu straight away. Panels switch by setting each Animator's
 * "shouldHide" flag. Most buttons share a half-second click lock that Update counts down. A static
 * copy of the click sound lets other scripts play the click.
 */
using UnityEngine;
using System.Collections;

public class MenuCtrl : MonoBehaviour
{
	public Animator	mainMenuAnimator;
	public Animator	creditsMenuAnimator;
	public Animator	levelsMenuAnimator;
	
	/// <summary>
	/// The static copy is assigned in LoadMenu, and the static ClickSound method, called from
	/// Levels.PointerClick, depends on that assignment having run.
	/// </summary>
	private AudioSource	clickSND;
	private static AudioSource	clickSNDStatic;
	
	public RectTransform	lvlGroup1;
	public RectTransform	lvlGroup2;
	
	public float	delayClick;
	
	// Use this for initialization
	void Start ()
	{
		// introShow is set before the movie starts, so returning to this scene skips the intro and
		// goes straight to LoadMenu.
		if(!GameVar.introShow)
		{
			GameVar.introShow = true;
			StartCoroutine(CoroutinePlayMovie());
		}
		else
		{
			LoadMenu();
		}
	}
	
	private void LoadMenu()
	{
		GameVar.ConnectGC();
		GameVar.PlayMusicMenu();
		
		clickSND = this.GetComponent<AudioSource>();
		clickSNDStatic = clickSND;

		// After a game the levels panel opens directly. Levels above 10 open on the second group,
		// so currentLevel 11 shows lvlGroup2.
		if(GameVar.isComingFromGame)
		{
			GameVar.isComingFromGame = false;
			mainMenuAnimator.SetBool("shouldHide", true);
			levelsMenuAnimator.SetBool("shouldHide", false);
			if(GameVar.currentLevel > 10)
			{
				lvlGroup1.gameObject.SetActive(false);
				lvlGroup2.gameObject.SetActive(true);
			}
		}
		
		ChartboostADs.RefreshADS();
	}
	
	protected IEnumerator CoroutinePlayMovie()
	{
		Handheld.PlayFullScreenMovie("vid intro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		// The menu is set up only after the movie call and a 0.1 second wait have passed.
		yield return new WaitForSeconds(0.1f);
		LoadMenu();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The countdown is clamped at zero because the click handlers test for exactly 0. A value
		// left below zero would lock those buttons for good.
		if(delayClick > 0.0f)
		{
			delayClick -= Time.deltaTime;
			
			if(delayClick < 0.0f)
				delayClick = 0.0f;
		}
	}
	
	public void ClickMiniChase()
	{
		GameVar.CheckSFXVol(clickSNDStatic);
		clickSND.Play();
		Application.OpenURL("market://details?id=com.example.minichase");
	}
	
	public void ClickTwitter()
	{
		GameVar.CheckSFXVol(clickSNDStatic);
		clickSND.Play();
		// The time is measured around the app link. If control comes back within a second, the web
		// page is opened as well.
		float t = Time.realtimeSinceStartup;
		Application.OpenURL("twitter:///user?screen_name=examplestudio");
		if(Time.realtimeSinceStartup - t <= 1.0f)
			Application.OpenURL("http://twitter.com/ExampleStudio");
	}
	
	public void ClickFacebook()
	{
		GameVar.CheckSFXVol(clickSNDStatic);
		clickSND.Play();
		float t = Time.realtimeSinceStartup;
		Application.OpenURL("fb://profile/000000000000000");
		if(Time.realtimeSinceStartup - t <= 1.0f)
			Application.OpenURL("https://facebook.com/ExampleStudio");
	}
	
	public static void ClickSound()
	{
		GameVar.CheckSFXVol(clickSNDStatic);
		clickSNDStatic.Play();
	}
	
	public void ClickRowLevel()
	{
		GameVar.CheckSFXVol(clickSND);
		clickSND.Play();
		// Each press swaps which of the two level groups is visible.
		if(lvlGroup1.gameObject.activeInHierarchy)
		{
			lvlGroup1.gameObject.SetActive(false);
			lvlGroup2.gameObject.SetActive(true);
		}
		else
		{
			lvlGroup1.gameObject.SetActive(true);
			lvlGroup2.gameObject.SetActive(false);
		}
	}
	
	public void ClickPlay()
	{
		// A press during the 0.5 second lock is ignored, which keeps double taps from starting
		// overlapping panel animations.
		if(delayClick == 0)
		{
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", true);
			levelsMenuAnimator.SetBool("shouldHide", false);
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
		}
	}
	
	public void ClickLeaderboards()
	{
		if(delayClick == 0)
		{
			delayClick = 0.5f;
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
			GameVar.ShowLeaderboards();
		}
	}
	
	public void ClickAchievements()
	{
		if(delayClick == 0)
		{
			delayClick = 0.5f;
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
			GameVar.ShowAchievements();
		}
	}
	
	public void ClickCredits()
	{
		if(delayClick == 0)
		{
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", true);
			creditsMenuAnimator.SetBool("shouldHide", false);
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
		}
	}
	
	public void ClickBackFromCredits()
	{
		if(delayClick == 0)
		{
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", false);
			creditsMenuAnimator.SetBool("shouldHide", true);
			clickSND.Play();
		}
	}
	
	public void ClickBackFromLevels()
	{
		if(delayClick == 0)
		{
			delayClick = 0.5f;
			mainMenuAnimator.SetBool("shouldHide", false);
			levelsMenuAnimator.SetBool("shouldHide", true);
			GameVar.CheckSFXVol(clickSND);
			clickSND.Play();
		}
	}
}
