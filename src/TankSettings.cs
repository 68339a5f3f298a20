using UnityEngine;

/// <summary>
/// Fills the BaseCarSettings ranges with the only six-wheel-drive profile among these settings
/// classes.
/// </summary>
public class TankSettings : BaseCarSettings
{
    public TankSettings()
    {
        maxTorque = -7600;
        minTorque = -5400;
        maxSpeed = 105;
        minSpeed = 75;
        // Its spin range of 30 to 75 is the lowest of the profiles, while its grip range of 0.35
        // to 0.88 is the highest.
        maxSpin = 75;
        minSpin = 30;
        maxSuspensionFrequency = 5f;
        minSuspensionFrequency = 2.4f;
        maxSuspensionDamp = 0.4f;
        minSuspensionDamp = 0.2f;
        maxGrip = 0.88f;
        minGrip = 0.35f;
        maxStabilizer = -18f;
        minStabilizer = -16f;
        maxBodyGrip = 2f;
        minBodyGrip = 0.4f;
        bodyBounciness = 0.05f;
        // The center of mass at (0, -1.2) sits lowest of all profiles.
        centerOfMass = new Vector2(0, -1.2f);
        carType = Enums.CarType.SixWheelDrive;
    }
}
