using UnityEngine;

public class FadeOut : MonoBehaviour 
{
	public bool  IsFading;
	
	private float brightness = 1;

	// Use this for initialization
	void Start() 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Brightness drops by one per second, so the fade lasts one second and then the whole
		// GameObject is destroyed.
		if (IsFading) 
		{
			if (brightness > 0) 
			{
				renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
				brightness -= Time.deltaTime;
			} 
			else
			{
				Destroy(gameObject);
			}
		}
    }
}
