using UnityEngine;

public class OilRotator : MonoBehaviour
{
	public float	oilIncrement = 5.0f;
	// Use this for initialization
	void Start ()
	{
		// A random starting angle keeps the pickups from spinning in step.
		this.transform.Rotate(new Vector3(0, 0, Random.Range(0.0f, 360.0f)));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Spins at 70 degrees per second regardless of frame rate.
		this.transform.Rotate(new Vector3(0, 0, -70) * Time.deltaTime);
	}
}
