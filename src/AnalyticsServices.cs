/*
 * Wraps UnityAnalytics calls behind a lazily created singleton. The first read of Instance builds
 * the object and starts the SDK with projectId, and the other methods forward purchases, custom
 * events and birth year to the SDK.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Cloud.Analytics;

public class AnalyticsServices 
{
	
    const string projectId = "YOUR_UNITY_ANALYTICS_PROJECT_ID";

	private static AnalyticsServices instance = null;

	
	/// <summary>
	/// Only the first access connects. Later accesses return the same object, and an instance built
	/// directly with the constructor never calls StartSDK.
	/// </summary>
	public static AnalyticsServices Instance {
		
		get{
			if(instance == null){
				instance = new AnalyticsServices();
				instance.Connect();
				Debug.Log("Analytics services created");
			}
			return instance;
		}
	}
	
	public void Connect()
	{
		UnityAnalytics.StartSDK(projectId);
	}
	
	public void Transaction(string productId, decimal price, string currency, string receipt, string signature)
	{
		UnityAnalytics.Transaction(productId, price, currency, receipt, signature);
		
	}

	public void Transaction(string productId, decimal price, string currency)
	{
		UnityAnalytics.Transaction(productId, price, currency);
		
	}
	
	public void TransactionWithSignature(string productId, decimal price, string currency,  string receiptPurchaseData, string signature)
	{
		UnityAnalytics.Transaction(productId, price, currency,receiptPurchaseData,signature);
	}
	
	
	public void CustomEvent(string customEventName, IDictionary<string, object> eventData)
	{
		
      UnityAnalytics.CustomEvent(customEventName, eventData);
		
	}

	public void SetUSerAge(int birthYear)
	{
		UnityAnalytics.SetUserBirthYear(birthYear);
		
	}

	public void SetUserGender(string sex)
	{
		
	}

	public AnalyticsServices()
	{
	}
}
