/*
 * Describes buyable vehicles. An abstract Vehicle holds ownership and four upgrade levels, and
 * each subclass supplies constant data such as prefab name, prices, credit type, engine sound and
 * rpm range. Prices builds an upgrade price list from BaseUpgradePrice and UpgradePriceMultipliers
 * through BellariaUtils.CreatePriceList, then overrides entry 5 according to the vehicle ID.
 * GetPriceForLevel reads from that list. BounceForce reads the shared Car.instance rigidbody each
 * time it is accessed.
 */
namespace FreakData
{
    using UnityEngine;
    using Enums;

    public abstract class Vehicle
    {
        /// <summary>
        /// Six multipliers, passed to CreatePriceList together with BaseUpgradePrice. This is a
        /// public mutable field, so changing it on an instance changes that instance's later
        /// Prices.
        /// </summary>
        public float[] UpgradePriceMultipliers = new[] { 1.5f, 1.33333337f, 1.25f, 1.2f, 1.33333337f, 1.2f };

        /// <summary>
        /// All four upgrade tracks start at level 1, not 0. Bought stays false unless a subclass
        /// sets it, as DragsterCar does.
        /// </summary>
        public Vehicle()
        {
            TopSpeedUpgrades = 1;
            TireUpgrades = 1;
            SuspensionUpgrades = 1;
            SpinUpgrades = 1;
        }

        public bool Bought { get; set; }
        public int TopSpeedUpgrades { get; set; }
        public int TireUpgrades { get; set; }
        public int SuspensionUpgrades { get; set; }
        public int SpinUpgrades { get; set; }

        /// <summary>
        /// Name and Description are looked up through Translatable on every access, using the
        /// subclass's language keys.
        /// </summary>
        public virtual string Name { get { return Translatable.GetTranslation(LanguageKey, false); } }
        public virtual string Description { get { return Translatable.GetTranslation(DescriptionLanguageKey, false); } }

        /// <summary>
        /// Recomputed on every read as gravityScale times mass times 9, plus velocity.y times -5.
        /// For example, gravityScale 1, mass 2 and velocity.y of -4 give 18 + 20 = 38. A positive
        /// velocity.y lowers the result.
        /// </summary>
        public virtual float BounceForce { get { return Car.instance.rigidbody2D.gravityScale * Car.instance.rigidbody2D.mass * 9f + -Car.instance.transform.rigidbody2D.velocity.y * 5f; } }

        public abstract Enums.Vehicle GetID();
        public abstract string PrefabName { get; }
        public abstract string Path { get; }
        public abstract BaseCarSettings CarSettings { get; }
        public abstract string LanguageKey { get; }
        public abstract string DescriptionLanguageKey { get; }
        public abstract int BasePrice { get; }
        public abstract int BaseUpgradePrice { get; }
        public abstract Enums.CreditType CreditType { get; }
        public abstract float MinRpm { get; }
        public abstract float MaxRpm { get; }
        public abstract string EngineSoundPath { get; }
        /// <summary>
        /// Calls CreatePriceList on every access, then writes a fixed value into index 5 for each
        /// of the eleven listed IDs, from 1 for First up to 40 for Eleventh. Any other ID keeps the
        /// computed entry. The list needs at least six entries for these writes to succeed.
        /// </summary>
        public virtual float[] Prices
        {
            get
            {
                var list = BellariaUtils.CreatePriceList(BaseUpgradePrice, UpgradePriceMultipliers);
                if (GetID() == Enums.Vehicle.First)
                {
                    list[5] = 1;
                }
                if (GetID() == Enums.Vehicle.Second)
                {
                    list[5] = 3;
                }
                if (GetID() == Enums.Vehicle.Third)
                {
                    list[5] = 5;
                }
                if (GetID() == Enums.Vehicle.Fourth)
                {
                    list[5] = 8;
                }
                if (GetID() == Enums.Vehicle.Fifth)
                {
                    list[5] = 12;
                }
                if (GetID() == Enums.Vehicle.Sixth)
                {
                    list[5] = 15;
                }
                if (GetID() == Enums.Vehicle.Seventh)
                {
                    list[5] = 20;
                }
                if (GetID() == Enums.Vehicle.Eighth)
                {
                    list[5] = 25;
                }
                if (GetID() == Enums.Vehicle.Ninth)
                {
                    list[5] = 30;
                }
                if (GetID() == Enums.Vehicle.Tenth)
                {
                    list[5] = 35;
                }
                if (GetID() == Enums.Vehicle.Eleventh)
                {
                    list[5] = 40;
                }

                return list;
            }
        }

