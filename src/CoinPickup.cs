using UnityEngine;

public class CoinPickup : MonoBehaviour {

	public AudioClip SNDCoin;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Each Coin trigger is counted once and then disabled.
	/// </summary>
	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag == "Coin") {

			// Applies the SFX volume before playing.
			GameVar.CheckSFXVol(audio);
		
			audio.PlayOneShot(SNDCoin);

			GameVar.levelCoin ++;

			collider.gameObject.SetActive(false);
		} 

	}
}
