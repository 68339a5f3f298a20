/*
 * Shows an averaged frame rate in the attached GUIText every updateInterval seconds of real time,
 * and disables itself when no GUIText is present.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public  float updateInterval   = 0.5f;	
	private float accum            = 0 ; 			
	private int   frames           = 0 ; 		
	private float timeleft;	
	
	void Start()
	{
		if( !guiText )
		{
			enabled = false;
			return;
		}
		
		this.timeleft = this.updateInterval;  
	}
	
	void Update()
	{
		this.timeleft -= Time.unscaledDeltaTime;
		// Each frame adds timeScale over real frame time, so at half time scale and 60 fps each
		// sample is 30.
		accum         += Time.timeScale/Time.unscaledDeltaTime;
        frames += 1;
        
		if( timeleft <= 0.0 )
		{
			float fps          = accum/frames;
			string format      = System.String.Format("{0:F2} FPS",fps);
			 
			guiText.text = format;
			
			timeleft     = updateInterval;
			accum        = 0.0F;
			frames       = 0;
		}
	}
}
