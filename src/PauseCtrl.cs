/*
 * Handles the in-game pause screen buttons through GameVar's shared state. Pausing swaps the
 * on-screen controls for the pause screen, and Continue restores whichever control scheme
 * isVirtualMove selects. Retry and Quit reset GameVar before loading a scene.
 */
using UnityEngine;

public class PauseCtrl : MonoBehaviour
{
	public GameObject	pauseScreen;
	
	public GameObject	VirtualPad;
	public GameObject	VirtualButtons;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void ClickFacebook()
	{
		GameVar.PostFacebook();
	}
	
	public void ClickTwitter()
	{
		GameVar.PostTwitter();
	}
	
	public void ClickRetry()
	{
		GameVar.Reset();
		GameVar.isPaused = false;
		GameVar.isRetry = true;
		Application.LoadLevel("level" + GameVar.currentLevel);
	}
	
	public void ClickContinue()
	{
		GameVar.isPaused = false;
		if(GameVar.isVirtualMove)
			VirtualPad.SetActive(true);
		else
			VirtualButtons.SetActive(true);
		pauseScreen.SetActive(false);
	}
	
	public void ClickPause()
	{
		// Pausing is only allowed while gameStatus holds no text.
		if(GameVar.gameStatus == string.Empty)
		{
			GameVar.isPaused = true;
			VirtualPad.SetActive(false);
			VirtualButtons.SetActive(false);
			pauseScreen.SetActive(true);
		}
	}
	
	public void ClickQuit()
	{
		GameVar.Reset();
		GameVar.isPaused = false;
		GameVar.isComingFromGame = true;
		// currentLevel is raised before returning to the menu, so MenuCtrl's above-10 check uses
		// the next level. Quitting on level 10 opens the second group.
		GameVar.currentLevel += 1;
		Application.LoadLevel("MenuMain");
	}
}
