/*
 * Shows a gold coin and keeps the light only when the finished run's score equals the level's
 * maximum, and otherwise shows silver.
 */
using UnityEngine;

using UnityEngine.UI;

public class EndGameCoin : MonoBehaviour {
	public Sprite goldCoin;
	public Sprite silverCoin;
	public GameObject LightCanvas;
	private int score;
	private Image coin;
	// Use this for initialization
	void Start () {	
		coin = GetComponent<Image>();	
		// GameVar sets scoreMax to coins*10 + 150, so gold needs every coin and 3 lives (3*50 =
		// 150). For example, 10 coins and 3 lives give 250.
		score = GameVar.levelCoin * 10 + PlayerController.lives * 50;
		if(score == GameVar.scoreMax[GameVar.currentLevel])
		{
			coin.sprite = goldCoin;
		}
		else
		{
			coin.sprite = silverCoin;
			LightCanvas.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
