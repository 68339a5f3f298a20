/*
 * Fades the material's _Color from black to white, starting after Delay seconds and rising at
 * Speed per second. With IsFading false, Start sets it to white at once. Awake sets it to black
 * first, so nothing bright shows before the fade.
 */
using UnityEngine;

public class SplashFadeIn : MonoBehaviour
{
    public float Delay;
    public bool IsFading = true;
    public float Speed = 1f;

    private float brightness = 0f;

    private void Awake()
    {
        gameObject.renderer.material.SetColor("_Color", Color.black);
    }

    // Use this for initialization
	private void Start()
    {
        if (!IsFading)
        {
            gameObject.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f));
        }
	}
	
	// Update is called once per frame
	private void Update()
    {
        if(IsFading)
        {
            Delay -= Time.deltaTime;

            if(Delay < 0f)
            {
                // Brightness is written before it is raised, so the last value shown below 1 is
                // just short of white; the else branch then sets exactly white. With Speed 1 this
                // takes about one second after the delay.
                if(brightness < 1f)
                {
                    gameObject.renderer.material.SetColor("_Color", new Color(brightness, brightness, brightness));
                    brightness += Speed * Time.deltaTime;
                }
                else
                {
                     gameObject.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f));
                }
            }
        }
	}
}
