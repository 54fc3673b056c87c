using UnityEngine;

/// <summary>
/// The left and right buttons; HORIZONTAL is -1 while left is held, 1 while right is held, else 0.
/// </summary>
public class VirtualButtons : MonoBehaviour
{
	public static int HORIZONTAL = 0;
	
	public void PointerDownLeft()
	{
		HORIZONTAL = -1;
	}
	
	public void PointerUpLeft()
	{
		// Releasing one button leaves a press of the other in force.
		if(HORIZONTAL < 0)
			HORIZONTAL = 0;
	}
	
	public void PointerDownRight()
	{
		HORIZONTAL = 1;
	}
	
	public void PointerUpRight()
	{
		if(HORIZONTAL > 0)
			HORIZONTAL = 0;
	}
}
