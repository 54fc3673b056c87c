using UnityEngine;

public class DiamondRotator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins 50 degrees per second about Z, independent of frame rate.
		transform.Rotate(new Vector3(0,0,50)* Time.deltaTime);
	}
}
