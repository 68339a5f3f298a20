/*
 * Sets the inherited tuning fields for a four-wheel-drive vehicle with the stiffest suspension
 * damping range here, a moderate speed band and a low, slightly forward centre of mass.
 */
using UnityEngine;

public class FiretruckSettings : BaseCarSettings
{
	public FiretruckSettings()
	{
		maxTorque = -8000f;
		minTorque = -6000f;
		
		maxSpeed = 90f;
		minSpeed = 75f;
		
		maxSpin = 120f;
		minSpin = 65f;
		
		maxSuspensionFrequency = 5.7f;
		minSuspensionFrequency = 4.5f;
		
		maxSuspensionDamp = 1.0f;
		minSuspensionDamp = 0.5f;
		
		maxGrip = 0.5f;
		minGrip = 0.3f;
		
		maxStabilizer = -64f;
		minStabilizer = -48f;
		
		maxBodyGrip = 0.5f;
		minBodyGrip = 0.25f;
		
		bodyBounciness = 0.15f;
		
		centerOfMass = new Vector2(0.2f,-0.9f);
		
		carType = Enums.CarType.FourWheelDrive;
	}
}
