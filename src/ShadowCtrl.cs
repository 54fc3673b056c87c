/*
 * Keeps a shadow under the player: each frame it copies the player's x, z and rotation at a fixed
 * height of 0.02. It hides the shadow while the player is below y 0.1; otherwise every 0.3 s it
 * shows the shadow only if a 10-unit downward raycast hits a collider.
 */
using UnityEngine;

public class ShadowCtrl : MonoBehaviour
{
    public GameObject player;
    public GameObject shadow;
    public int contFloor;

    private Vector3 pos;
    private float controlT = 0.3f;

	// Use this for initialization
	void Start ()
	{
	    pos  = player.transform.position;
	    Vector3 ang = player.transform.localEulerAngles;

	    pos.y = 0.02f;

	    transform.position      = pos;
        transform.localEulerAngles = ang;
	}
	
	// Update is called once per frame
	void Update ()
	{
        pos = player.transform.position;
	    pos.y = 0.02f;
        transform.position = pos;

        transform.localEulerAngles = player.transform.localEulerAngles;

	    if( player.transform.position.y < 0.1f )
	    {
            shadow.SetActive( false );
	    }
	    else
	    {
            controlT -= Time.deltaTime;

            if( controlT < 0 )
            {
                // Checking only every 0.3 s limits this raycast to about three per second.
                if( Physics.Raycast( pos, Vector3.down, 10.0f ) )
                {
                    shadow.SetActive( true );
                }
                else
                {
                    shadow.SetActive( false );
                }

                controlT = 0.3f;
            }
        }
	}

    void FixedUpdate()
    {

    }

    void OnTriggerEnter( Collider collider )
    {

    }

    void OnTriggerExit( Collider collider )
    {

    }
}
