/*
 * Swings the pipe back and forth between about 0° and 90° while CannonPlayer reports it ready, and
 * publishes the current z angle in the static Angle. A separate static countdown uses Timer:
 * ResetTimer sets it to 5, StartTimer lets Update lower it by frame time, and the countdown stops
 * itself below zero.
 */
using UnityEngine;

public class CannonRotator : MonoBehaviour {
	int direction = 1;		
	private Transform MyTransform;
	public static float Angle;
	public static float Timer = 0;
	private static bool Counting;

	private GameObject UITimerText;
	private TextMesh UITimerTextMesh;

	private CannonPlayer Plr_control;



	// Use this for initialization
	void Start () {
		MyTransform = transform;
		Plr_control = GameObject.Find("Cannon").GetComponent<CannonPlayer> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Counting == true)
		{
			Timer -= Time.deltaTime;
			if(Timer < 0)
			{
				StopTimer();
			}
		}
		
		if(Plr_control.isCannonReadyToShot())
		{
			// The pipe turns at 150 × 0.75 = 112.5 degrees per second, and direction sets the
			// sign.
			MyTransform.Rotate(new Vector3(0,0,150 ) * Time.deltaTime * direction * 1f * 0.75f);

				if(MyTransform.eulerAngles.z > 90 || MyTransform.eulerAngles.z < 0)
				{
					direction = direction * -1;
						
						if(MyTransform.eulerAngles.z > 90)
						{
							if(MyTransform.eulerAngles.z < 270)
							{
								MyTransform.eulerAngles = new Vector3 ( MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 89.9f);
							}
						}
		
						// Euler angles read back in 0–360, so a swing below 0 shows up above 270
						// and is clamped back to 0.01.
						if(MyTransform.eulerAngles.z > 270)
						{					
							MyTransform.eulerAngles = new Vector3 ( MyTransform.eulerAngles.x, MyTransform.eulerAngles.y, 0.01f);
						}
				}
			Angle = MyTransform.eulerAngles.z;
		}
	}

	public static void ResetTimer()
	{
		Timer = 5;
	}
	
	public static void StartTimer()
    {
		Counting = true;
	}
	
	public static void StopTimer()
	{
		Counting = false;
	}
	
}
