/*
 * Sets the inherited tuning fields for a rear-wheel-drive vehicle with the widest torque and speed
 * bounds in these settings, no body bounciness and a slightly forward centre of mass.
 */
using UnityEngine;

public class DragsterSettings : BaseCarSettings
{
	public DragsterSettings()
	{
		maxTorque = -23000f;
		minTorque = -10000f;
		
		maxSpeed = 300f;
		minSpeed = 150f;
		
		maxSpin = 60f;
		minSpin = 40f;
		
		maxSuspensionFrequency = 8.0f;
		minSuspensionFrequency = 5f;
		
		maxSuspensionDamp = 0.2f;
		minSuspensionDamp = 0.1f;
		
		maxGrip = 0.4f;
		minGrip = 0.2f;
		
		maxStabilizer = -18f;
		minStabilizer = -16f;
		
		maxBodyGrip = 0.9f;
		minBodyGrip = 0.6f;

		bodyBounciness = 0f;
		
		centerOfMass = new Vector2(0.1f,-0.25f);
		
		carType = Enums.CarType.RearWheelDrive;
	}
}
