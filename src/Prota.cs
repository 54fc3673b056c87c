/*
 * Pushes its rigidbody away from dummy on spawn (power 10, radius 5, upward modifier 10) and makes
 * the main camera follow it. Each collision spawns pow at ground level and resets
 * GameVar.timeToGameOver to 2.5 s, the countdown PlayerController uses before showing level
 * failed.
 */
using UnityEngine;

public class Prota : MonoBehaviour
{
    public GameObject dummy;
    public GameObject pow;

    public Sprite dead;

    public float radius = 5.0f;
    public float power = 10.0f;

    // use this for initialization
    void Start ()
    {
        Vector3 explosionPos = dummy.transform.position;
        rigidbody.AddExplosionForce( power, explosionPos, radius, 10);
        
        GameObject GO = Camera.main.gameObject;
        CameraFollow cameraFollow = (CameraFollow)GO.GetComponent( typeof( CameraFollow ) );
        
        cameraFollow.ChangeTarget( transform );
    }

    void OnCollisionEnter( Collision col )
    {
        Instantiate( pow, new Vector3( transform.position.x, 0.1f, transform.position.z ), Quaternion.identity );

        GameVar.timeToGameOver = 2.5f;
    }
}
