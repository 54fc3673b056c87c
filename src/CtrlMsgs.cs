using UnityEngine;

/// <summary>
/// Per-box dialogue controller; its Animator raises ReadyToEnd when a hide animation finishes.
/// </summary>
public class CtrlMsgs : MonoBehaviour {
	
	public GameObject InitMsg;
	public GameObject TapContainer;
	
	// Use this for initialization
	void Start () {
		//Animation run without trigger
		Animator anim = GetComponent<Animator>();		
		anim.applyRootMotion = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Resets this box's text and hands control back to CtrlInitMsg to show the next box.
	/// </summary>
	public void ReadyToEnd()
	{
		TextWriter writer = GetComponentInChildren<TextWriter>();
		writer.Reset();
		
		CtrlInitMsg mainCtrl = InitMsg.GetComponent<CtrlInitMsg>();
		mainCtrl.PlayNext();
	}
	

	
}
