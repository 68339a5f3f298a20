/*
 * Shop entry for Boost that redraws itself each time it is enabled. Once Boost is bought, it shows
 * the owned count and offers the buy button, with this item as the button's parameter. When Boost
 * is not bought, it changes nothing.
 */
using UnityEngine;

public class BoostItem : ShopItem
{
    public TextMesh BoostCountText;
    public GameObject BuyShotButton, ShotCount, ShotText;
    
    private int boostCount; 

    private void OnEnable()
    {
        RefreshItem();
    }

    public override void RefreshItem()
    {
        var boost = BellariaUtils.GetFreakItem<FreakData.Boost>();
        if (boost.Bought)
        {
            // At a count of 99 or more the buy button is hidden, so no more can be bought here.
            if (boost.Count < 99)
            {
                BuyShotButton.SetActive(true);
                BuyShotButton.GetComponent<Button>().ComponentParameter = this;
            }
            else
            {
                BuyShotButton.SetActive(false);
            }

            ShotCount.SetActive(true);
            ShotText.SetActive(true);

            ShotCount.GetComponent<TextMesh>().text = boost.Count.ToString();
        }
    }
}
