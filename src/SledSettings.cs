using UnityEngine;

/// <summary>
/// Fills the BaseCarSettings ranges with a four-wheel-drive profile identical to HillbillySettings
/// and PopemobileSettings, so each must be edited separately.
/// </summary>
public class SledSettings : BaseCarSettings
{
    public SledSettings()
    {
        // Torque runs from -4100 to -7500 and speed from 62 to 95.
        maxTorque = -7500;
        minTorque = -4100;
        maxSpeed = 95;
        minSpeed = 62;
        maxSpin = 145;
        minSpin = 65;
        maxSuspensionFrequency = 5f;
        minSuspensionFrequency = 3.6f;
        maxSuspensionDamp = 0.75f;
        minSuspensionDamp = 0.38f;
        maxGrip = 0.37f;
        minGrip = 0.05f;
        maxStabilizer = -64f;
        minStabilizer = -48f;
        maxBodyGrip = 0.5f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.15f;
        centerOfMass = new Vector2(0.1f, -0.9f);
        carType = Enums.CarType.FourWheelDrive;
    }
}
