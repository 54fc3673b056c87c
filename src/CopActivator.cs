/*
 * Arms the linked cop once: when a Player-tagged object enters this trigger, ReadyForAction is
 * called on the Cop's CopController and the trigger object is deactivated.
 */
using UnityEngine;

public class CopActivator : MonoBehaviour {

	public GameObject Cop;

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag == "Player") {
		
			CopController copController = Cop.GetComponent<CopController>();
		
			copController.ReadyForAction();
		
			gameObject.SetActive(false);
		}
	}
}
