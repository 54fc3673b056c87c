using UnityEngine;

public class MessageCtrl : MonoBehaviour
{
	public GameObject	Controller;
	
	// Use this for initialization
	void Start ()
	{
		Animator animator = this.GetComponent<Animator>();
		animator.applyRootMotion = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void	HideCompleted()
	{
		// Called at the end of the hide animation to start the ready-go sequence.
		CtrlInitMsg ctrlInitMsg = Controller.GetComponentInChildren<CtrlInitMsg>();
		ctrlInitMsg.ShowReadyGo();
	}
}
