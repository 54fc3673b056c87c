using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Level-select coin: gold only when the saved score of this level equals its perfect score.
/// </summary>
public class LevelCoinSmall : MonoBehaviour {
	public Sprite goldCoin;
	public Sprite silverCoin;
	private Image coin;
	public int level;
	// Use this for initialization
	void Start () {	
		coin = GetComponent<Image>();		
		if(GameVar.scoreLevel[level] == GameVar.scoreMax[level])
		{
			coin.sprite = goldCoin;
		}
		else
		{
			coin.sprite = silverCoin;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
