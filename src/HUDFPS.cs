using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5F;
	public Text uitext;
    /// <summary>
    /// Sum of per-frame FPS values, scaled by timeScale, so a paused game reads 0.
    /// </summary>
    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
 
	
	void Start()
    {
       timeleft = updateInterval;  
    }
    
    void Update()
    {
        timeleft -= Time.deltaTime;
        // timeScale/deltaTime makes the reading follow game speed; for example 0.5 at 60 fps adds
        // 30.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            float fps = accum/frames;
            string format = System.String.Format("{0:F2} FPS",fps);
			uitext.text = format;
    
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
