using UnityEngine;

public class CoinRotator : MonoBehaviour {

    // Use this for initialization
	void Start ()
	{
		// A random start angle keeps coins out of sync.
		transform.Rotate( new Vector3(0,Random.Range(0f,360f),0));
	}
	
	// Update is called once per frame
	void Update ()
	{
        // Spins at 50 degrees per second.
        transform.Rotate(new Vector3(0, 50, 0) * Time.deltaTime);
	}
}
