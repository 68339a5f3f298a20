/*
 * Sets the inherited tuning fields to fixed minimum and maximum pairs for one four-wheel-drive
 * vehicle, along with its body bounciness and a centre of mass below the origin.
 */
using UnityEngine;

public class DolanSettings : BaseCarSettings
{
	public DolanSettings()
	{
		maxTorque = -10000f;
		minTorque = -4000f;
		
		maxSpeed = 120f;
		minSpeed = 60f;
		
		maxSpin = 140f;
		minSpin = 60f;
		
		maxSuspensionFrequency = 5.0f;
		minSuspensionFrequency = 3.5f;
		
		maxSuspensionDamp = 0.75f;
		minSuspensionDamp = 0.35f;
		
		maxGrip = 0.45f;
		minGrip = 0.05f;
		
		maxStabilizer = -64f;
		minStabilizer = -48f;
		
		maxBodyGrip = 0.5f;
		minBodyGrip = 0.25f;

		bodyBounciness = 0.15f;
		
		centerOfMass = new Vector2(0f,-0.85f);
		
		carType = Enums.CarType.FourWheelDrive;
	}
}
