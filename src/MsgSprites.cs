using UnityEngine;

public class MsgSprites : MonoBehaviour
{
	public Sprite[]	sprs;
	
	private UnityEngine.UI.Image img;
	
	// Use this for initialization
	void Start ()
	{
		img = this.GetComponent<UnityEngine.UI.Image>();
	}
	
	public void ChangeSprite(int spr)
	{
		// spr must be a valid index into sprs.
		img.sprite = sprs[spr];
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
