/*
 * Wraps the Unibill purchase flow in a lazily created singleton: the first Instance access
 * subscribes to every Unibiller event and initialises the biller. Purchase results then arrive as
 * event callbacks, which settle the pending currency amount kept in PlayerProgression and hide the
 * processing mask; a success also credits, reports and saves. Download events only log, and only
 * when debug mode is on.
 */
using System;
using System.IO;
using UnityEngine;
using Unibill;
using Unibill.Impl;

public class BillingService
{
  bool isReady;
  
  static bool _billingDebugMode = false;

  static BillingService instance = null;

  public static BillingService Instance
  {
    get
    {
      if(instance == null)
      {
        // Instance is assigned before Init runs because Init writes isReady through the static
        // field.
        instance = new BillingService();
        instance.Init();
        Debug.Log("Billing services created");
      }

      return instance;
    }
  }

  void Init()
  {
    Unibiller.onBillerReady += onBillerReady;
    Unibiller.onTransactionsRestored += onTransactionsRestored;
    Unibiller.onPurchaseCancelled += onCancelled;
    Unibiller.onPurchaseFailed += onFailed;
    Unibiller.onPurchaseCompleteEvent += onPurchased;
    Unibiller.onPurchaseDeferred += onDeferred;
    Unibiller.onDownloadProgressedEvent += (item, progress) =>
    {
      if(_billingDebugMode)
        Debug.Log(item + " " + progress);
    };
    Unibiller.onDownloadFailedEvent += (arg1, arg2) =>
    {
      if(_billingDebugMode)
        Debug.LogError(arg2);
    };
    Unibiller.onDownloadCompletedEventString += (obj, dir) =>
    {
      if(_billingDebugMode)
      {
        Debug.Log("Completed download: " + obj);
        var files = new DirectoryInfo(dir).GetFiles();
        foreach(var file in files)
        {
          Debug.Log(file.Name);
          // Only small text files, under 10000 bytes, are printed whole; other files are listed by
          // name only.
          if(file.Name.EndsWith("txt") && file.Length < 10000)
          {
            Debug.Log(Util.ReadAllText(file.FullName));
          }
        }
      }
    };
    
    Unibiller.Initialise(null);
    // Set straight after the Initialise call, without waiting for onBillerReady.
    instance.isReady = true;
  }

  public void CheckIfReady()
  {
    if(_billingDebugMode)
      Debug.Log("Unibiller is: " + instance.isReady);
  }
  
  void onBillerReady(UnibillState state)
  {
    if(_billingDebugMode)
      Debug.Log("onBillerReady:" + state);
  }

  void onTransactionsRestored(bool success)
  {
    if(_billingDebugMode)
      Debug.Log("Transactions restored.");
  }

  void onPurchased(PurchaseEvent e)
  {
    if(_billingDebugMode)
    {
      Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
      Debug.Log("Receipt: " + e.Receipt);
      Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
    }

    PlayerProgression.Paid = true;
    // The pending amount is credited before it is reset below; swapping these steps would credit
    // zero.
    BellariaUtils.AddPremiumCredits(PlayerProgression.AmountOfPurchasedCurrency);
    AnalyticsServices.Instance.TransactionWithSignature(e.PurchasedItem.name, e.PurchasedItem.priceInLocalCurrency, e.PurchasedItem.isoCurrencySymbol, e.PurchasedItem.receipt, e.PurchasedItem.receipt);

    // Clearing the amount keeps a later purchase event from crediting it again.
    PlayerProgression.AmountOfPurchasedCurrency = 0;
    UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");

    BellariaUtils.SavePlayerData();
  }

  void onCancelled(PurchasableItem item)
  {
    if(_billingDebugMode)
      Debug.Log("Purchase cancelled: " + item.Id);

    PlayerProgression.AmountOfPurchasedCurrency = 0;
    UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
  }

  /// <summary>
  /// A deferred purchase only logs, leaving the pending amount and the loading mask as they are.
  /// </summary>
  void onDeferred(PurchasableItem item)
  {
    if(_billingDebugMode)
      Debug.Log("Purchase deferred blud: " + item.Id);
  }

  void onFailed(PurchasableItem item)
  {
    if(_billingDebugMode)
      Debug.Log("Purchase failed: " + item.Id);

    PlayerProgression.AmountOfPurchasedCurrency = 0;
    UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
    UIManagerMenu.instance.OutOfOrderMask.SetActive(true);
    // Rebuilds the in-app item list after a failure, using an active IAPItems object found in the
    // scene.
    UnityEngine.Object.FindObjectOfType<IAPItems>().InitAndFormat();
  }

}
