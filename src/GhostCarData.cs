/*
 * Holds ghost car data as a list of positions and a list of rotations.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostCarData {
	public List<BellariaVector3> Positions;

	public List<BellariaQuaternion> Rotations;

	
}
