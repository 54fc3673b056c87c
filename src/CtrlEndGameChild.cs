/*
 * Sits on the animated end-game object: Start turns off root motion and applies the SFX volume if
 * an AudioSource is present, and ShowCoin and ShowScore forward to the CtrlEndGame on ctrlEndGame.
 */
using UnityEngine;

public class CtrlEndGameChild : MonoBehaviour
{
	private AudioSource sfx;
	public GameObject ctrlEndGame;
	public bool isPlayingAnim;
	
	private Animator anim;
	
	
	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
		anim.applyRootMotion = false;
		sfx = GetComponent<AudioSource>();
		if(sfx){ GameVar.CheckSFXVol(sfx); }
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ShowCoin()
	{
		CtrlEndGame ctrlScript = ctrlEndGame.GetComponent<CtrlEndGame>();
		ctrlScript.ShowCoin();
	}
	
	public void ShowScore()
	{
		CtrlEndGame ctrlScript = ctrlEndGame.GetComponent<CtrlEndGame>();
		ctrlScript.ShowScore();
	}

}
