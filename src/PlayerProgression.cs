using System;
using System.Collections.Generic;
using FreakData;

/// <summary>
/// The current player's state. The saved part has the names of BaseData's fields and is filled by
/// BellariaUtils.InitGame (from the save file, else from a new BaseData) and written back by
/// BellariaUtils.SavePlayerData. LastActiveEpisode and LastActiveCheckpoint are the furthest
/// episode and checkpoint reached, both 1-based; they are saved as EpisodeProgression and
/// CheckpointProgression. The ad counters live in PlayerPrefs and the purchase amount only in the
/// session.
/// </summary>
public static class PlayerProgression
{
    public static bool Initialized { get; internal set; }

    public static int Level { get; set; }
    public static int Experience { get; set; }
    public static int Credits { get; set; }
    public static int PremiumCredits { get; set; }

    public static int Fuel { get; set; }
    public static int MaxFuel { get; internal set; }

    public static bool TutorialCompleted { get; set; }
    public static bool ShopTutorialCompleted { get; set; }

    public static bool UnlimitedFuel { get; set; }
    public static bool Paid { get; set; }

    /// <summary>
    /// Start of the running refill period; one fuel unit comes back each
    /// Constants.FUEL_REFILL_TIME minutes after it.
    /// </summary>
    public static DateTime LastRefuel { get; set; }

    /// <summary>
    /// One entry per Enums.Vehicle, indexed by its value.
    /// </summary>
    public static List<Vehicle> Vehicles { get; internal set; }

    /// <summary>
    /// One entry per Enums.Episode after Prologue: Episodes[0] is Hillbilly (1).
    /// </summary>
    public static List<Episode> Episodes { get; set; }

    public static List<FreakItem> FreakItems { get; set; }

    public static List<Reclaim> Reclaims { get; internal set; }

    public static Stats Stats { get; set; }

    public static int LastActiveVehicle { get; set; }
    public static int LastActiveEpisode { get; set; }
    public static int LastActiveCheckpoint { get; set; }

    public static int AmountOfPurchasedCurrency { get; set; }
    public static int TimesPlayedWithoutAd { get; set; }
    public static int TimesPlayedWithoutForcedAd { get; set; }
}
