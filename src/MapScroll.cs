/*
 * Drives the episode map. Touch drags on this collider scroll the map container horizontally, and
 * releases let the motion decay and pick the nearest snap point as the current episode. Left or
 * right arrow buttons slide in when the map is more than 10 units past the last unlocked
 * checkpoint. Tapping an arrow eases the map back to that checkpoint over half a second. Scroll
 * state is shared through MenuEvents, and the gore decorations are toggled each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[RequireComponent(typeof(BoxCollider2D))]
public class MapScroll : MonoBehaviour 
{
	public GameObject ScrollContainer;
	public Transform LeftSlideButton;
	public Transform RightSlideButton;

	private GameObject[] snapPoints;
	private GameObject closestSnapPoint;
	
	/// <summary>
	/// The x drag distance for the frame in world units; after release it serves as the inertia
	/// speed that decays toward zero.
	/// </summary>
	private float translation;
	private float maxTranslation;
	
	private Transform mapTransform;
	private Transform foregroundTransform;
	
	private float velocity = 0;
	private float velocity2 = 0;
	
	private float currentSlideTime;
	
	private float checkPointx;
	private float mapHolderx;
	
	private Vector3 leftSlideFromPos;
	private Vector3 leftSlideToPos;
	private Vector3 rightSlideFromPos;
	private Vector3 rightSlideToPos;
	
	private string slideDirection;
	
	private bool leftButton;
	private bool rightButton;
	private bool animOn;
	
	private float currentCheckpointx;
	private float currentEpisodex;
	
	// Use this for initialization
	void Start ()
	{
		mapTransform   = ScrollContainer.transform;
		snapPoints     = GameObject.FindGameObjectsWithTag("snap_point");

		leftButton = false;
		rightButton = false;
		animOn = false;
		slideDirection = "center";
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only the first touch in its Moved phase moves the map, and only while the episode
		// selector window is current.
		if (MenuEvents.IsScrolling && (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Moved) 
		    && GameInfo.CurrentWindow == Enums.Window.EpisodeSelector)
		{
			Vector2 pos     = Input.GetTouch(0).position;
			MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(pos);
			
			// World-space x change since the last frame: a finger going from x 2.0 to 2.5 gives
			// 0.5, which moves the map 0.5 to the right.
			translation = (MenuEvents.MouseWP.x - MenuEvents.OldMouseWP.x);
			
			closestSnapPoint = null;
			mapTransform.Translate(Vector2.right * translation);
			MenuEvents.OldMouseWP = MenuEvents.MouseWP;
			
			if (mapTransform.position.x > 0) 
			{
				mapTransform.position = new Vector3(0, mapTransform.position.y, mapTransform.position.z);
			}
			if (mapTransform.position.x < -100) 
			{
				mapTransform.position = new Vector3(-100, mapTransform.position.y, mapTransform.position.z);
			}
		} 
		else if (Mathf.Abs(translation) < 0.05f) 
		{
			// Once inertia falls below 0.05, the nearest snap point is computed once and then
			// cached until the next drag or press clears it.
			if (closestSnapPoint == null) 
			{
				closestSnapPoint = GetClosestSnapPoint();
			}
		} 
		else 
		{
			if (translation < 0) 
			{
				// Inertia loses 2 units per second toward zero, about 0.033 per frame at 60 fps.
				translation += Time.deltaTime * 2;
			} 
			else if (translation > 0) 
			{
				translation -= Time.deltaTime * 2;
			}
			
			// Inertia stops when the first or last entry of snapPoints has crossed x 0.
			if (snapPoints[0].transform.position.x > 0 || snapPoints[snapPoints.Length - 1].transform.position.x < 0) 
			{
				translation = 0;
			}
			
			mapTransform.Translate(Vector2.right * translation);
			
			if (mapTransform.position.x > 0) 
			{
				mapTransform.position = new Vector3(0, mapTransform.position.y, mapTransform.position.z);
			}
			
			if (mapTransform.position.x < -100) 
			{
				mapTransform.position = new Vector3(-100, mapTransform.position.y, mapTransform.position.z);
			}
		}
		
		// Needs at least one unlocked checkpoint in an active episode, because
		// LastUnlockedCheckpoint returns null otherwise.
		currentEpisodex = LastUnlockedCheckpoint().transform.parent.localPosition.x;
		currentCheckpointx = LastUnlockedCheckpoint().transform.localPosition.x;
		
		// The left arrow appears when the map is more than 10 units left of minus the last
		// unlocked checkpoint's x. For example, checkpoint x 3 in an episode at x 20 gives a
		// threshold of -33.
		if (mapTransform.position.x < -currentCheckpointx-10-currentEpisodex && !leftButton && !rightButton && !animOn)
		{
			animOn = true;
			leftButton = true;
			slideDirection = "left";
			
			// The button slides in local x from -5 to 0 at z -9. The hide case below reverses
			// this.
			leftSlideFromPos = new Vector3(-5, 0, -9);
			leftSlideToPos = new Vector3(0, 0, -9);
			
			StartCoroutine(SlideButtonCourutine(leftSlideFromPos, leftSlideToPos));
		}
		
		// Once the map is back inside the threshold the left arrow hides, and slideDirection stays
		// "left" so the coroutine moves that button.
		if (mapTransform.position.x > (-currentCheckpointx-10-currentEpisodex) && leftButton && slideDirection == "left" && !animOn)
		{
			animOn = true;
			leftButton = false;
			
			leftSlideFromPos = new Vector3(0, 0, -9);
			leftSlideToPos = new Vector3(-5, 0, -9);

			StartCoroutine(SlideButtonCourutine(leftSlideFromPos, leftSlideToPos));
		}
		
		// This mirrors the left case: the right arrow appears when the map is more than 10 units
		// right of the threshold.
		if (mapTransform.position.x > -currentCheckpointx+10-currentEpisodex && !rightButton && !leftButton && !animOn)
		{
			animOn = true;
			rightButton = true;
			slideDirection = "right";
			
			rightSlideFromPos = new Vector3(5, 0, -9);
			rightSlideToPos = new Vector3(0, 0, -9);
			
			StartCoroutine(SlideButtonCourutine(rightSlideFromPos, rightSlideToPos));
		}
		if (mapTransform.position.x < (-currentCheckpointx+10-currentEpisodex) && rightButton && slideDirection == "right" && !animOn)
		{
			animOn = true;
			rightButton = false;
			
			rightSlideFromPos = new Vector3(0, 0, -9);
			rightSlideToPos = new Vector3(5, 0, -9);

			StartCoroutine(SlideButtonCourutine(rightSlideFromPos, rightSlideToPos));
		}
		
		// A press on either arrow records the start time and a target x for the easing below.
		// checkPointx is kept non-negative, so the target -checkPointx is never above 0.
		if (Input.GetMouseButtonDown(0))
 		{
     		RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),  Vector2.zero );
     		
			if (hit.collider != null) 
			{
				if (hit.collider.transform == LeftSlideButton || hit.collider.transform == RightSlideButton) 
				{
					//record time and current checkpoint map position
					currentSlideTime = Time.time;
					checkPointx = currentCheckpointx + currentEpisodex;
					
					if (checkPointx < 0) 
					{
						 checkPointx = 0;
					}
					
					mapHolderx = mapTransform.localPosition.x;
				}
			}
		}
		
		// frac reaches 1 half a second after the press, so the map eases with SmoothStep from its
		// recorded x to -checkPointx; at frac 0.5 it sits halfway.
		float frac = 2 * (Time.time - currentSlideTime);
		
		if (frac < 1) 
		{
			ScrollContainer.transform.localPosition = new Vector3(Mathf.SmoothStep(mapHolderx, -checkPointx, frac), ScrollContainer.transform.localPosition.y, ScrollContainer.transform.localPosition.z);
		}
		
		if (GameInfo.GoreEnabled) 
		{
			ScrollContainer.transform.FindChild("Gore Elements").gameObject.SetActive(true);
		}
		else
		{
			ScrollContainer.transform.FindChild("Gore Elements").gameObject.SetActive(false);
		}
	}
	
	void OnMouseDown () 
	{
		MenuEvents.IsScrolling = true;
		
		Vector2 pos     = Input.mousePosition;
		MenuEvents.MouseWP = Camera.main.ScreenToWorldPoint(pos);
		MenuEvents.OldMouseWP = MenuEvents.MouseWP;
		
		closestSnapPoint = null;
	}
	
	void OnMouseUp () 
	{
		MenuEvents.IsScrolling = false;
		closestSnapPoint = null;
	}
	
	/// <summary>
	/// Picks the snap point closest to the world origin and sets the current episode from the
	/// number in its parent's name; Min needs at least one snap point.
	/// </summary>
	GameObject GetClosestSnapPoint() 
	{
		GameObject closestPoint = null;
		Dictionary<float, GameObject> closestDictionary = new Dictionary<float, GameObject>();
		
		foreach (GameObject point in snapPoints)
		{
			closestDictionary.Add(Vector2.Distance(point.transform.position, Vector2.zero), point);
		}
		
		closestPoint = closestDictionary[closestDictionary.Keys.Min()];
		
		GameInfo.CurrentEpisode = BellariaUtils.ParseNumber(closestPoint.transform.parent.gameObject.name);
		
		return closestPoint;
	}
	
	/// <summary>
	/// Lerps the button named by slideDirection from fromPos to toPos over a third of a second,
	/// then clears animOn so the next slide can start.
	/// </summary>
	IEnumerator SlideButtonCourutine(Vector3 fromPos, Vector3 toPos)
	{	
		float animTime = 0;
		
		float startTime = Time.time;
		
		while (animTime < 1) 
		{
			animTime = 3 * (Time.time - startTime);
			animTime = Mathf.Clamp01(animTime);
			
			Vector3 currentButtonPos = Vector3.Lerp(fromPos, toPos, animTime);
			
			if (slideDirection == "left") 
			{
				LeftSlideButton.localPosition = currentButtonPos;
			} 
			else if (slideDirection == "right") 
			{
				RightSlideButton.localPosition = currentButtonPos;
			}
			
			if (animTime >= 1.0f) 
			{
				animOn = false;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Walks the episodes in progression order and returns the child, matched by checkpoint index,
	/// of the last unlocked checkpoint in an active episode. A later episode's unlocked checkpoint
	/// replaces an earlier one.
	/// </summary>
	GameObject LastUnlockedCheckpoint()
	{
		GameObject episode;

		GameObject lastUnlocked = null;
		
		foreach (FreakData.Episode ep in PlayerProgression.Episodes)
		{
			switch (ep.Code) 
			{
			case Enums.Episode.Hillbilly:
				episode = transform.FindChild("Map Holder").FindChild("Episode 1").gameObject;
				break;
			case Enums.Episode.Ghetto:
				episode = transform.FindChild("Map Holder").FindChild("Episode 2").gameObject;
				break;
			case Enums.Episode.Scifi:
				episode = transform.FindChild("Map Holder").FindChild("Episode 3").gameObject;
				break;
			case Enums.Episode.Communism:
				episode = transform.FindChild("Map Holder").FindChild("Episode 4").gameObject;
				break;
			case Enums.Episode.Escobar:
				episode = transform.FindChild("Map Holder").FindChild("Episode 5").gameObject;
				break;
			case Enums.Episode.NorvaVel:
				episode = transform.FindChild("Map Holder").FindChild("Episode 6").gameObject;
				break;
			default:
				episode = null;
				break;
			}
			
			if (episode != null && episode.activeSelf) 
			{
				int i = 0;
				
				foreach (CheckpointData checkpointData in ep.Checkpoints)
				{
					GameObject checkpoint = episode.transform.GetChild(i).gameObject;

					if (checkpointData.Unlocked) 
					{
						lastUnlocked = checkpoint;
					}
					
					i++;
				}
			}
		}
		
		return lastUnlocked;
	}
}
