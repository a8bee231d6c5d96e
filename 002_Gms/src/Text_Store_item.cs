/*
 * Shows the localized price for one store item and starts its purchase on click. The text starts
 * empty, and Update polls LocalizationManager until the price is non-empty, then writes it once
 * and stops.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_Store_item : MonoBehaviour {
	public int item_index;
	private Text t;
	private bool isUpdatedText;


	private string priceGetter = string.Empty;
	// Use this for initialization
	void Start () {
		this.isUpdatedText = false;
		this.t = this.GetComponent<Text> ();
		this.t.text = string.Empty;

	}
	
	// Update is called once per frame
	void Update () {
		if (!this.isUpdatedText && this.GetPriceStoredInLocalization() != string.Empty) {
			this.isUpdatedText = true;
			this.t.text = this.GetPriceStoredInLocalization ();
		}
	}

	private string GetPriceStoredInLocalization()
	{
			// Indexes 0 to 5 map to price_1 to price_6, and any other index returns empty, so the
			// label never fills.
			switch (this.item_index) {
			case 0:
				return Singleton<LocalizationManager>.Instance.price_1;
			case 1:
				return Singleton<LocalizationManager>.Instance.price_2;
			case 2:
				return Singleton<LocalizationManager>.Instance.price_3;
			case 3:
				return Singleton<LocalizationManager>.Instance.price_4;
			case 4:
				return Singleton<LocalizationManager>.Instance.price_5;
			case 5:
				return Singleton<LocalizationManager>.Instance.price_6;
			default:
				return string.Empty;
			}

	}

	public void Cliked()
	{
		// item_index is passed unchanged to IAPManager.ClickBuy.
		Singleton<IAPManager>.Instance.ClickBuy (this.item_index);
	}
}
