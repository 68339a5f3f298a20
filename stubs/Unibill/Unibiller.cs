// Stand-in for Unibill's Unibiller (Unibill): billing that never takes money. Initialise reads the catalogue that ships
// with the game (Billing/catalogue.json beside the program: [{"id","name","description","price","currency"}]) and reports
// ready; every purchase the game starts is refused (onPurchaseFailed). Only a test can complete one (CompletePurchaseForTest).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

public static class Unibiller
{
    private class CatalogueEntry
    {
        public string id;
        public string name;
        public string description;
        public decimal price;
        public string currency;
    }

    private static PurchasableItem[] items = new PurchasableItem[0];
    private static readonly Dictionary<string, int> purchaseCounts = new Dictionary<string, int>();
    private static int receiptCount;

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    public static event Action<PurchasableItem> onPurchaseCancelled;
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem> onPurchaseDeferred;
    public static event Action<PurchasableItem, int> onDownloadProgressedEvent;
    public static event Action<PurchasableItem, string> onDownloadFailedEvent;
    public static event Action<PurchasableItem, string> onDownloadCompletedEventString;

    // A new array each time, as callers may change the one they get.
    public static PurchasableItem[] AllPurchasableItems
    {
        get { return (PurchasableItem[])items.Clone(); }
    }

    public static void Initialise(List<ProductDefinition> runtimeProducts = null)
    {
        UnibillState state;
        try
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Billing", "catalogue.json");
            List<CatalogueEntry> entries = JsonConvert.DeserializeObject<List<CatalogueEntry>>(File.ReadAllText(path));
            items = entries.Select(e => new PurchasableItem(e.id, e.name, e.description, e.price, e.currency)).ToArray();
            state = UnibillState.SUCCESS;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException)
        {
            items = new PurchasableItem[0];
            state = UnibillState.CRITICAL_ERROR;
        }
        if (onBillerReady != null)
        {
            onBillerReady(state);
        }
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        int count;
        return purchaseCounts.TryGetValue(item.Id, out count) ? count : 0;
    }

    // Starts a purchase as the game's shop does; the store stand-in refuses it, so no money moves and nothing is granted.
    public static void initiatePurchase(PurchasableItem purchasable, string developerPayload = "")
    {
        if (onPurchaseFailed != null)
        {
            onPurchaseFailed(purchasable);
        }
    }

    // Test side, not part of Unibill: completes a purchase of a catalogue item as if the store had been paid.
    public static void CompletePurchaseForTest(string id)
    {
        PurchasableItem item = items.First(i => i.Id == id);
        int count;
        purchaseCounts.TryGetValue(id, out count);
        purchaseCounts[id] = count + 1;
        item.receipt = "test-receipt-" + (++receiptCount);
        if (onPurchaseCompleteEvent != null)
        {
            onPurchaseCompleteEvent(new PurchaseEvent(item, item.receipt));
        }
    }
}
