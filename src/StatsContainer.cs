/*
 * On every enable, fills seven text fields from PlayerProgression.Stats, so the panel shows
 * current values each time it opens. The two times use the casual clock format.
 */
using UnityEngine;

public class StatsContainer : MonoBehaviour
{
    public TextMesh OverallGameTime;
    public TextMesh AirTime;
    public TextMesh MetersTravelled;
    public TextMesh FrontFlips;
    public TextMesh BackFlips;
    public TextMesh Deaths;
    public TextMesh RoadKills;

    private void OnEnable()
    {
        OverallGameTime.text = BellariaUtils.GetClockFormat(PlayerProgression.Stats.OverallGametime, Enums.ClockFormat.Casual);

        AirTime.text = BellariaUtils.GetClockFormat(PlayerProgression.Stats.AirTime, Enums.ClockFormat.Casual);

        // "0.00" keeps two decimals, so 1234.5 shows as "1234.50 m"; the current culture sets the
        // decimal mark.
        MetersTravelled.text = PlayerProgression.Stats.MetersTravelled.ToString("0.00") + " m";

        FrontFlips.text = PlayerProgression.Stats.FrontFlips.ToString();

        BackFlips.text = PlayerProgression.Stats.BackFlips.ToString();

        Deaths.text = PlayerProgression.Stats.Deaths.ToString();

        RoadKills.text = PlayerProgression.Stats.RoadKills.ToString();
    }
}
