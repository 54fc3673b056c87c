/*
 * Computes the level score once in Start, records the best score, unlocks the next level and
 * achievements, then counts the shown number up in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CtrlEndGameChildScore : MonoBehaviour {
	public Text scoreText;
	// to go through time
	private bool isInitialized = false;
	private int animScore = 0;
	private float incremento; //toca somá scorepor segundo
	private float incAnim = 0; // decimal
	private AudioSource scoreSND;
	void Start () {
		// Level 23 has no next level to unlock.
		if(GameVar.currentLevel != 23){
			GameVar.levels[GameVar.currentLevel+1] = true;
		}
		if(GameVar.score == 0){
			GameVar.score = 10;
		}
		// Coins count 10 each and remaining lives 50 each, so 5 coins and 2 lives give 50 + 100 =
		// 150.
		GameVar.score = GameVar.levelCoin * 10 + PlayerController.lives * 50;
		if(GameVar.score > GameVar.scoreLevel[GameVar.currentLevel]){
			GameVar.scoreLevel[GameVar.currentLevel] = GameVar.score;
			if(GameVar.score == GameVar.scoreMax[GameVar.currentLevel]){
				GameVar.UnlockAchievement(GameVar.listAchievements[GameVar.currentLevel]);
			}
		}
		GameVar.CheckScoreTotal();
		scoreSND = GetComponent<AudioSource>(); 
		// The rate per second equals the score, so the count-up lasts about one second.
		incremento = GameVar.score / 1f;
		GameVar.CheckSFXVol( scoreSND );
		scoreSND.Play ();
		isInitialized = true;
	}
	
	void Update () {
		scoreText.text = animScore +"/"+ GameVar.scoreMax[GameVar.currentLevel];
		if(isInitialized){
			// Once incAnim passes the score, the sound stops and the display is pinned to the
			// exact score.
			if(incAnim < GameVar.score){
				incAnim += incremento * Time.deltaTime; 
				animScore = Mathf.FloorToInt(incAnim);
			}else if(incAnim > GameVar.score){
				scoreSND.Stop();
				incAnim = GameVar.score;
				animScore = Mathf.FloorToInt(incAnim);
			}
		}
	}
}
