/*
 * Reuses a single gem pickup ahead of the car and flies it to the credits counter when collected.
 * Every second CheckDistance tests whether the car has passed it by the spawn distance, using a
 * separate first-gem distance until the first spawn. It then moves the gem 85 units ahead of the
 * car, snaps it to the ground and shifts it clear of milestones and tokens. The first spawn also
 * places a warning sign, and each pickup adds one premium credit.
 */
using UnityEngine;
using System.Collections;

public class CollectableGem : ReusableItem {
	
	ParticleSystem glimmer;
	ParticleSystem blingBling;
	
	Camera GuiCamera;
	Camera mainCamera;
	

	public GameObject WarningSignPrefab;
	
	float spawnDistance;
	float firstGemSpawnDistance;
	bool firstGemSpawned;
	
	Vector3 toScreenPos;
	
	public Transform Car{get;set;}
	
	// Use this for initialization
	void Start () {
		
		GuiCamera = GameObject.Find("GUI Camera").GetComponent<Camera>();
		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera>();
		// The counter's screen position is read once, then turned into world space on every
		// animation frame.
		toScreenPos = GuiCamera.WorldToScreenPoint(UIManagerGame.instance.Credits.transform.position);
		
		blingBling = GameObject.Find("Bling Bling").GetComponent<ParticleSystem>();
		glimmer = GameObject.Find("Glimmer").GetComponent<ParticleSystem>();
		
		Car = FindObjectOfType<Car>().transform;
		
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		
		// Generator distances are multiplied by 10 to get world units.
		spawnDistance = RalvarexGenerator.instance.GemSpawnDistance * 10f;
		
		firstGemSpawnDistance = RalvarexGenerator.instance.FirstGemSpawningDistance * 10f;
		
		offset = 6f;
		
		InvokeRepeating("CheckDistance" , 0f , 1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void CheckDistance()
	{
		if(firstGemSpawned)
		{
			if((transform.position - Car.position).x < -spawnDistance)
			{
				transform.position = new Vector2(Car.position.x + 85,0);
					
				CheckPositionOK();
				glimmer.Play();
			}
		}else
		{
			if((transform.position - Car.position).x < -firstGemSpawnDistance)
			{
				transform.position = new Vector2(Car.position.x + 85,0);
				CheckPositionOK();
				firstGemSpawned = true;
								
				Instantiate(WarningSignPrefab,new Vector2(transform.position.x + 10,transform.position.y),transform.rotation);
			}
		}
	}
	
	void CheckPositionOK()
	{
		UpdatePositionSafe();
		CheckIfOverlapping();
	}
	
	void CheckIfOverlapping()
	{
		Collider2D[] nearby = Physics2D.OverlapCircleAll(transform.position , overlapCheckRadius);
		foreach(Collider2D c in nearby){
			if(c.CompareTag("milestone") || c.CompareTag("token"))
			{
				// Each overlap moves the gem 10 units further right and runs the check again until
				// it lands clear.
				transform.position = new Vector2(transform.position.x + 10,0);
				CheckPositionOK();
				break;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D collider)
	{
		if((collider.transform.root.CompareTag("Car Container")) && !collected)
		{
			collected = true;
		
			blingBling.transform.position = transform.position + Vector3.back * 5;
			
			blingBling.Play();
			
			if(spriteRenderer != null)
				StartCoroutine(CollectTokenCourutine(spriteRenderer.transform.position,Time.time));

			
			GameSoundManager.instance.PlayDiamondCollect();
			GameSoundManager.instance.PlayAirScoreEffect(0.7f);
			
			PlayerProgression.PremiumCredits++;
			
			UIManagerGame.instance.UpdatePremiumCredits (PlayerProgression.PremiumCredits);
		}
	}


	IEnumerator CollectTokenCourutine(Vector3 fromPos, float startTime)
	{
		// Progress runs at twice real time, so the flight lasts half a second; after 0.25 s the
		// gem is halfway.
		float animTime = 2 * (Time.time - startTime);
		while(animTime < 1.0f)
		{
			
			Vector3 toPos = mainCamera.ScreenToWorldPoint(toScreenPos);
			animTime = 2 * (Time.time - startTime);
			this.transform.position = Vector3.Slerp(fromPos, toPos, animTime);
			yield return null;
		}
		
		spriteRenderer.enabled = false;
		
		glimmer.Stop();
	}
}
