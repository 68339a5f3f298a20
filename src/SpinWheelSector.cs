/*
 * Describes one wheel sector: its prize type, amount, availability and texture. The check point
 * falls back to a child named checkPoint when left unset.
 */
using UnityEngine;

public class SpinWheelSector : MonoBehaviour {

	public SpinPrizeType prizeType;
	public int prize = 1;
	public bool available = true;
	public Transform checkPoint;
	public Texture image;

	void Start() {
		if (checkPoint == null) checkPoint = transform.Find("checkPoint");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
