/*
 * A sign waits for the car to come within offset distance of recordValue. It then places itself
 * spawningDistance ahead of the car, snapped 5 units above terrain by an upward then a downward
 * raycast. Once the car is more than 800 units past it, the sign destroys itself.
 */
using UnityEngine;

public class EndlessRecordSign : MonoBehaviour {
	public SpriteRenderer ProfilePicture;
	public TextMesh PlayerName;
	public float recordValue;
	public Transform Car { get; set; }
	
	bool spawnedToRoad = false;
	float spawningDistance;
	float offset = Constants.ENDLESS_SPAWNING_OFFSET;
	// Use this for initialization
	void Start () {
		Car = FindObjectOfType<Car>().transform;
		spawningDistance = offset * Constants.DISTANCE_DIVIDER; // 200;
	}
	
	// Update is called once per frame
	void Update () {
		if (!spawnedToRoad) {
			// currentLength is how much of the record remains, measured in the units returned by
			// CalculateDistance. If no ray hits terrain, the placement is retried every frame.
			float currentLength = recordValue - GameManager.CalculateDistance (Constants.LEVEL_START_OFFSET, Car.position.x);
			if (currentLength < offset) { // spawn this as far as the same distance as signs value data
				transform.position = new Vector2(Car.transform.position.x + spawningDistance, transform.position.y);
				RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.up);
				if(hit.collider != null)
					if(hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain")){
						transform.position = new Vector2 (transform.position.x, hit.point.y+ 5);
						spawnedToRoad = true;
						return;
					} 
				
				// This is the fallback used when the sign starts above the ground.
				hit = Physics2D.Raycast(transform.position, Vector2.up * -1);
				if(hit.collider != null)
					if(hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain")){
						transform.position = new Vector2 (transform.position.x, hit.point.y+ 5);
						spawnedToRoad = true;
						
					}
			}
		} else if (spawnedToRoad) {
			if(Car.position.x - transform.position.x > 800){ // Cars position - signs position > 800 destroy
				Destroy(gameObject);
			}

		}
	
	}
}
