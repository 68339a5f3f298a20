using UnityEngine;

/// <summary>
/// One row of the achievements tab for the achievement of AchievementType. The reclaim button
/// shows while a reached tier is unclaimed and carries the achievement and this row to
/// MenuEvents.OnReclaimButtonClicked.
/// </summary>
public class AchievementItem : MonoBehaviour
{
    public Enums.Achievement AchievementType;
    public Achievement Achievement;

    public TextMesh ProgressText;
    public TextMesh PrizeText;
    public Button ReclaimButton;

    void OnEnable()
    {
        RefreshItem();
    }

    public void RefreshItem()
    {
        Achievement = AchievementManager.Achievements.Find(a => a.AchievementType == AchievementType);

        // Tiers reached of all tiers, e.g. "2/3".
        ProgressText.text = Achievement.LevelsCompleted + "/" + Achievement.Requirements.Length;

        bool reclaimable = Achievement.LevelsReclaimed < Achievement.LevelsCompleted;

        // The prize of the next tier to claim; once all are claimed, the last one.
        int prizeIndex = System.Math.Min(Achievement.LevelsReclaimed, Achievement.PrizeLevels.Length - 1);
        PrizeText.text = Achievement.PrizeLevels[prizeIndex].ToString();

        ReclaimButton.ObjectParameter = Achievement;
        ReclaimButton.ComponentParameter = this;
        ReclaimButton.gameObject.SetActive(reclaimable);
    }
}
