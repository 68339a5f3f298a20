/*
 * Serializable save record for one vehicle: ID, bought flag and four upgrade counts for top speed,
 * tires, suspension and spin.
 */
using System;

[Serializable]
public class SerializableVehicle
{

    public Enums.Vehicle ID { get; set; }

    public bool Bought { get; set; }

    public int TopSpeedUpgrades { get; set; }

    public int TireUpgrades { get; set; }

    public int SuspensionUpgrades { get; set; }

    public int SpinUpgrades { get; set; }
}
