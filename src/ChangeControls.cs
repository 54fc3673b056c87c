/*
 * Keeps exactly one of two control layouts active: the virtual pad when GameVar.isVirtualMove is
 * true, and the button set otherwise. Update re-applies the flag every frame. The two click
 * handlers swap the layouts and write the flag, so other scripts reading GameVar see the choice.
 */
using UnityEngine;

public class ChangeControls : MonoBehaviour {

    public GameObject VirtualButtons;  
    public GameObject VirtualPad;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (gameObject.activeSelf)
		{
	        if (GameVar.isVirtualMove)
	        {
				VirtualPad.SetActive(true);

	            this.VirtualButtons.SetActive(false);
	        }
	        else
	        {
				VirtualPad.SetActive(false);
	            this.VirtualButtons.SetActive(true);            
	        }
    	}
	}

    public void ClickVirtualPad()
    {
		VirtualPad.SetActive(false);
        this.VirtualButtons.SetActive(true); 

        GameVar.isVirtualMove = false;
    }

    public void ClickVirtualButton()
    {
		VirtualPad.SetActive(true);
        this.VirtualButtons.SetActive(false);        

        GameVar.isVirtualMove = true;
    }
}
