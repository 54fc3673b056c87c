/*
 * Shows an animated score counter as "shown / maximum" against the values held in GameVar. Nothing
 * counts until ActivateThis is called. Update then raises the shown value each frame and plays a
 * sound until it reaches GameVar.scoreTotal.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelScoreText : MonoBehaviour
{
	public Text scoreText;
	
	private bool	isInitialized;
	private int		animScore;
	private float	incremento;
	private float	incAnim;
	private AudioSource	scoreSND;
	
	void Start()
	{
		scoreSND = this.GetComponent<AudioSource>();
		// The rate equals the total per second, so the count takes about one second at any score.
		// A total of 250 climbs 250 per second.
		incremento = GameVar.scoreTotal / 1.0f;
	}
	
	void Update()
	{
		scoreText.text = animScore + " / " + GameVar.scoreTotalMax;
		
		if(isInitialized)
		{
			if(incAnim < GameVar.scoreTotal)
			{
				incAnim += incremento * Time.deltaTime;
				animScore = Mathf.FloorToInt(incAnim);
			}
			else if(incAnim > GameVar.scoreTotal)
			{
				scoreSND.Stop();
				incAnim = GameVar.scoreTotal;
				animScore = Mathf.FloorToInt(incAnim);
			}
		}
	}
	
	public void ActivateThis()
	{
		if(GameVar.scoreTotal > 0 && !isInitialized)
		{
			GameVar.CheckSFXVol(scoreSND);
			scoreSND.Play();
			isInitialized = true;
		}
	}
}
