/*
 * On Awake, walks this object and all its descendants depth first and calls Verify on every
 * pb_Object component found, the root included.
 */
using UnityEngine;

public class RebuildMeshOnWake : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
		ReconstructMeshRecursive (transform);
	}

	void ReconstructMeshRecursive (Transform t)
	{
		if (t.GetComponent<pb_Object> ())
		{
			t.GetComponent<pb_Object> ().Verify ();
		}

		foreach (Transform child in t)
		{
			ReconstructMeshRecursive (child);
		}
	}
}
