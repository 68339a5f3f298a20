/*
 * Shop entry for Spring that redraws itself each time it is enabled. The count and its label show
 * only when at least one spring is owned. Below 99 the buy button is shown, with this item as the
 * button's parameter; at 99 the button is hidden.
 */
using UnityEngine;

public class SpringItem : ShopItem
{
    public TextMesh SpringCountText;
    public GameObject BuyShotButton, ShotCount, ShotText;
    
    private void OnEnable()
    {
        RefreshItem();
    }

    public override void RefreshItem()
    {
        var spring = BellariaUtils.GetFreakItem<FreakData.Spring>();
        if (spring.Count <= 0)
        {
            ShotCount.SetActive(false);
            ShotText.SetActive(false);
        }
        else
        {
            ShotCount.SetActive(true);
            ShotText.SetActive(true);
        }
        // For example, a count of 98 still shows the button, while 99 hides it and also turns off
        // the item's collider so it cannot be tapped.
        if (spring.Count < 99)
        {
            BuyShotButton.SetActive(true);
            BuyShotButton.GetComponent<Button>().ComponentParameter = this;
            
        }
        else
        {
            BuyShotButton.SetActive(false);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }


        ShotCount.GetComponent<TextMesh>().text = spring.Count.ToString();
        
    }
}
