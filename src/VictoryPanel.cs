using UnityEngine;

/// <summary>
/// Has no behaviour of its own, since both Unity callbacks are empty.
/// </summary>
public class VictoryPanel : MonoBehaviour 
{


	// Use this for initialization
	void Start () 
   {
	
	}
	
	// Update is called once per frame
	void Update () 
   {
	
	}
}
