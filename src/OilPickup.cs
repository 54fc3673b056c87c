/*
 * When the player's collider enters an object tagged "Oil", this plays a pickup sound and adds
 * that object's OilRotator increment to the level's fuel. It then hides the object.
 */
using UnityEngine;

public class OilPickup : MonoBehaviour
{
	public AudioClip SNDOil;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
		
	void OnTriggerEnter(Collider collider)	
    { 
		if(collider.gameObject.tag == "Oil")
		{
			GameVar.CheckSFXVol(audio);
			audio.PlayOneShot(SNDOil);
			OilRotator oRot = collider.gameObject.GetComponent<OilRotator>();
			GameVar.levelFuel += oRot.oilIncrement;
			
			// Fuel is capped at this level's maximum. With a cap of 100, a fuel of 98 plus 5
			// becomes 100.
			if(GameVar.levelFuel > GameVar.levelFuelMax[GameVar.currentLevel])
				GameVar.levelFuel = GameVar.levelFuelMax[GameVar.currentLevel];
			
			collider.gameObject.SetActive(false);			
		}
	}	
}
