/*
 * Returns the prefab whose name matches the current vehicle's PrefabName, or the first entry when
 * none matches.
 */
using UnityEngine;

public class CarInstantiator : MonoBehaviour 
{
	public GameObject[] vehicles;

	public GameObject GetVehicle()
	{
        GameObject vehicle = vehicles[0];

		foreach (GameObject v in vehicles)
		{
			if (v.name == GameInfo.CurrentVehicle.PrefabName)
			{
				vehicle = v;
				break;
			}
		}

		return vehicle;
	}
}
