using UnityEngine;

public class SignBreaker : MonoBehaviour 
{
   public GameObject Pole;
   public GameObject Sign;

   private bool broken = false;

	// Use this for initialization
	void Start () 
   {
	
	}
	
	// Update is called once per frame
	void Update () 
   {
	
	}

   // Used to break the sign on a hit, requires the sign trigger
   void OnTriggerEnter2D(Collider2D collider)
   {
      // Only hits from a root tagged "Car Container" count, and broken stops any repeat impulse.
      if (!broken && collider.transform.root.CompareTag("Car Container"))
      {
         if (Pole.rigidbody2D.isKinematic)
            Pole.rigidbody2D.isKinematic = false;
         if (Sign.rigidbody2D.isKinematic)
            Sign.rigidbody2D.isKinematic = false;
         
         // The pole gets half the car's velocity as an impulse, so (20,0) gives (10,0). The sign
         // only loses kinematic.
         Pole.rigidbody2D.AddForce(Car.instance.rigidbody2D.velocity / 2, ForceMode2D.Impulse);
         broken = true;
      }
   }
}
