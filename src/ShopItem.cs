/*
 * Base shop entry with name, description, price and currency; Refresh calls the overridable
 * RefreshItem, which is empty here.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {
   
	public string Name;

	public string Description;

	public int Price;

	public Enums.CreditType CreditType;

    public void Refresh()
    {
        RefreshItem();
    }

    public virtual void RefreshItem()
    {
        
    }

}
