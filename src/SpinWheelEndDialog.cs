/*
 * Shows the reward won by a spin. On OnShowSpinReward it lights the icon for the sector's prize
 * type, scales the prize, and counts the displayed number up from zero with a tick for each
 * increase. The dialog becomes closable only once the count finishes. Closing it posts
 * OnEndDialogClosed and removes it from the back-button manager, and a new spin or an ad click
 * hides it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SpinWheelEndDialog : MonoBehaviour, IBackButtonListener
{
    public GameObject root;

    public SpinWheelPrizeIcon[] icons;
    public Text prizeText;

    private int prize;

    private bool open;

    private bool countPrize;

    #region MonoBehaviour

    void Start()
    {
        root.SetActive(false);
        NotificationCenter.DefaultCenter.AddObserver(this, "OnShowSpinReward");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnWatchAdClicked");
    }

    private void OnSpinStarted()
    {
        root.SetActive(false);
    }

    private void OnWatchAdClicked()
    {
        root.SetActive(false);
    }

    private void OnShowSpinReward(NotificationCenter.Notification n)
    {
        // The notification's sender must be the winning sector.
        SpinWheelSector sector = n.sender as SpinWheelSector;
        prize = 0;
        prizeText.text = "0"; 

        foreach(var icon in icons)
        {
            var active = false;
            if(icon.prizeType == sector.prizeType)
            {
                active = true;
            }

            // Premium and credit prizes are multiplied by the sector manager's factors, and other
            // types keep the sector's value. If no icon matches, the prize stays 0.
            if (active)
            {
                prize = sector.prize;
                if (sector.prizeType == SpinPrizeType.Premium)
                {
                    prize *= SpinWheelSectorManager.Instance.premiumFactor;
                }
                else if (sector.prizeType == SpinPrizeType.Credit)
                {
                    prize *= SpinWheelSectorManager.Instance.creditFactor;
                }
            }
            icon.gameObject.SetActive(active);
        }

        StartCoroutine(ShowRoutine());
    }

    private IEnumerator ShowRoutine()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinEndDialogShown");
        root.SetActive(true);
        BackbuttonManager.Instance.AddListener(this);
        float t = 1;
        // Prizes below 10 count up in 0.25 s instead of 1 s.
        if(prize < 10)
        {
            t = 0.25f;
        }
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", prize, "time", t, "onupdatetarget", this.gameObject, "onupdate", "UpdateNumberTick", "easetype", iTween.EaseType.easeOutSine));
        yield return new WaitForSeconds(t);
        // Set only after the count-up, so CloseDialog and the back button are ignored until then.
        open = true;
        NotificationCenter.DefaultCenter.PostNotification(this, "OnSpinRewardShown");
    }

    void UpdateNumberTick(int newValue)
    {

        // prizeText is reset to "0" before the tween, so the first rise plays a tick. A frame that
        // repeats the same value plays none.
        if(int.Parse(prizeText.text) < newValue)
        {
            SpinSoundManager.Instance.PlayNumberTick();
        }
        prizeText.text = newValue.ToString();
    }

    public void CloseDialog()
    {
        if (!root.activeSelf || !open)
        {
            return;
        }

        open = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "OnEndDialogClosed");
        root.SetActive(false);
        BackbuttonManager.Instance.buttonListeners.Remove(this);
    }

    public bool BackButtonPressed()
    {
        CloseDialog();
        return true;
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
}
