using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types Message into the Text on this object while isComponentActive; when all of it is out,
/// isTextReady and showTap turn true, and while showTap holds the tap prompt of its box shows.
/// </summary>
public class TextWriter : MonoBehaviour
{
	public string Message = string.Empty;
	public bool isComponentActive;
	public bool isTextReady;
	public bool showTap;
	
	public float charsPerSecond = 30.0f;
	
	private Text text;
	private CtrlMsgs box;
	private float typed;
	
	void Awake ()
	{
		text = GetComponent<Text>();
		// The box is the CtrlMsgs on this object or the nearest one above it.
		for(Transform t = transform; t != null && box == null; t = t.parent)
			box = t.GetComponent<CtrlMsgs>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isComponentActive && !isTextReady)
		{
			typed += charsPerSecond * Time.deltaTime;
			
			if(typed >= Message.Length)
				ShowFullText();
			else
				text.text = Message.Substring(0, Mathf.FloorToInt(typed));
		}
		
		if(showTap)
			box.TapContainer.SetActive(true);
	}
	
	public void ShowFullText()
	{
		typed = Message.Length;
		text.text = Message;
		isTextReady = true;
		showTap = true;
	}
	
	public void Reset()
	{
		typed = 0;
		text.text = string.Empty;
		isTextReady = false;
		showTap = false;
		isComponentActive = false;
	}
}
