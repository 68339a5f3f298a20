/// <summary>
/// What a spin wheel sector pays (SpinWheelSectorManager.CollectPrize): Credit and Premium pay the
/// sector's prize times the manager's factors, Gas fills the tank, Helmet and Ghost unlock the freak
/// item, Grip and Boost unlock it and add the prize to its count.
/// </summary>
public enum SpinPrizeType
{
    Credit,
    Premium,
    Gas,
    Helmet,
    Ghost,
    Grip,
    Boost
}
