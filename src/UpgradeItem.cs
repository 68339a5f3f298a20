/*
 * Shop entry for one upgrade type of the current vehicle. Awake reads the vehicle's level and
 * language key for that type. If the level has reached the cap, it marks the item maxed, hides the
 * price tag and turns the collider off; otherwise it prices the next level from Vehicle.Prices. It
 * then sets the level bar and chooses credits below level 6, or premium credits from level 6 up.
 * OnEnable reruns Awake when the current vehicle has changed, then loads the translated name and
 * description. RefreshItem and Retranslate reuse these steps.
 */
using FreakData;
using UnityEngine;

public class UpgradeItem : ShopItem
{
    public Enums.CarUpgrade UpgradeType;

    public GameObject PriceTag;

    public Vehicle Vehicle;

    public int Level;

    public int NextLevelPrice;

    public bool MaxLevel { get; set; }

    /// <summary>
    /// Set in Awake for each upgrade type; Name uses this key and Description uses the key with
    /// "Description" appended.
    /// </summary>
    private string LanguageKey;
    
    private void Awake()
    {
        Vehicle = GameInfo.CurrentVehicle;
        switch (UpgradeType)
        {
            case Enums.CarUpgrade.TopSpeed:
                Level = Vehicle.TopSpeedUpgrades;
                LanguageKey = Constants.UPGRADE_TOPSPEED_LANGUAGE_KEY;
                break;
            case Enums.CarUpgrade.Spin:
                Level = Vehicle.SpinUpgrades;
                LanguageKey = Constants.UPGRADE_SPIN_LANGUAGE_KEY;
                break;
            case Enums.CarUpgrade.Suspension:
                Level = Vehicle.SuspensionUpgrades;
                LanguageKey = Constants.UPGRADE_SUSPENSION_LANGUAGE_KEY;

                break;
            case Enums.CarUpgrade.Tires:
                Level = Vehicle.TireUpgrades;
                LanguageKey = Constants.UPGRADE_TIRES_LANGUAGE_KEY;
                break;
        }

        
        // No price is looked up at or above Constants.VEHICLE_TOP_UPGRADE.
        if (Level >= Constants.VEHICLE_TOP_UPGRADE)
        {
            MaxLevel = true;
            PriceTag.SetActive(false);
            collider2D.enabled = false;
        }
        else
        {
            MaxLevel = false;
            PriceTag.SetActive(true);
            // Prices is indexed by Level minus 1, so level 3 reads Prices[2]; Level must be at
            // least 1 here.
            Price = (int) Vehicle.Prices[Level-1];
            transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = Price.ToString();
        }

        transform.FindChild("Level Indicator").GetComponent<LevelBar>().SetLevel(Level);

        var credit = transform.FindChild("Price Tag/Credit Icon").gameObject;
        var premiumCredit = transform.FindChild("Price Tag/Premium Credit Icon").gameObject;

        // For example, level 5 is paid in credits and level 6 in premium credits; this also runs
        // for a maxed item, whose price tag is hidden.
        if (Level >= 6)
        {
            credit.SetActive(false);
            premiumCredit.SetActive(true);
            CreditType = Enums.CreditType.PremiumCredits;
        }
        else
        {
            credit.SetActive(true);
            premiumCredit.SetActive(false);
            CreditType = Enums.CreditType.Credits;
        }
    }

    private void OnEnable()
    {
        // Compares references, so only a different vehicle object triggers a recalculation; the
        // collider is turned back on first because Awake turns it off for a maxed upgrade and
        // never turns it on.
        if (Vehicle != GameInfo.CurrentVehicle)
        {
            collider2D.enabled = true;
            Awake();
        }

        Name = Translatable.GetTranslation(LanguageKey, false);
        Description = Translatable.GetTranslation(LanguageKey+"Description", false);
    }

    private void OnDisable()
    {
        transform.FindChild("Price Tag/Price Text").GetComponent<Translatable>().enabled = false;
    }

    public override void RefreshItem()
    {
        // Unlike OnEnable, this does not turn the collider back on, so a maxed item stays
        // untappable.
        Awake();
    }

    /// <summary>
    /// Same lookups as OnEnable; price and level are left as they are.
    /// </summary>
    public void Retranslate()
    {
        Name = Translatable.GetTranslation(LanguageKey, false);
        Description = Translatable.GetTranslation(LanguageKey + "Description", false);
    }
}
