/*
 * Follows the player at a fixed height of 2.3, cuts x and z down to hundredths, and eases toward
 * that point each frame.
 */
using UnityEngine;

public class LivesCtrl : MonoBehaviour {

	public GameObject player;
	
	// Update is called once per frame
	void Update () {		
		
			Vector3 pos = player.transform.position;
			pos.y = 2.3f;
			
			pos.x = Mathf.Floor(pos.x*100)/100;
			pos.z = Mathf.Floor(pos.z*100)/100;			
			
			transform.position = Vector3.Lerp(transform.position, pos, 20 * Time.deltaTime);
	}
}
