/*
 * Eases the camera toward a fixed x/z offset from the target while keeping its own height, and
 * widens the orthographic view as PlayerController.spPercent grows.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	private float initSize;
	public float difX = -6;
	public float difZ = -2.5f;
	private Vector3 targ;
	private Vector3 diff;

	private float maxSize = 3f;

	// Use this for initialization
	void Start () {
		initSize = camera.orthographicSize;
	}
	
	// Update is called once per frame
	void Update () {
		// For example, an initial size of 5 and spPercent 0.5 aim for 5 + 3*0.5 = 6.5, approached
		// by a Time.deltaTime fraction each frame.
		camera.orthographicSize = Mathf.Lerp (camera.orthographicSize,initSize+maxSize*PlayerController.spPercent, Time.deltaTime);

		targ = new Vector3 (target.position.x, transform.position.y, target.position.z);
		diff = new Vector3 (difX,0f,difZ);

		transform.position = Vector3.Lerp (transform.position, targ+diff,Time.deltaTime*10);
	}

	public void ChangeTarget(Transform newTarget)
	{
		target = newTarget;
	}
}
