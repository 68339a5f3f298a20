/*
 * Shows one record marker on the endless-level radar. Start turns the record into a value compared
 * with the car's x using GameManager.ComparableRecordValue. While the car is within 500 units
 * either side of that value, Update slides the marker from radar x 2 to -2, fades its text and
 * shrinks it. It then destroys the marker and decrements RadarScript's moving-record count. Both
 * fade coroutines write the alpha of the shared textColor.
 */
using UnityEngine;
using System.Collections;

public class RadarRecord : MonoBehaviour 
{
	public TextMesh RecordText;
	public SpriteRenderer ProfilePicture;
	public GameObject singlePlayerIcon;

	public float recordValue;
	public bool localPlayer;

	private Car carController;
	private float comparableRecordValue;
	private float flagMovingDistance=500;
	private float treshold=0.65f;
	private float x;
	private float scale;
	private bool recordMoving=false;
	private Color textColor;

	// Use this for initialization
	void Start() 
	{
		try
		{
			carController=GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
		}
		catch(System.Exception e)
		{
			Debug.Log("couldn't find player object: "+e.Message);
		}

		comparableRecordValue=GameManager.ComparableRecordValue(recordValue,0);
		RecordText.text=recordValue.ToString("F0");
		textColor=RecordText.color;

		// The text fades in over 5 seconds only if the car starts more than 500 units short of the
		// record; otherwise it keeps its original alpha.
		if(carController.transform.position.x+flagMovingDistance<comparableRecordValue)
		{
			StartCoroutine(TextFadeIn());
		}

		if(localPlayer && !FB.IsLoggedIn)
		{
			if(!singlePlayerIcon.activeSelf)
			{
				singlePlayerIcon.SetActive(true);
			}
		}
		else
		{
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(carController.transform.position.x+flagMovingDistance>comparableRecordValue)
		{
			if(carController.transform.position.x-flagMovingDistance<comparableRecordValue)
			{
				if(!recordMoving)
				{
					// Runs once per marker. Clearing the flag lets RadarScript spawn the next
					// queued record, and the z shift of count/10 mirrors the offset RadarScript
					// adds at spawn.
					RadarScript.instance.nextFaceIsWaitingToMove=false;
					var zLocation = RadarScript.instance.numberOfMovingRecords/10f;
					transform.position=new Vector3(transform.position.x,transform.position.y,transform.position.z-zLocation);
					recordMoving=true;
					StartCoroutine(TextFadeOut());
				}

				// x runs from 0 to 1 as the car goes from 500 units before the record to 500 after
				// it. At the record, x = 0.5 and the marker sits at radar x 0; Lerp clamps outside
				// that range.
				x=(carController.transform.position.x-comparableRecordValue+flagMovingDistance)/(2*flagMovingDistance);

				transform.position=new Vector3(Mathf.Lerp(2,-2,x),transform.position.y,transform.position.z);


				if(x>treshold)
				{
					// Past x 0.65 the scale falls linearly, so x 0.825 gives scale 0.5. Scale
					// drops below 0.1 near x 0.965, and the marker is removed there.
					scale=(x-treshold)/(1-treshold);

					transform.localScale=new Vector3(Mathf.Lerp(1,0,scale),Mathf.Lerp(1,0,scale),1);

					if(transform.localScale.x < 0.1)
					{
						RadarScript.instance.DecreaseMovingRecords();
						Destroy(gameObject);
					}
				}
			}
		}
	}

	IEnumerator TextFadeIn()
	{
		float duration = 5f;			
		float currentTime = 0f;
	
		while(currentTime < duration)
		{
			textColor.a=Mathf.Lerp(0,1,currentTime/duration);
			RecordText.color=textColor;
			currentTime+=Time.deltaTime;
		
			yield return null;
		}

		yield break;
	}

	IEnumerator TextFadeOut()
	{
		float duration = 2f;		
		float currentTime = 0f;
		
		while(currentTime < duration)
		{
			textColor.a=Mathf.Lerp(1,0,currentTime/duration);
			RecordText.color=textColor;
			currentTime+=Time.deltaTime;
			
			yield return null;
		}
		
		yield break;
	}
}
