// Stand-in for Unibill's PurchasableItem, PurchaseEvent, ProductDefinition and UnibillState (Unibill): the items of the
// game's catalogue (Billing/catalogue.json) and what a completed purchase reports.
public class PurchasableItem
{
    internal PurchasableItem(string id, string name, string description, decimal price, string currency)
    {
        Id = id;
        this.name = name;
        this.description = description;
        priceInLocalCurrency = price;
        isoCurrencySymbol = currency;
        localizedPriceString = price.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + currency;
    }

    public string Id { get; private set; }

    public string name { get; private set; }

    public string description { get; private set; }

    public string localizedPriceString { get; private set; }

    public decimal priceInLocalCurrency { get; private set; }

    public string isoCurrencySymbol { get; private set; }

    // The receipt of this item's last completed purchase.
    public string receipt { get; internal set; }
}

public class PurchaseEvent
{
    internal PurchaseEvent(PurchasableItem item, string receipt)
    {
        PurchasedItem = item;
        Receipt = receipt;
    }

    public PurchasableItem PurchasedItem { get; private set; }

    public string Receipt { get; private set; }
}

// Products added at run time; the game passes none, it sells only the catalogue's items.
public class ProductDefinition
{
}

public enum UnibillState
{
    SUCCESS,
    CRITICAL_ERROR
}
