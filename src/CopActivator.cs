using UnityEngine;

public class CopActivator : MonoBehaviour {

	public GameObject Cop;

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag == "Player") {
		
			CopController t =  Cop.GetComponent<CopController>();
		
			t.ReadyForAction();
		
			// Disables itself after firing, so the cop is activated only once.
			gameObject.SetActive(false);
		}
	}
}
