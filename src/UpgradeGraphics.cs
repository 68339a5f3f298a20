/*
 * Sets a menu car's part sprites from its upgrade levels and switches item and boost child objects
 * on or off from GameInfo flags. UpdateParts picks each sprite by level minus one. For a bought
 * vehicle it then calls SetUpgrades to show the extras.
 */
using UnityEngine;

public class UpgradeGraphics : MonoBehaviour 
{
   public Enums.Vehicle CarCode;
   public Sprite[] MotorSprites;
   public Sprite[] BodySprites;
   public Sprite[] SuspensionSprites;
   public Sprite[] TireSprites;

   public void UpdateParts(FreakData.Vehicle vehicle)
   {
      if(vehicle.GetID() != Enums.Vehicle.Third)
      { 
	      // An empty MotorSprites skips all part sprites, not just the motor. Levels count from 1,
	      // so SpinUpgrades 3 picks BodySprites[2]; each level must lie between 1 and its array's
	      // length.
	      if(MotorSprites.Length != 0)
	      {
	      	transform.FindChild("Body").GetComponent<SpriteRenderer>().sprite = BodySprites[vehicle.SpinUpgrades - 1];
	      	transform.FindChild("Motor").GetComponent<SpriteRenderer>().sprite = MotorSprites[vehicle.TopSpeedUpgrades - 1];
	      	transform.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite = SuspensionSprites[vehicle.SuspensionUpgrades - 1];
	      	transform.FindChild("Suspension Back").GetComponent<SpriteRenderer>().sprite = SuspensionSprites[vehicle.SuspensionUpgrades - 1];
	      	transform.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
	      	transform.FindChild("Wheel Back").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
	      	// Only the Fourth vehicle also sets a Wheel Middle sprite.
	      	if(vehicle.GetID() == Enums.Vehicle.Fourth)
	      		transform.FindChild("Wheel Middle").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
	      }
      }
      else
      {
	   	// The Third vehicle gets only body, motor, front suspension and front wheel.
	   	if(MotorSprites.Length != 0)
	   	{
	   		transform.FindChild("Body").GetComponent<SpriteRenderer>().sprite = BodySprites[vehicle.SpinUpgrades - 1];
	   		transform.FindChild("Motor").GetComponent<SpriteRenderer>().sprite = MotorSprites[vehicle.TopSpeedUpgrades - 1];
	   		transform.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite = SuspensionSprites[vehicle.SuspensionUpgrades - 1];
	   		transform.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite = TireSprites[vehicle.TireUpgrades - 1];
	   	}
      }

      // A vehicle that is not bought is left as it is; SetUpgrades is not called with false here.
      if(vehicle.Bought)
      {
         SetUpgrades (true);
      }
   }

   public void SetUpgrades(bool visible = true)
   {
      // Boost Motors is shown or hidden only while boost is enabled, and the visible argument
      // affects nothing else.
      if(GameInfo.BoostEnabled)
    	transform.FindChild("Boost Motors").gameObject.SetActive(visible);

      Transform itemTransform = null;

      // These item lookups allow a missing child, while Boost Motors and the Power Grip sprites
      // must exist.
      itemTransform = transform.FindChild("FreakItems/Ballon");
      if(itemTransform != null)
      	itemTransform.gameObject.SetActive(GameInfo.BallonEnabled);

      itemTransform = transform.FindChild("FreakItems/SpringMeter");
      if(itemTransform != null)
      	itemTransform.gameObject.SetActive(GameInfo.SpringCount > 0);

      itemTransform = transform.FindChild("FreakItems/magnet");
      if(itemTransform != null)
      	itemTransform.gameObject.SetActive(GameInfo.MagnetEnabled);

      if(GameInfo.PowerGripEnabled)
      {
		   transform.FindChild("Wheel Front/Power Grip Sprite").gameObject.SetActive(true);
		   transform.FindChild("Wheel Back/Power Grip Sprite").gameObject.SetActive(true);
	   	// The middle wheel's grip sprite is chosen by the object name MenuCarTank, not by vehicle
	   	// ID.
	   	if (transform.name.Equals("MenuCarTank"))
		   	transform.FindChild("Wheel Middle/Power Grip Sprite").gameObject.SetActive(true);
		}
		else
		{
		   transform.FindChild("Wheel Front/Power Grip Sprite").gameObject.SetActive(false);
		   transform.FindChild("Wheel Back/Power Grip Sprite").gameObject.SetActive(false);
		   if (transform.name.Equals("MenuCarTank"))
		   	transform.FindChild("Wheel Middle/Power Grip Sprite").gameObject.SetActive(false);
		}
   }
}
