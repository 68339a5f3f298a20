/*
 * Hides itself and plays an explosion and a sound when a tire or the player touches it.
 * CheckDistance moves it 100 units ahead of the player once it falls 50 units behind.
 */
using UnityEngine;

public class Destructable : ReusableItem {
	
	public ParticleSystem Explosion;
	
	void Start()
	{	
		offset = 3f;
		
		spriteRenderer = GetComponent<SpriteRenderer>();
		
		if(Player == null)
		{
			Player = FindObjectOfType<Car>().transform;
		}
	}
	
    void OnTriggerEnter2D(Collider2D coll)
	{
		if(coll.gameObject.CompareTag("front_tire") || coll.gameObject.CompareTag("rear_tire") || coll.gameObject.CompareTag("Player") )
		{
			if(spriteRenderer != null)
			{
				spriteRenderer.enabled = false;
				collider2D.enabled = false;
			}
			
			Explosion.Play();
			
			GameSoundManager.instance.PlayDestructableEffect();
		}
    }
	
	public void UpdateDestructablePosition()
	{
	}
	
	void CheckDistance()
	{
		if((transform.position - Player.position).x < -50)
		{
			transform.position = new Vector2(Player.position.x + 100,0);
			UpdatePosition();
		}
	}
}
