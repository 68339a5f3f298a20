/*
 * Starts the material colour black and, after Delay seconds, raises it in even grey toward white
 * at Speed units per second, then holds it at full white.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour 
{
	public bool IsFading;
	public float Delay;
	public float Speed = 1;
	
	private float brightness = 0;

	// Use this for initialization
	void Awake() 
	{
		renderer.material.SetColor("_Color", Color.black);
	}
	
	// Update is called once per frame
	void Update () 
	{
			Delay -= Time.deltaTime;
			
			if (Delay < 0) 
			{
				if (brightness < 1) 
				{
					renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
					brightness += Speed * Time.deltaTime;
				}
				else
				{
					renderer.material.SetColor("_Color", new Color(1, 1, 1));
				}
			} 
	}
}
