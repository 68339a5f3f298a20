using UnityEngine;

/// <summary>
/// Tags a prize icon with its prize type; it holds no behaviour of its own.
/// </summary>
public class SpinWheelPrizeIcon : MonoBehaviour {

	public SpinPrizeType prizeType;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
