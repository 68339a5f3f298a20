/*
 * Stores the last awakened instance in Instance and does nothing else.
 */
using UnityEngine;

public class LoadingText : MonoBehaviour 
{
	public static LoadingText Instance;

	void Awake () 
	{
		Instance = this;
	}

	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
