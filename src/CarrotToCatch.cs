/*
 * Keeps a carrot moving along the terrain near the player car, at a fixed height above the ground
 * found by raycasts. Start puts it 40 units behind the car and snaps it to terrain with an upward
 * ray. While moveCarrot is set, each frame moves it in its current direction and snaps it down
 * again. FlyToBase reverses its direction, and FlyToFrontline jumps it to 30 units behind the car
 * heading right.
 */
using UnityEngine;

public class CarrotToCatch : MonoBehaviour {
	
	private static CarrotToCatch _instance;
	public static CarrotToCatch instance
	{
		get
		{
			// Finds the scene instance on first access and caches it.
			if(_instance == null)
				_instance = FindObjectOfType<CarrotToCatch>();
			
			return _instance;
		}	
	}
	
	public Transform myTransform;
	
	Transform Player;
	
	float offset = 19f;
	
	float speed = 15f;
	
	Vector2 direction = Vector2.right;
	
	public bool moveCarrot = true;
	
	// Use this for initialization
	void Start () {
		
		myTransform = transform;
		
		if(Player == null)
		{
			Player = FindObjectOfType<Car>().transform;
		}
		
		myTransform.position = new Vector2(Player.position.x - 40,myTransform.position.y);
		
		UpdatePosition(Vector2.up);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(moveCarrot)
		{
			// Above a car speed of 5 the car's x velocity is added, so at 20 the carrot moves at
			// 35; slower than that it moves at 15.
			if(Mathf.Abs(Player.rigidbody2D.velocity.x) > 5)
			{
				myTransform.Translate(direction * Time.deltaTime * (Player.rigidbody2D.velocity.x + speed));
			}else
			{
				myTransform.Translate(direction * Time.deltaTime * (speed));
			}
			
			UpdatePosition(- Vector2.up);
		}
	}
	
	void UpdatePosition(Vector2 rayDirection)
	{
		// The nearest hit is used if it is terrain; otherwise every hit within 2000 units is
		// scanned and the last terrain hit wins.
		RaycastHit2D hitData = Physics2D.Raycast(myTransform.position, rayDirection);
		
		if(hitData.collider != null)
		{
			if(hitData.collider.gameObject.name == "New Terrain2D" || hitData.collider.CompareTag("terrain") == true)
			{
				myTransform.position = new Vector3(myTransform.position.x,hitData.point.y + offset,myTransform.position.z);
				return;
			}	
		}
		
		RaycastHit2D[] hitArray = Physics2D.RaycastAll(myTransform.position, rayDirection, 2000f);
		for(int i = 0;i < hitArray.Length;i++)
		{
			if(hitArray[i].collider.gameObject.name == "New Terrain2D" || hitArray[i].collider.CompareTag("terrain") == true)
			{
				myTransform.position = new Vector2(myTransform.position.x,hitArray[i].point.y + offset);
			}
		}
		
	}
	
	
	public void FlyToBase()
	{
		direction = -Vector2.right;
	}
	
	public void FlyToFrontline()
	{
		if(Player != null)
		{
			myTransform.position = new Vector2(Player.position.x - 30,myTransform.position.y);
			UpdatePosition(Vector2.up);
		}
		direction = Vector2.right;
	}
}
