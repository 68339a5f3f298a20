using UnityEngine;

public class Silhouette : MonoBehaviour 
{
   public ParticleSystem TrailSmoke;

   // Use this for initialization
   void Start () 
   {
      TrailSmoke.Play();
      // Parented to the main camera, it starts 40 units above centre, falls 9 units per second and
      // spins 1000 degrees per second.
      transform.parent = Camera.main.transform;
      transform.localPosition = new Vector3(0, 40, transform.position.z);
   }
	
   // Update is called once per frame
   void Update () 
   {
      transform.Translate(Vector2.up * -9.0f * Time.deltaTime);
      transform.FindChild("Silhouette Sprite").Rotate(Vector3.forward * Time.deltaTime * 1000);
   }
}
