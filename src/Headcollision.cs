/*
NOT IN USE, DOES NOT FUNCTION.
*/


using UnityEngine;

public class HeadCollision : MonoBehaviour {

	public GameObject hitParticle;
	public bool stillTouching;

	void Start () {
		// Puts the particle renderer on the "FrontOfStuff" sorting layer so its draw order follows
		// that layer.
		hitParticle.GetComponent<ParticleSystem> ().renderer.sortingLayerName = "FrontOfStuff";
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void GetCarController(AiCarController cController)
	{
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// The stillTouching gate allows one burst per second at most.
		if (coll.gameObject.name.Contains("New Terrain") && !stillTouching)
		{
			stillTouching = true;
			hitParticle.transform.position = coll.contacts[0].point;
			hitParticle.GetComponent<ParticleSystem>().Play();
			// Invoke finds ResetGroudHit by its name string, so renaming that method stops the
			// reset without an error.
			Invoke ("ResetGroudHit",1.0f);
		}

	}
	
	private void ResetGroudHit()
	{
		stillTouching = false;
	}
}
