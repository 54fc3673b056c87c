/*
 * Pushes its rigidbody away from dummy with the same explosion force on spawn, spawns pow at
 * ground level on every collision and destroys itself 10 seconds after spawning. Unlike Prota, it
 * leaves the camera and the game-over timer alone.
 */
using UnityEngine;

public class ProtaCop : MonoBehaviour
{
    public GameObject dummy;
    public GameObject pow;

    public float radius = 5.0f;
    public float power = 10.0f;

    private float lifeTime = 10;

	// use this for initialization
	void Start ()
	{
        Vector3 explosionPos = dummy.transform.position;
        rigidbody.AddExplosionForce( power, explosionPos, radius, 10);
	}

	void Update()
	{
        lifeTime -= Time.deltaTime;
	    
        if( lifeTime < 0 )
        {
            Destroy( gameObject );
        }
	}

    void OnCollisionEnter( Collision col )
    {
        Instantiate( pow, new Vector3( transform.position.x, 0.1f, transform.position.z ), Quaternion.identity );
    }
}
