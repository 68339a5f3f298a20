/*
 * Pulses the object's scale: it eases up to 0.2 above its starting scale, eases back down, repeats
 * while enabled, and snaps to 0.75 when disabled.
 */
using UnityEngine;

public class LevelNotification : MonoBehaviour
{
	private Vector2 startSize;
	private Vector2 endSize;
	private Vector2 velocity;
	private Vector2 velocity2;
	private bool growing = true;

	// Use this for initialization
	void Start ()
	{
		startSize=transform.localScale;
		endSize=startSize+new Vector2(0.2f,0.2f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(growing)
		{
			// Growing and shrinking keep separate SmoothDamp velocities. The flip at 0.94 sits
			// just below the target (0.75 grows toward 0.95), so the damped approach crosses it.
			transform.localScale = Vector2.SmoothDamp(transform.localScale,endSize,ref velocity,0.15f);
			
			if(transform.localScale.x>0.94f)
			{
				growing=false;
			}
		}
		else
		{
			transform.localScale = Vector2.SmoothDamp(transform.localScale,startSize,ref velocity2,0.15f);
			
			if(transform.localScale.x<0.8f)
			{
				growing=true;
			}
		}
	}

	void OnDisable()
	{
		transform.localScale=new Vector3(0.75f,0.75f,1);
	}
}
