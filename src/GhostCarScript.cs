using UnityEngine;
using System.Collections.Generic;

public class GhostCarScript : MonoBehaviour {

	private bool record = true;
	private bool play = false;

	private List<BellariaVector3> 		oldPositions;
	private List<BellariaVector3> 		currentPositions;
	private List<BellariaQuaternion>	oldRotations;
	private List<BellariaQuaternion>	currentRotations;

	private GameObject ghostCarObject;

	private int frame;
	private int episode;
	private int checkpoint;

	// Use this for initialization
	void Start () 
	{		
		// With the Ghost Car item off, no run is recorded or replayed.
		if(!PlayerProgression.Initialized || !GameInfo.GhostEnabled)
		{
			enabled = false;
			return;
		}

		episode = GameInfo.CurrentEpisode;
		checkpoint = GameInfo.CurrentCheckpoint;
		GhostCarData data = BellariaUtils.LoadGhostCar(episode,checkpoint);

		currentPositions = new List<BellariaVector3>();
		currentRotations = new List<BellariaQuaternion>();

		if(data != null)
		{
			play = true;

			// Needs a "Vehicles/Ghost" prefab in a Resources folder.
			ghostCarObject = Instantiate(Resources.Load<GameObject>("Vehicles/Ghost")) as GameObject;
			ghostCarObject.transform.position = FindObjectOfType<Car>().transform.position;
			ghostCarObject.transform.rotation = FindObjectOfType<Car>().transform.rotation;

			oldPositions = data.Positions;
			oldRotations = data.Rotations;
		}
		else 
		{
			 oldPositions = new List<BellariaVector3>();
			 oldRotations = new List<BellariaQuaternion>();
		}
	}

	void LateUpdate()
	{
		if(record)
		{
			// One sample per frame, so the replay follows frame count, not time; a different frame
			// rate changes its speed.
			currentPositions.Add(new BellariaVector3(Car.instance.transform.position));
			currentRotations.Add(new BellariaQuaternion(Car.instance.transform.rotation));
		}

		// After the last recorded frame the ghost holds its final pose.
		if(play && frame < oldPositions.Count)
		{
			ghostCarObject.transform.position = oldPositions[frame].Vector3;
			ghostCarObject.transform.rotation = oldRotations[frame].Quaternion;
		}

		// Advances even without playback, so the index always equals the frames recorded.
		frame++;
	}

	void OnDisable()
	{
		// Every disable after a recording Start overwrites the saved ghost of the episode and
		// checkpoint kept in Start with the current run; one disabled in Start saves nothing.
		if(currentPositions == null)
			return;
		BellariaUtils.SaveGhostCar(new GhostCarData()
		{
			Positions = currentPositions,
			Rotations = currentRotations
		},episode,checkpoint);
	}
}
