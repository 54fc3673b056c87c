using UnityEngine;

/// <summary>
/// On-screen stick on the VirtualPad object. A press that starts within radius of the pad's centre
/// holds it until release; the offset, distance and angle are static, as PlayerController reads them.
/// </summary>
public class VirtualMove : MonoBehaviour
{
	public float radius = 100.0f;
	
	public static float distance;
	
	private static float posX;
	private static float posY;
	private static float angulo;
	private static bool isHeld;
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 center = transform.position;
		Vector3 pointer = Input.mousePosition;
		float x = pointer.x - center.x;
		float y = pointer.y - center.y;
		
		if(Input.GetMouseButtonDown(0) && Mathf.Sqrt(x*x + y*y) <= radius)
			isHeld = true;
		
		if(isHeld && Input.GetMouseButton(0))
		{
			posX = x;
			posY = y;
			// The distance is a share of the radius, so a push past the rim still gives 1.
			distance = Mathf.Min(Mathf.Sqrt(x*x + y*y) / radius, 1.0f);
			angulo = Mathf.Atan2(y, x) * Mathf.Rad2Deg;
		}
		else if(isHeld)
		{
			isHeld = false;
			posX = 0;
			posY = 0;
			distance = 0;
			angulo = 0;
		}
	}
	
	public static float GetPosX()
	{
		return posX;
	}
	
	public static float GetPosY()
	{
		return posY;
	}
	
	public static float GetAngulo()
	{
		return angulo;
	}
	
	public static void SetAngulo(float a)
	{
		angulo = a;
	}
}
