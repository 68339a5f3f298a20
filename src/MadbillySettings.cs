/*
 * Fills the BaseCarSettings ranges with a four-wheel-drive profile that has the largest torque
 * magnitude of these settings classes, -10000.
 */
using UnityEngine;

public class MadbillySettings : BaseCarSettings
{
    public MadbillySettings()
    {
        maxTorque = -10000f;
        minTorque = -4300;
        maxSpeed = 100;
        minSpeed = 70;
        maxSpin = 130;
        minSpin = 80;
        maxSuspensionFrequency = 4.5f;
        minSuspensionFrequency = 3.6f;
		// The damping range of 0.38 to 0.85 is wider than the Hillbilly profile's 0.38 to 0.75.
		maxSuspensionDamp = 0.85f;
		minSuspensionDamp = 0.38f;
        maxGrip = 0.45f;
        minGrip = 0.05f;
        maxStabilizer = -64f;
        minStabilizer = -48f;
        maxBodyGrip = 0.5f;
        minBodyGrip = 0.3f;
        bodyBounciness = 0.1f;
        centerOfMass = new Vector2(0.15f, -0.8f);
        carType = Enums.CarType.FourWheelDrive;
    }
}
