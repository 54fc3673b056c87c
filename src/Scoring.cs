using UnityEngine;
using UnityEngine.UI;

public class Scoring : MonoBehaviour 
{
	/// <summary>
	/// Static so other scripts can add to it directly; it is cleared in Awake each time a scene
	/// loads.
	/// </summary>
	public static int score = 0;

	private Text text;

	void Awake ()
	{
		score = 0;
		text = GetComponent<Text>();
	}

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        text.text = "Score: " + score;
	}
}
