/*
 * Stores the missing coins, gem count and price, writes the translated shortfall and gem amount
 * into the dialog, and hands itself to the gem button as its parameter.
 */
using UnityEngine;

public class GemDialog : MonoBehaviour 
{
	public TextMesh CoinMissingText;
	public TextMesh GemAmountText;
	public Button   GemButtonObject;
	
	public int CoinsMissing { get; set; }
	public int GemsNeeded { get; set; }
	public int Price { get; set; }
	
	public void Setup(int coinsMissing, int gemAmount, int price)
	{	
		CoinsMissing = coinsMissing;
		GemsNeeded = gemAmount;
		Price = price;
		
		CoinMissingText.text = Translatable.GetTranslation("UI.BuyTheMissing", coinsMissing.ToString());
		GemAmountText.text = gemAmount.ToString();
		GemButtonObject.ComponentParameter = this;
	}
}
