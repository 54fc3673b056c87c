/*
 * Drives one level button on the menu from the unlock flags and scores in GameVar. The button
 * finds its child objects by name at start. It loads the level's scene on click and shows a
 * highlight while held, and only unlocked levels respond.
 */
using UnityEngine;

public class Levels : MonoBehaviour
{
	private GameObject	White;
	private GameObject	Locked;
	private GameObject	Lvl;
	private GameObject	Coin;
	public int level;
	
	// Use this for initialization
	void Start ()
	{
		White	= this.transform.FindChild("White").gameObject;
		Locked	= this.transform.FindChild("Locked").gameObject;
		Lvl		= this.transform.FindChild("Lvl").gameObject;
		Coin	= this.transform.FindChild("Coin").gameObject;
		
		White.SetActive(false);
		
		// An unlocked level hides its lock and shows the coin only if it has a score above zero. A
		// locked one hides the number and coin and keeps the lock visible.
		if(GameVar.levels[level])
		{
			Locked.SetActive(false);
			
			if(GameVar.scoreLevel[level] > 0)
				Coin.SetActive(true);
			else
				Coin.SetActive(false);
		}
		else
		{
			Lvl.SetActive(false);
			Coin.SetActive(false);
		}
	}
	
	public void	PointerClick()
	{
		if(GameVar.levels[level])
		{
			MenuCtrl.ClickSound();
			// currentLevel is set before loading so that later scenes know which level is running.
			// For example, level 3 loads the scene "level3".
			GameVar.currentLevel = level;
			Application.LoadLevel("level" + level);
		}
	}
	
	public void	PointerDown()
	{
		if(GameVar.levels[level])
			White.SetActive(true);
	}
	
	public void PointerUp()
	{
		if(GameVar.levels[level])
			White.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
