using UnityEngine;

/// <summary>
/// Tuning range of one car model; each *Settings class fills the fields in its constructor.
/// GetSettings places every value between its min and max by the vehicle's upgrade levels:
/// level 1 (Constants.VEHICLE_MIN_UPGRADE) gives min and level 7 (VEHICLE_TOP_UPGRADE) gives max.
/// Top speed drives torque and speed, spin the spin force, suspension the springs and the
/// stabilizer, tires the tire and body grip.
/// </summary>
public class BaseCarSettings
{
    public float maxTorque;
    public float minTorque;
    public float maxSpeed;
    public float minSpeed;
    public float maxSpin;
    public float minSpin;
    public float maxSuspensionFrequency;
    public float minSuspensionFrequency;
    public float maxSuspensionDamp;
    public float minSuspensionDamp;
    public float maxGrip;
    public float minGrip;
    public float maxStabilizer;
    public float minStabilizer;
    public float maxBodyGrip;
    public float minBodyGrip;
    public float bodyBounciness;
    public Vector2 centerOfMass;
    public Enums.CarType carType;

    public void GetSettings(ref Car.CarSettings settings, FreakData.Vehicle vehicle)
    {
        float topSpeed = UpgradeStep(vehicle.TopSpeedUpgrades);
        float spin = UpgradeStep(vehicle.SpinUpgrades);
        float suspension = UpgradeStep(vehicle.SuspensionUpgrades);
        float tires = UpgradeStep(vehicle.TireUpgrades);

        settings.maxTorque = maxTorque;
        settings.maxSpeed = maxSpeed;
        settings.maxSpin = maxSpin;
        settings.torque = Mathf.Lerp(minTorque, maxTorque, topSpeed);
        settings.speedMultiplier = Mathf.Lerp(minSpeed, maxSpeed, topSpeed);
        settings.spinMultiplier = Mathf.Lerp(minSpin, maxSpin, spin);
        settings.suspensionFrequency = Mathf.Lerp(minSuspensionFrequency, maxSuspensionFrequency, suspension);
        settings.suspensionDamp = Mathf.Lerp(minSuspensionDamp, maxSuspensionDamp, suspension);
        settings.stabilizer = Mathf.Lerp(minStabilizer, maxStabilizer, suspension);
        settings.tire = Mathf.Lerp(minGrip, maxGrip, tires);
        settings.bodyGrip = Mathf.Lerp(minBodyGrip, maxBodyGrip, tires);
        settings.bodyBounciness = bodyBounciness;
        settings.centerOfMass = centerOfMass;
        settings.carType = carType;
    }

    /// <summary>
    /// 0 at the lowest upgrade level, 1 at the top one; Lerp clamps anything outside.
    /// </summary>
    private static float UpgradeStep(int level)
    {
        return (float)(level - Constants.VEHICLE_MIN_UPGRADE) / (Constants.VEHICLE_TOP_UPGRADE - Constants.VEHICLE_MIN_UPGRADE);
    }
}
