/*
 * Shop entry for one item, chosen by FreakItemCode. Each time it is enabled, it reads the Bought
 * state of that item through BellariaUtils. For Magnet, Spring and ballon it also copies the
 * item's Price. When Helmet, UnlimitedHelmet or Magnet is bought, it asks the scene's UIDude, if
 * there is one, to refresh. It then hides the price tag for a bought item, or writes Price into
 * the tag text. RefreshItem simply reruns this.
 */
using FreakData;
using UnityEngine;

public class FreakShopItem : ShopItem
{
    public Enums.ItemType ItemType;
    public Enums.FreakItem FreakItemCode;

    public GameObject PriceTag;

    /// <summary>
    /// Set from the stored item on each enable.
    /// </summary>
    public bool Bought { get; set; }

    protected int Count; 

    protected FreakData.FreakItem freakItem;
    
    private void OnEnable()
    {
        switch (FreakItemCode)
        {
            case Enums.FreakItem.Boost:
                Bought = BellariaUtils.GetFreakItem<FreakData.Boost>().Bought;
                break;
            case Enums.FreakItem.GhostCar:
                Bought = BellariaUtils.GetFreakItem<GhostCar>().Bought;
                break;
            case Enums.FreakItem.Helmet:
                Bought = BellariaUtils.GetFreakItem<Helmet>().Bought;
                if (Bought)
                {
                    var player = FindObjectOfType<UIDude>();
                    if (player != null)
                    {
                        player.Refresh();
                    }
                }
                break;
            case Enums.FreakItem.UnlimitedHelmet:
                Bought = BellariaUtils.GetFreakItem<UnlimitedHelmet>().Bought;
                if (Bought)
                {
                    var player = FindObjectOfType<UIDude>();
                    if (player != null)
                    {
                        player.Refresh();
                    }
                }
                break;
            case Enums.FreakItem.Magnet:
                Bought = BellariaUtils.GetFreakItem<Magnet>().Bought;
                // Only Magnet, Spring and ballon take their price from the item; the other items
                // keep the Price set on the component.
                Price = BellariaUtils.GetFreakItem<Magnet>().Price;
                if (Bought)
                {
                    var player = FindObjectOfType<UIDude>();
                    if (player != null)
                    {
                        player.Refresh();
                    }
                }

                break;
            case Enums.FreakItem.PowerGrip:
                Bought = BellariaUtils.GetFreakItem<PowerGrip>().Bought;
                break;
            case Enums.FreakItem.Spring:
                Bought = BellariaUtils.GetFreakItem<Spring>().Bought;
                Price = BellariaUtils.GetFreakItem<Spring>().Price;
                break;
			case Enums.FreakItem.ballon:
				Bought = BellariaUtils.GetFreakItem<FreakData.Ballon>().Bought;
				Price = BellariaUtils.GetFreakItem<Ballon>().Price;
				break;
        }
        // A code with no case keeps the previous Bought value.
        if (Bought)
        {
            PriceTag.SetActive(false);
        }
        else
        {
            transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = Price.ToString();
        }

        
    }

    public override void RefreshItem()
    {
        // Calls the Unity callback directly so a purchase updates the tag without disabling the
        // object.
        OnEnable();
    }
}
