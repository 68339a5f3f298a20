/*
 * Holds an inspector-set list of level prefabs and has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditorLevel : MonoBehaviour 
{
	public List<GameObject> levelPrefab;
}
