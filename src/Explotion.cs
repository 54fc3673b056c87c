using UnityEngine;

public class Explotion : MonoBehaviour {
	
	/// <summary>
	/// Seconds before the effect object removes itself.
	/// </summary>
	float duration = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		//Destroy Graphic
		duration -= Time.deltaTime;
		if(duration <= 0)
		{
			Destroy(gameObject);
		}
	}
}
