/*
 * Places the mine 50 units ahead of the car at the car's height, using the inherited Player,
 * spriteRenderer and collected. If an uncollected mine is struck by a body whose root is tagged
 * "Car Container" and whose parent is not tagged "shipment", it logs the impact angle and pushes
 * the car upward.
 */
using UnityEngine;

public class Mine : ReusableItem
{
	public CircleCollider2D lol;

	void Start()
	{
		if(Player==null)
		{
			Player = FindObjectOfType<Car>().transform;
		}

		spriteRenderer = GetComponentInChildren<SpriteRenderer>();
		transform.position = new Vector2(Player.position.x + 50, Player.position.y);
		UpdatePositionSafe();
	}

	void Update()
	{

	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(!collected)
		{
			if(collision.transform.root.tag == "Car Container" && collision.transform.parent.tag != "shipment")
			{
				Vector2 contactNormal = collision.contacts[0].normal;
				Vector2 playerVelocity = Player.rigidbody2D.velocity;

				print(Vector2.Angle(playerVelocity,-contactNormal)+" "+contactNormal+" "+playerVelocity);
				// Impulse mode applies the whole 200-unit push at once, with no scaling by frame
				// time.
				Player.rigidbody2D.AddForce(Vector2.up*200,ForceMode2D.Impulse);
			}
		}
	}
}
