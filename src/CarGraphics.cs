/*
 * Outside the tutorial, reskins this car to match the vehicle held by the Car Deliverer object. It
 * copies sprites from the Wheel Front, Suspension Front, Motor and Body children of the
 * deliverer's first child onto this car's SpriteRenderers, matched by object name. Boost motors
 * are hidden when boost is off, and vehicle types outside these branches keep their own sprites.
 */
using FreakData;
using UnityEngine;

public class CarGraphics : MonoBehaviour
{
    void Start()
    {
        if (!GameInfo.Tutorial)
        {

            GameObject deliverer = GameObject.Find("Car Deliverer");
            // Without a deliverer nothing changes, so the boost motors also stay visible.
            if (deliverer != null)
            {
                var deliveredCar = deliverer.transform.GetChild(0);


                if (!GameInfo.BoostEnabled)
                {
                    transform.FindChild("Body/Car Parts/Boost Motors").gameObject.SetActive(false);
                }

                // Collected after the boost motors are switched off, so their renderers are not in
                // the list.
                SpriteRenderer[] srs = transform.GetComponentsInChildren<SpriteRenderer>();
                // All tires get the front wheel sprite, and both suspensions get the front
                // suspension sprite.
                if (GameInfo.CurrentVehicle is HillbillyCar ||
                    GameInfo.CurrentVehicle is GhettoCar ||
                    GameInfo.CurrentVehicle is TankCar)
                {
                    foreach (SpriteRenderer sr in srs)
                    {
                        if (sr.gameObject.name == "Front Tire" || sr.gameObject.name == "Rear Tire" || sr.gameObject.name == "Middle Tire")
                        {
                            sr.sprite = deliveredCar.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "SuspensionF" || sr.gameObject.name == "SuspensionR")
                        {
                            sr.sprite = deliveredCar.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "Motor")
                        {
                            sr.sprite = deliveredCar.FindChild("Motor").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "Body")
                        {
                            sr.sprite = deliveredCar.FindChild("Body").GetComponent<SpriteRenderer>().sprite;
                        }
                    }
                }
                else if (GameInfo.CurrentVehicle is ScifiCar)
                {
                    // This type matches its Fake Wheel object instead of the named tires.
                    foreach (SpriteRenderer sr in srs)
                    {
                        if (sr.gameObject.name == "Fake Wheel")
                        {
                            sr.sprite = deliveredCar.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "SuspensionF" || sr.gameObject.name == "SuspensionR")
                        {
                            sr.sprite = deliveredCar.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "Motor")
                        {
                            sr.sprite = deliveredCar.FindChild("Motor").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "Body")
                        {
                            sr.sprite = deliveredCar.FindChild("Body").GetComponent<SpriteRenderer>().sprite;
                        }
                    }
                }
                else if (GameInfo.CurrentVehicle is EscobarCar)
                {
                    // Same name mapping as the first group of vehicles.
                    foreach (SpriteRenderer sr in srs)
                    {
                        if (sr.gameObject.name == "Front Tire" || sr.gameObject.name == "Rear Tire" || sr.gameObject.name == "Middle Tire")
                        {
                            sr.sprite = deliveredCar.FindChild("Wheel Front").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "SuspensionF" || sr.gameObject.name == "SuspensionR")
                        {
                            sr.sprite = deliveredCar.FindChild("Suspension Front").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "Motor")
                        {
                            sr.sprite = deliveredCar.FindChild("Motor").GetComponent<SpriteRenderer>().sprite;
                        }
                        else if (sr.gameObject.name == "Body")
                        {
                            sr.sprite = deliveredCar.FindChild("Body").GetComponent<SpriteRenderer>().sprite;
                        }
                    }
                }
            }
        }
    }
}
