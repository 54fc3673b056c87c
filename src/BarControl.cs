/*
 * Sizes a bar image each frame to the share of the current level's coins or fuel still left, as a
 * width out of maxWidth at a fixed height of 17.
 */
using UnityEngine;

public class BarControl : MonoBehaviour {

	public RectTransform image;

	public bool isCoin;
	public bool isFuel;

	public float maxWidth = 340f;

	// Update is called once per frame
	void Update () {

		if (isCoin) {
			if (GameVar.levelCoinMax [GameVar.currentLevel] > 0) {
				// For example, a max of 20 with 5 collected gives (20-5)*100/20 = 75, and
				// NewPercent sets a width of 340*75/100 = 255. A level with no coins gets 1
				// percent.
				NewPercent (Mathf.FloorToInt ((GameVar.levelCoinMax [GameVar.currentLevel] - GameVar.levelCoin) * 100 / GameVar.levelCoinMax [GameVar.currentLevel]));
			} else {
				NewPercent (1);
			}
		}
		
		if (isFuel) {
			NewPercent (Mathf.FloorToInt ((GameVar.levelFuelMax [GameVar.currentLevel] - GameVar.levelFuel) * 100f / GameVar.levelFuelMax [GameVar.currentLevel]));
		}
	}

	public void NewPercent(int p)
	{
		image.sizeDelta = new Vector2 (maxWidth * p / 100, 17);
	}
}
