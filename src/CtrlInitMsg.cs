/*
 * Runs the dialogue that comes before a level, then hands off to the "ready, go" screen. Start
 * picks one of three paths: skip straight to ShowReadyGo, play the dialogue boxes through
 * PlayNext, or show the tutorial panel. Message i uses gameMsgs[i], textMsg[i] and charFrame[i]
 * together. Each tap either finishes the typing or starts the box's hide animation, and
 * CtrlMsgs.ReadyToEnd calls PlayNext to move on. When the messages run out, the tutorial or
 * ShowReadyGo follows. ShowReadyGo shows the Controls chooser once before the ready screen.
 */
using UnityEngine;

public class CtrlInitMsg : MonoBehaviour {
	
	public bool showMsg; //Game has messages?
	public bool showDialogs; // Dialogs were enabled
	
	public GameObject GameReadyGO;
	public GameObject ProtaMsg;
	public GameObject EnemMsg;
	public GameObject TapMsg;
	public GameObject MessageTutorial;
	public GameObject Controls;

	public GameObject[] gameMsgs;
	public string[] textMsg;
	public int[] charFrame;


	/// <summary>
	/// Index of the message on screen. It is -1 before the first PlayNext call and equals
	/// gameMsgs.Length once the messages are done.
	/// </summary>
	private int current = -1;
	
	// Use this for initialization
	void Start () {
		// An already unlocked next level counts as a retry, so the dialogue is skipped. The < 23
		// bound keeps currentLevel+1 inside the 24-entry levels array, so level 23 never takes
		// this path.
		if(GameVar.currentLevel < 23 && GameVar.levels[GameVar.currentLevel+1])
		{	
			GameVar.isRetry = true;
		}
		
		
		if(GameVar.isRetry)
		{
			// Clearing the flag here means only this one load skips the dialogue.
			GameVar.isRetry = false;
			ProtaMsg.SetActive(false);			
			EnemMsg.SetActive(false);
			TapMsg.SetActive(false);
			MessageTutorial.SetActive(false);				
			ShowReadyGo();
		}
		else
		{
			// showDialogs wins over showMsg, and showMsg alone opens just the tutorial panel.
			if(!showDialogs && !showMsg)
			{
				ShowReadyGo();
			}
			else if(showDialogs)
			{
				PlayNext();
			}
			else
			{
				MessageTutorial.SetActive(true);
			}
		}

		
	}
	
	// Update is called once per frame
	void Update () {
		//Send Message Jump to text script
		if(Input.GetMouseButtonDown(0))
		{			
			// Taps before the first message (-1) or after the last one (Length) are ignored.
			if(current >= 0 && current < gameMsgs.Length)
			{	
				TextWriter writer = gameMsgs[current].GetComponentInChildren<TextWriter>();
				// The first tap during typing shows the full text, and the next tap hides the box.
				if(writer.isTextReady)	
				{
					writer.showTap = false;
					CtrlMsgs ctrlMsg = gameMsgs[current].GetComponent<CtrlMsgs>();
					Animator anim = gameMsgs[current].GetComponent<Animator>();

					anim.SetBool("shouldHide",true);
					ctrlMsg.TapContainer.SetActive(false);
				}
				else
				{
					writer.ShowFullText();
				}
			}
		}
			
	}
	
	public void PlayNext()
	{
		if(current != 0 && current > -1)//Reset text
		{
			TextWriter previousWriter = gameMsgs[current].GetComponentInChildren<TextWriter>();
			previousWriter.Reset();
		}
		// With three messages, the first three calls show indices 0, 1 and 2, and the fourth call
		// reaches 3 and ends the dialogue.
		current++;
		
		if(current != gameMsgs.Length)
		{
			TextWriter writer = gameMsgs[current].GetComponentInChildren<TextWriter>();
			MsgSprites sprites = gameMsgs[current].GetComponentInChildren<MsgSprites>();
			// textMsg and charFrame need at least as many entries as gameMsgs.
			sprites.ChangeSprite(charFrame[current]);
			writer.Message = textMsg[current];
			writer.isComponentActive = true;
			
			Animator anim = gameMsgs[current].GetComponent<Animator>();
			anim.SetBool("shouldHide",false);
		}
		else
		{
			//If Controls
			if(showMsg)
			{
				ProtaMsg.SetActive(false);			
				EnemMsg.SetActive(false);
				TapMsg.SetActive(false);
				MessageTutorial.SetActive(true);				
			}
			else
			{
				//Show Ready Go
				ShowReadyGo();				
			}
		}
	}
	
	public void ClickTutorial()
	{
		Animator anim = MessageTutorial.GetComponentInChildren<Animator>();
		anim.SetBool("shouldHide",true);		
	}
	
	public void ShowReadyGo()
	{		
		// The first time, this opens the Controls chooser and clears the flag, so the next call
		// goes to the ready screen.
		if(!GameVar.firstTimeController)
		{
			MessageTutorial.SetActive(false);			
			Controls.SetActive(false);	
			GameReadyGO.SetActive(true);
			// Deactivating this object also stops its Update from handling taps.
			gameObject.SetActive(false);
		}
		else
		{
			GameVar.firstTimeController = false;
			MessageTutorial.SetActive(false);	
			Controls.SetActive(true);	
		}
	}
	
	public void ClickButtons()
	{
		// The chosen mode is kept in GameVar.isVirtualMove, which GameVar.Save writes to disk.
		GameVar.isVirtualMove = false;
		
		Animator anim = Controls.GetComponentInChildren<Animator>();
		anim.SetBool("shouldHide",true);			
	}
	
	public void ClickVirtualPad()
	{
		GameVar.isVirtualMove = true;		
		Animator anim = Controls.GetComponentInChildren<Animator>();
		anim.SetBool("shouldHide",true);		
	}
}
