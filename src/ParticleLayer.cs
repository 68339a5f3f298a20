/*
 * Sets every ParticleSystem on this object and its children to sorting order 7 at start.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		var particles = transform.GetComponentsInChildren<ParticleSystem>();

		foreach(ParticleSystem particle in particles)
		{
			particle.renderer.sortingOrder = 7;
		}
	}
}