        /// <summary>
        /// Truncates the float price toward zero, so 1499.9 becomes 1499. upgradeLevel indexes
        /// Prices directly, so a negative value or one past the end throws.
        /// </summary>
        public virtual int GetPriceForLevel(int upgradeLevel)
        {
            return (int)Prices[upgradeLevel];
        }


    }

    public class DolanCar : Vehicle
    {
        public DolanCar()
        {

        }

        public override string PrefabName { get { return "Dolan"; } }
        public override int BasePrice { get { return 0; } }
        public override int BaseUpgradePrice { get { return 5000; } }
        public override string LanguageKey { get { return "Vehicle.Sixth"; } }
        public override string DescriptionLanguageKey { get { return "Vehicle.SixthDescription"; } }
        public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
        /// <summary>
        /// Returns a new DolanSettings on every access rather than a cached instance.
        /// </summary>
        public override BaseCarSettings CarSettings { get { return new DolanSettings(); } }
        public override string Path { get { return "Vehicles/Dolan"; } }
        public override float MinRpm { get { return 0.2f; } }
        public override float MaxRpm { get { return 0.5f; } }
        public override string EngineSoundPath { get { return "Sounds/Engine Sounds/313"; } }

        /// <summary>
        /// Sixth, so Prices sets index 5 to 15.
        /// </summary>
        public override Enums.Vehicle GetID()
        {
            return Enums.Vehicle.Sixth;
        }
    }
    public class DragsterCar : Vehicle
    {
        public DragsterCar()
        {
            // Starts owned, unlike the other two vehicles here.
            Bought = true;
        }


        public override string PrefabName { get { return "Dragster"; } }
        public override int BasePrice { get { return 1000; } }
        public override int BaseUpgradePrice { get { return 30000; } }
        public override string LanguageKey { get { return "Vehicle.Ninth"; } }
        public override string DescriptionLanguageKey { get { return "Vehicle.NinthDescription"; } }
        public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
        public override BaseCarSettings CarSettings { get { return new DragsterSettings(); } }
        public override string Path { get { return "Vehicles/Dragster"; } }
        public override float MinRpm { get { return 0.3f; } }
        public override float MaxRpm { get { return 1f; } }
        public override string EngineSoundPath { get { return "Sounds/Engine Sounds/313"; } }

        /// <summary>
        /// Eighth, so Prices sets index 5 to 25, while the language keys of this class use Ninth.
        /// </summary>
        public override Enums.Vehicle GetID()
        {
            return Enums.Vehicle.Eighth;
        }
    }
    public class EscobarCar : Vehicle
    {
        public EscobarCar()
        {

        }

        public override string PrefabName { get { return "Escobar"; } }
        public override int BasePrice { get { return 500; } }
        public override int BaseUpgradePrice { get { return 25000; } }
        public override string LanguageKey { get { return "Vehicle.Fifth"; } }
        public override string DescriptionLanguageKey { get { return "Vehicle.FifthDescription"; } }
        public override Enums.CreditType CreditType { get { return Enums.CreditType.PremiumCredits; } }
        public override BaseCarSettings CarSettings { get { return new EscobarSettings(); } }
        public override string Path { get { return "Vehicles/Escobar"; } }
        public override float MinRpm { get { return 0.2f; } }
        public override float MaxRpm { get { return 0.9f; } }
        public override string EngineSoundPath { get { return "Sounds/Engine Sounds/sugar_engine"; } }

        /// <summary>
        /// Fifth, so Prices sets index 5 to 12.
        /// </summary>
        public override Enums.Vehicle GetID()
        {
            return Enums.Vehicle.Fifth;
        }
    }
}
