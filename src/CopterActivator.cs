/*
 * When a Player-tagged object enters, it starts the linked copter through ReadyForAction and then
 * deactivates itself, so this fires once.
 */
using UnityEngine;

public class CopterActivator : MonoBehaviour {
	public GameObject Copter;
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "Player"){
			CopterController copterController = Copter.GetComponent<CopterController>();
			copterController.ReadyForAction();
			gameObject.SetActive(false);
		}
	}
}
