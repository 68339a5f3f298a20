/*
 * Fills the premium-credit shop buttons from Unibiller's purchasable items and maps a button back
 * to its item. InitAndFormat keeps the out-of-order mask shown until the first item has a
 * localized price. It then writes each item's gem count and price onto the tagged buttons, pairing
 * the two arrays by index. GetPurchasableItem maps a button name to a fixed index from 0 to 3 in
 * the same item array.
 */
using System;
using UnityEngine;

public class IAPItems : MonoBehaviour
{
	private PurchasableItem[] _items;
	private GameObject[] _purchaseCreditsButton;

    private void Start()
    {
    }    

    public void InitAndFormat()
    {
        if (this._items != null)
        {
            for (int i = 0; i < this._items.Length; i++)
            {

                this._items[i] = null;
            }
        }
        this._items = null;
        UIManagerMenu.instance.OutOfOrderMask.SetActive(true);
        _items = Unibiller.AllPurchasableItems;
        _purchaseCreditsButton = GameObject.FindGameObjectsWithTag("premium_credits_button");

        // A null price on the first item leaves the mask shown, and the method returns without
        // filling any button.
        if (_items[0].localizedPriceString == null)
        {
            return;
        }

        UIManagerMenu.instance.OutOfOrderMask.SetActive(false);

        for (int i = 0; i < this._items.Length; i++)
        {
            // The gem count comes from the item name: "Gems 200" gives 200. A name that does not
            // parse leaves 0.
            var temp = this._items[i].name.Replace("Gems ", string.Empty);
            int iTemp;
            int.TryParse(temp, out iTemp);
            this._purchaseCreditsButton[i].GetComponent<Button>().Parameter = iTemp;
            (this._purchaseCreditsButton[i].transform.Find("Credit Price Text").GetComponent<TextMesh>()).text = this._items[i].localizedPriceString;

            if (i == _purchaseCreditsButton.Length - 2)
            {
                break;
            }
        }

        foreach (var item in _purchaseCreditsButton)
        {
            Debug.Log(item.name);
        }
    }

    public PurchasableItem GetPurchasableItem(Transform transform)
    {
        // Names are matched by substring in this order, so the first number found wins. A name
        // matching none of them returns null.
        if(transform.name.Contains("100"))
        {
            return _items[0];
        }
        else if(transform.name.Contains("200"))
        {
            return _items[1];
        }
        else if(transform.name.Contains("500"))
        {
            return _items[2];
        }
        else if(transform.name.Contains("800"))
        {
            return _items[3];
        }
        return null;
    }
}
