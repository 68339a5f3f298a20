/*
 * Runs the clown juice pickup. It spawns a carrot and a gyro captain that follows it, then on a
 * repeating timer sends the captain out once the juice is collected or more than 100 units behind
 * the car. SpawnJuice puts the juice 100 units ahead of the car, and picking it up while boost is
 * enabled triggers the static boost.
 */
using UnityEngine;

public class ClownJuice : ReusableItem {
	
	private static ClownJuice _instance;
	public static ClownJuice instance
	{
		get
		{
			if(_instance == null)
				_instance = FindObjectOfType<ClownJuice>();
			
			return _instance;
		}	
	}
	
	private float clownjuiceSpawnInterval = 20f;
	
	private float spawnIntervalIncrease = 10f;
	
	public GameObject GyroCaptainPrefab;
	public GameObject CarrotToCatchPrefab;
	
	ParticleSystem blingBling;

	// Use this for initialization
	void Start () {
		
		clownjuiceSpawnInterval = RalvarexGenerator.instance.ClownjuiceSpawnInterval;
		spawnIntervalIncrease = RalvarexGenerator.instance.SpawnIntervalIncrease;
		
		blingBling = GameObject.Find("Bling Bling").GetComponent<ParticleSystem>();
		
		offset = 1f;
		
		spriteRenderer = GetComponentInChildren<SpriteRenderer>();

		if(Player == null)
		{
			Player = FindObjectOfType<Car>().transform;
		}

			
		// Starting as collected lets the first LaunchDeliveryCopter call, 0.1 s after Start, send
		// the captain out.
		collected = true;

		GameObject carrot = Instantiate(CarrotToCatchPrefab) as GameObject;
		Instantiate(GyroCaptainPrefab);

		GyroCaptain.instance.SetObjectToFollow(carrot);
		Invoke ("LaunchDeliveryCopter", 0.1f);
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	
	void LaunchDeliveryCopter()
	{
		if(collected || (transform.position - Player.position).x < -100)
		{
			GyroCaptain.instance.StartToFly();
		}
		
		// The delay read here includes every earlier SpawnJuice increase, for example 20, then 30
		// after one spawn with an increase of 10.
		Invoke ("LaunchDeliveryCopter", clownjuiceSpawnInterval);
	}
	
	public void SpawnJuice()
	{
		transform.position = new Vector2(Player.position.x + 100,0);	
		UpdatePositionSafe();
		
		clownjuiceSpawnInterval += spawnIntervalIncrease;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(GameInfo.BoostEnabled && ( other.transform.root.CompareTag("Car Container") ) && !collected)
		{
			collected = true;
			
			if(spriteRenderer != null)
				spriteRenderer.enabled = false;
			
			blingBling.transform.position = transform.position + Vector3.back * 5;
			blingBling.Play();
			
			GameEvents.instance.UseStaticBoost();
		}
	}
	
}
