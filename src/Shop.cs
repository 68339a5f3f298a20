using System;
using UnityEngine;

/// <summary>
/// The wallet checks and purchases of the menu. Credits are coins, premium credits are gems.
/// </summary>
public static class Shop
{
    public static bool CanAfford(Enums.CreditType creditType, int price)
    {
        switch (creditType)
        {
            case Enums.CreditType.Credits:
                return PlayerProgression.Credits >= price;
            case Enums.CreditType.PremiumCredits:
                return PlayerProgression.PremiumCredits >= price;
            default:
                return false;
        }
    }

    /// <summary>
    /// The cheapest next upgrade of the vehicle that is paid in credits (levels 1 to 5; the step
    /// from 6 to 7 costs gems). int.MaxValue when no such upgrade is left.
    /// </summary>
    public static int GetCheapestPrice(FreakData.Vehicle vehicle)
    {
        int[] levels = new int[] { vehicle.TopSpeedUpgrades, vehicle.TireUpgrades, vehicle.SuspensionUpgrades, vehicle.SpinUpgrades };
        float[] prices = vehicle.Prices;
        int cheapest = int.MaxValue;

        foreach (int level in levels)
        {
            if (level < 6 && (int)prices[level - 1] < cheapest)
            {
                cheapest = (int)prices[level - 1];
            }
        }

        return cheapest;
    }

    /// <summary>
    /// Pays the price in gems for amount coins; the caller adds the coins when this returns true.
    /// </summary>
    public static bool BuyCredits(int amount, float price)
    {
        int gems = (int)Math.Ceiling(price);

        if (!CanAfford(Enums.CreditType.PremiumCredits, gems))
        {
            return false;
        }

        PlayerProgression.PremiumCredits -= gems;
        return true;
    }

    /// <summary>
    /// Starts the store purchase of item for amount gems. The gems arrive when the store reports
    /// the purchase complete (BillingService adds AmountOfPurchasedCurrency); a cancelled or failed
    /// purchase adds none. The loading mask stays up until the store answers.
    /// </summary>
    public static bool BuyPremiumCredits(int amount, float price, PurchasableItem item)
    {
        PlayerProgression.AmountOfPurchasedCurrency = amount;
        UIManagerMenu.instance.SetLoadingMask(true, "Facebook.Processing");

        // BillingService hears the store's answer; it registers with the store on first use.
        BillingService.Instance.CheckIfReady();
        Unibiller.initiatePurchase(item);
        return true;
    }
}
