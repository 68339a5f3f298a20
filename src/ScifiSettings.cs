using UnityEngine;

/// <summary>
/// Fills the BaseCarSettings ranges with a four-wheel-drive profile whose torque and speed ranges
/// are narrow: torque -4950 to -5450, speed 95 to 104.
/// </summary>
public class ScifiSettings : BaseCarSettings
{
    public ScifiSettings()
    {
        maxTorque = -5450;
        minTorque = -4950;
        maxSpeed = 104;
        minSpeed = 95;
        maxSpin = 130;
        minSpin = 70;
        maxSuspensionFrequency = 3f;
        minSuspensionFrequency = 2.3f;
        maxSuspensionDamp = 0.75f;
        minSuspensionDamp = 0.35f;
        maxGrip = 0.4f;
        minGrip = 0.2f;
        maxStabilizer = -48f;
        minStabilizer = -16f;
        // Body grip up to 1.3 and bounciness 0.5 are well above the other four-wheel profiles.
        maxBodyGrip = 1.3f;
        minBodyGrip = 0.5f;
        bodyBounciness = 0.5f;
        centerOfMass = new Vector2(0.05f, 0);
        carType = Enums.CarType.FourWheelDrive;
    }
}
