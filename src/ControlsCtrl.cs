using UnityEngine;

public class ControlsCtrl : MonoBehaviour {

	public GameObject VirtualPad;
	public GameObject VirtualButtons;

	// Use this for initialization
	void Start () {

		// Sets the control scheme once at start and does not follow later changes.
		if (GameVar.isVirtualMove) {
			this.VirtualButtons.SetActive (false);
			VirtualPad.SetActive (true);
		} else {
			this.VirtualButtons.SetActive (true);
			VirtualPad.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
