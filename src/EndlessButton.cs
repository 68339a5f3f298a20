/*
 * Button variant that holds an episode and three top objects.
 */
using UnityEngine;

public class EndlessButton : Button {
	
	public Enums.Episode Episode;
	public GameObject[] Top3;
}
