/*
 * Runs the end-of-level screen. ShowLevelClear hides the HUD and starts the level-clear animation.
 * ShowCoin and ShowScore reveal later parts and are reached through CtrlEndGameChild. The button
 * handlers retry the level, open leaderboards or return to the menu.
 */
using UnityEngine;
using System.Collections;

public class CtrlEndGame : MonoBehaviour {
	public Animator levelClearAnimator;
	public Animator coinAnimator;
	
	public GameObject hudCanvas;
	public GameObject scoreContainer;
	public GameObject coinAndLight;
	public GameObject socialContainer;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	public void ShowLevelClear(){
		hudCanvas.SetActive(false);
		levelClearAnimator.SetBool("showLevelClear", true);
	}
	
	public void ShowCoin(){
		coinAndLight.SetActive(true);
		coinAnimator.SetBool("showCoin", true);
	}
	
	public void ShowScore(){
		scoreContainer.SetActive(true);
		socialContainer.SetActive(true);
	}
	
        /// <summary>
        /// Plays the final movie, waits 0.1 s, unlocks achievement entry 24 and returns to the
        /// menu.
        /// </summary>
        protected IEnumerator CoroutinePlayMovie()
        {
		Handheld.PlayFullScreenMovie ("vid final.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
		yield return new WaitForSeconds (0.1f);
		GameVar.UnlockAchievement (GameVar.listAchievements [24]);
		LoadMenu ();
        }

	public void ClickContinue(){
		// A level index of 23 or above counts as finishing the game, and alreadyWin makes the
		// movie play only the first time.
		if(GameVar.currentLevel >= 23 && !GameVar.alreadyWin){
			GameVar.alreadyWin = true;
			StartCoroutine (CoroutinePlayMovie ());
		}
		else{
			LoadMenu();
		}
	}
	
	public void ClickRetry(){
		GameVar.Reset();
		GameVar.isPaused = false;
		GameVar.isRetry = true;
		Application.LoadLevel ("level"+GameVar.currentLevel);
	}
	
	public void ClickLeaderboards(){
		GameVar.ShowLeaderboards ();
	}
	
	public void LoadMenu(){
		GameVar.Reset();
		GameVar.Save ();
		GameVar.isComingFromGame = true;
		Application.LoadLevel ("MenuMain");
	}
}
