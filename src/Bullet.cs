/*
 * Moves a projectile along its own forward axis at 15 units a second while it sinks at 3.5. On any
 * trigger contact it spawns an explosion, damages a Player-tagged object and removes itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public GameObject explotion;

	float speed = 15f;
	float gravity = 3.5f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.Translate ((Vector3.down * gravity + Vector3.forward * speed) * Time.deltaTime);
		
	}
	
	void OnTriggerEnter (Collider col)
	{
		Instantiate(explotion, transform.position, Quaternion.identity);
		
		if (col.gameObject.tag == "Player") 
		{
			PlayerController player = col.gameObject.GetComponent<PlayerController>();
			player.ApplyDamage();
		}
		
		Destroy(gameObject);
	}
}
