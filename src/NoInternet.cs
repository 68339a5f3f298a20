/*
 * Pings a fixed address again and again and shows the no-internet panel once a ping takes longer
 * than a second.
 */
using UnityEngine;
using System.Collections;

public class NoInternet : MonoBehaviour 
{
	public GameObject root;

	public GameObject bg;

	public GameObject sign;

	public bool noInternet;
	public bool checking = true;

	public static NoInternet Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		root.SetActive(false);
		StartCoroutine(CheckInternet());
	}
	
	void Update () 
	{
	}

	private IEnumerator CheckInternet()
	{
		float timeTaken = 0.0f;
		float maxTime = 1f;

		while(true)
		{
			Ping testPing = new Ping("74.125.79.99");
			timeTaken = 0;
			
			while(!testPing.isDone)
			{
				timeTaken += Time.deltaTime;
				
				// After a timeout nothing resets noInternet or hides root; the outer loop just
				// starts a fresh ping.
				if (timeTaken > maxTime)
				{
					noInternet = true;
					checking = false;
					root.SetActive(true);
					break;
				}
				
				yield return null;
			}

			yield return null;
		}
	}
}
