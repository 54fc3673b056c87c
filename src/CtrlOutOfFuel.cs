using UnityEngine;

/// <summary>
/// Out-of-fuel screen; hides the game HUD while it shows.
/// </summary>
public class CtrlOutOfFuel : MonoBehaviour {

	public GameObject LevelFailed;
	public GameObject HUDGame;

	// Use this for initialization
	void Start () {
		HUDGame.SetActive(false);
		Animator anim = GetComponent<Animator>();		
		anim.applyRootMotion = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Called at the end of the out-of-fuel animation to open the level-failed screen.
	/// </summary>
	public void ShowLevelFailed()
	{
		LevelFailed.SetActive(true);
	}
}
