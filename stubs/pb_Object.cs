// Plain stand-in for the ProBuilder mesh component: it keeps no mesh; Verify marks it rebuilt.
using UnityEngine;

public class pb_Object : MonoBehaviour
{
	public bool rebuilt; // host

	public void Verify() { rebuilt = true; }
}
