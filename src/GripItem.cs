using UnityEngine;

public class GripItem : ShopItem
{
    public TextMesh BoostCountText;
    public GameObject BuyShotButton, ShotCount, ShotText;

    private void OnEnable()
    {
        RefreshItem();
    }

    public override void RefreshItem()
    {
        var grip = BellariaUtils.GetFreakItem<FreakData.PowerGrip>();
        // The count label is shown only when at least one grip is owned.
        if (grip.Count <= 0)
        {
            ShotCount.SetActive(false);
            ShotText.SetActive(false);
        }
        else
        {
            ShotCount.SetActive(true);
            ShotText.SetActive(true);
        }

        // At 99 grips both the buy button and the item's collider are switched off, so the item
        // can no longer be tapped; below 99 both are on again.
        if (grip.Count < 99)
        {
            BuyShotButton.SetActive(true);
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            BuyShotButton.GetComponent<Button>().ComponentParameter = this;
        }
        else
        {
            BuyShotButton.SetActive(false);
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }


        ShotCount.GetComponent<TextMesh>().text = grip.Count.ToString();
    }
}
