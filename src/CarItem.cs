/*
 * Shop entry for one vehicle. Awake looks the vehicle up in PlayerProgression.Vehicles by the
 * integer value of CarCode. Each time the item is enabled, its shop fields are copied from that
 * vehicle. RefreshItem writes the base price for an unbought car; for a bought car it hides the
 * price tag, shows the panel, and moves and restyles the name and description. Start and
 * RefreshItem both skip HillbillyCar.
 */
using FreakData;
using UnityEngine;

public class CarItem : ShopItem
{
    public Enums.Vehicle CarCode;

    public FreakData.Vehicle Vehicle;

    private void Awake()
    {
        // The enum value is used as a list index, so Vehicles must be in Enums.Vehicle order;
        // Unity runs Awake before the first OnEnable, so Vehicle is set before it is read.
        Vehicle = PlayerProgression.Vehicles[(int) CarCode];
    }

    /// <summary>
    /// Shop text, price and currency are taken from the vehicle each time the item is shown.
    /// </summary>
    private void OnEnable()
    {
        Name = Vehicle.Name;
        Description = Vehicle.Description;
        Price = Vehicle.BasePrice;
        CreditType = Vehicle.CreditType;
    }

    private void Start()
    {
        if (!(Vehicle is HillbillyCar))
        {
            
            RefreshItem();
        }
    }

    public override void RefreshItem()
    {
        if (!(Vehicle is HillbillyCar))
        {
            if (!Vehicle.Bought)
            {
                transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text = Vehicle.BasePrice.ToString();
            }
            else
            {
                var priceTag = transform.FindChild("Price Tag");
                var panel = transform.FindChild("Panel");
                var carName = transform.FindChild("Car Name Text");
                var carDescription = transform.FindChild("Car Description Text");

                priceTag.gameObject.SetActive(false);
                panel.GetComponent<SpriteRenderer>().enabled = true;
                // Only the world-space y changes: the name moves to -2.5 and the description to
                // -3.
                carName.position = new Vector3(carName.position.x, -2.5f, carName.position.z);
                carDescription.position = new Vector3(carDescription.position.x, -3, carDescription.position.z);

                carDescription.GetComponent<TextMesh>().fontSize = 34;
                // 178/255 in every channel gives a mid grey.
                carDescription.GetComponent<TextMesh>().color = new Color(178 / 255f, 178 / 255f, 178 / 255f);
            }
        }
    }

    /// <summary>
    /// Updates only the name and description; the price, the currency and the tag layout are left
    /// as they are.
    /// </summary>
    public void Retranslate()
    {
        Name = Vehicle.Name;
        Description = Vehicle.Description;
    }
}
