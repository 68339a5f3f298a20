/*
 * Sets the inherited tuning fields for a four-wheel-drive vehicle whose centre of mass sits one
 * unit forward, with the largest body grip maximum among these settings.
 */
using UnityEngine;

public class EscobarSettings : BaseCarSettings
{
	public EscobarSettings()
	{
		maxTorque = -7300f;
		minTorque = -5000f;
		
		maxSpeed = 85f;
		minSpeed = 65f;
		
		maxSpin = 110f;
		minSpin = 60f;
		
		maxSuspensionFrequency = 5.0f;
		minSuspensionFrequency = 3.9f;
		
		maxSuspensionDamp = 0.6f;
		minSuspensionDamp = 0.1f;
		
		maxGrip = 0.4f;
		minGrip = 0.18f;
		
		maxStabilizer = -8f;
		minStabilizer = -4f;
		
		maxBodyGrip = 1.5f;
		minBodyGrip = 0.25f;

		bodyBounciness = 0.3f;
		
		centerOfMass = new Vector2(1f,-0.85f);
		
		carType = Enums.CarType.FourWheelDrive;
	}
	
}
