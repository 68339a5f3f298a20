/*
 * Blocks the menu back button while the mask is shown. With TimeOutEnabled, a coroutine counts
 * Timeout seconds of unscaled time, so a timeScale pause does not stall it. It then hides the mask
 * through UIManagerMenu and restores the back button.
 */
using UnityEngine;
using System.Collections;
using Parse;

public class LoadingMask : MonoBehaviour
{
	public GameObject MaskSprite;
	public GameObject Text;
	public GameObject Indicator;
	public bool TimeOutEnabled;

	private float timer;
	public float Timeout = 10;

	// Use this for initialization
	void Start ()
	{
		timer = Timeout;
	}


	void OnEnable()
	{
		MenuEvents.instance.BackButtonDisabled=true;

		timer = Timeout;

		if(TimeOutEnabled)
		{
			StartCoroutine(Timer());
		}
	}

	IEnumerator Timer()
	{
		timer = Timeout;

		while(timer>0)
		{
			timer-=Time.unscaledDeltaTime;

			yield return null;
		}

		if(Timeout > 0)
		{
			timer=Timeout;
		}
		else
		{
			Timeout=10;
		}

		Timeout=10;

		UIManagerMenu.instance.SetLoadingMask(false,"Facebook.Processing");

		MenuEvents.instance.BackButtonDisabled=false;
	}

	void OnDisable()
	{
		MenuEvents.instance.BackButtonDisabled=false;
	}
}
