/*
 * Sets up Unity IAP for a catalog of six consumable coin packs and one non-consumable no-ads item,
 * and grants the purchases. Start registers the products, builds a receipt validator and starts
 * initialization. Unity IAP then calls OnInitialized, which keeps the controller and extensions
 * and collects each product's localized price. Update waits until there is a price for every
 * catalog entry and passes them once to the localization manager. When a purchase arrives,
 * ProcessPurchase validates the receipt on Android, iOS and macOS players, and Purchase then
 * records an analytics event and either adds coins or turns off ads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using GameAnalyticsSDK;

public class IAPManager : Singleton<IAPManager>, IStoreListener
{
	/// <summary>
	/// Set once OnInitialized has stored the controller and prices; ClickBuy and ClickRestore use
	/// the controller, which is null before then.
	/// </summary>
	public bool isInitialize  = false;

    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;
    private ISamsungAppsExtensions m_SamsungExtensions;

   	/// <summary>
   	/// The order matters: Start registers these entries by index, and Purchase maps indexes 0 to 5
   	/// to coin amounts and treats entry 6 as the no-ads item.
   	/// </summary>
   	private List<string> _items_name = new List<string>() {
           	"com.weldarex.dropa.250c",
           	"com.weldarex.dropa.500c",
           	"com.weldarex.dropa.1250c",
           	"com.weldarex.dropa.2000c",
           	"com.weldarex.dropa.2500c",
           	"com.weldarex.dropa.8000c",
           	"com.weldarex.dropa.noads"
    };
    /// <summary>
    /// Filled in the order of controller.products.all; Update forwards the first seven entries to
    /// the localization manager.
    /// </summary>
    private List<string> _items_prices = new List<string>(); // dynamic initialized

    /// <summary>
    /// Guards Update so the prices are passed on only once.
    /// </summary>
    private bool storedPrices = false;

   	public List<string> Items_prices {
		get { return _items_prices; }
   	}

    private bool m_IsSamsungAppsStoreSelected;
	private CrossPlatformValidator validator;


	////////////////////////////////////////
	// Functions
	////////////////////////////////////////
	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{

		m_Controller = controller;
		// Extensions for both stores are fetched on every platform, and ClickRestore later picks
		// one by m_IsSamsungAppsStoreSelected.
		m_AppleExtensions = extensions.GetExtension<IAppleExtensions> ();
		m_SamsungExtensions = extensions.GetExtension<ISamsungAppsExtensions> ();
		m_AppleExtensions.RegisterPurchaseDeferredListener (OnDeferred);
		Debug.Log ("Available items:");
		foreach (var item in controller.products.all) {
			if (item.availableToPurchase) {
				Debug.Log (string.Join (" - ",
					new[] {
						item.metadata.localizedTitle,
						item.metadata.localizedDescription,
						item.metadata.isoCurrencyCode,
						item.metadata.localizedPrice.ToString (),
						item.metadata.localizedPriceString,
						item.transactionID,
						item.receipt
					}));
			}
		}

		// Every product's price string is appended, whether or not it is available, so the count
		// can reach the catalog size that Update waits for.
		for(var i=0;i<m_Controller.products.all.Length;i++)
		{
		    Product product = m_Controller.products.all[i];
		    string str = product.metadata.localizedPriceString;

		    _items_prices.Add( str ); 
		}

		isInitialize = true;
	}

	/// <summary>
	/// Called by Unity IAP for each purchase. Every path returns Complete, which tells Unity IAP
	/// the transaction is finished, so a rejected receipt is used up without granting anything.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
		Debug.Log ("Purchase OK: " + e.purchasedProduct.definition.id);
		Debug.Log ("Receipt: " + e.purchasedProduct.receipt);


		// Receipt validation runs only on these players; elsewhere, such as in the editor, the
		// purchase is granted without it.
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.OSXPlayer) {

			try {

			    // validates the receipt

				IPurchaseReceipt[] result = validator.Validate (e.purchasedProduct.receipt);

				// For informational purposes, we list the receipt(s)
				Debug.Log ("Receipt is valid. Contents:");
				// The purchase is accepted if any receipt in the result names this product by its
				// store-specific ID or its catalog ID; the other lines in the loop only log
				// receipt details.
				bool productMatched = false;
				foreach (IPurchaseReceipt productReceipt in result) {
					Debug.Log (productReceipt.productID);
					if (productReceipt.productID == e.purchasedProduct.definition.storeSpecificId ||
					    productReceipt.productID == e.purchasedProduct.definition.id) {
						productMatched = true;
					}
					Debug.Log (productReceipt.purchaseDate);
					Debug.Log (productReceipt.transactionID);
					GooglePlayReceipt google = productReceipt as GooglePlayReceipt;
					if (null != google) {
						Debug.Log (google.purchaseState);
						Debug.Log (google.purchaseToken);
					}

					AppleInAppPurchaseReceipt apple = productReceipt as AppleInAppPurchaseReceipt;
					if (null != apple) {
						Debug.Log (apple.originalTransactionIdentifier);
						Debug.Log (apple.subscriptionExpirationDate);
						Debug.Log (apple.cancellationDate);
						Debug.Log (apple.quantity);
					}
				}

				if (!productMatched) {
					Debug.Log ("Receipt does not match the purchased product, not unlocking content");
					return PurchaseProcessingResult.Complete;
				}

				

			}
			catch (IAPSecurityException) {
				// Validate throws IAPSecurityException for a receipt it cannot verify, and the
				// purchase is then completed with nothing unlocked.
				Debug.Log ("Invalid receipt, not unlocking content");
				return PurchaseProcessingResult.Complete;
			}
		}
		
		// unlock the user content and analytics
		Purchase(e);

		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Grants a validated purchase. It sends a business event, closes the store for coin packs,
	/// adds the coins or turns off ads, and passes the coin amount to the coin display when the
	/// game is over.
	/// </summary>
	void Purchase(PurchaseEventArgs e){
		// analytics!

		int price_int = (int)(e.purchasedProduct.metadata.localizedPrice*100);

		string current_scene_name = Singleton<SceneLoader>.Instance.GetSceneLoaded();

		// The price is sent in minor units: a localized price of 1.99 becomes 199 after
		// multiplying by 100 and truncating. The loaded scene name is passed as the cart type.
		GameAnalytics.NewBusinessEventGooglePlay(
			e.purchasedProduct.metadata.isoCurrencyCode ,  		// currency
			price_int,
			e.purchasedProduct.definition.type.ToString() ,  		// itemType
			e.purchasedProduct.definition.id , 		// item name
			current_scene_name, 		//cartType
			e.purchasedProduct.receipt,
			null
		);

		/// ADDS PURCHASED MONEY
		if (e.purchasedProduct.definition.id != _items_name[6]) {
			// close first the store
			GameObject.Find ("dialogStore").GetComponent<Dialog_Animation> ().Click_Close ();
            

        }

		// Stays 0 in the no-ads branch, which keeps the coin display call at the end from running.
		int _amountToAdd = 0;

		if (e.purchasedProduct.definition.id == _items_name[0]) {
			GameObject.Find("Rings").SendMessage("AddRingsCoins" , (750) );
			_amountToAdd = 750;

		}

		else if (e.purchasedProduct.definition.id == _items_name[1]) {
			GameObject.Find("Rings").SendMessage("AddRingsCoins" , (1500) );
			_amountToAdd = 1500;

		}

		else if (e.purchasedProduct.definition.id == _items_name[2]) {
			GameObject.Find("Rings").SendMessage("AddRingsCoins" , (3750) );
			_amountToAdd = 3750;

		}

		else if (e.purchasedProduct.definition.id == _items_name[3]) {
			GameObject.Find("Rings").SendMessage("AddRingsCoins" , (6000) );
			_amountToAdd = 6000;

		}
		else if (e.purchasedProduct.definition.id == _items_name[4]) {
			GameObject.Find("Rings").SendMessage("AddRingsCoins" , (7500) );
			_amountToAdd = 7500;

		}

		else if (e.purchasedProduct.definition.id == _items_name[5]) {
			// This pack adds 16000+8000, that is 24000 coins.
			GameObject.Find("Rings").SendMessage("AddRingsCoins" , (16000+8000) );
			_amountToAdd = 16000+8000;

		}

		else {
			// no ads
			_amountToAdd = 0;
			// The final else handles any ID not matched above, not only the no-ads item.
			Singleton<AdsManager>.Instance.SendMessage ("SetNOAds");
		}
		
		////////////////////////////

		if(_amountToAdd != 0 && Singleton<GameManager>.Instance.isGameOver){
			// Container_Coins is told about the purchase only after a game over, and it receives
			// the same amount that was added.
			GameObject.Find("Container_Coins").SendMessage ("AddBuy", _amountToAdd);
		}
	}

	/// <summary>
	/// A failure is only logged; nothing is granted or rolled back.
	/// </summary>
	public void OnPurchaseFailed (Product item, PurchaseFailureReason r)
	{
		Debug.Log ("Purchase failed: " + item.definition.id);
		Debug.Log(r);
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log ("Billing failed to initialize!");
		// Reasons not listed below get only the generic log line.
		switch (error)
		{
		case InitializationFailureReason.AppNotKnown:
			Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
			break;
		case InitializationFailureReason.PurchasingUnavailable:
			// Ask the user if billing is disabled in device settings.
			Debug.Log("Billing disabled!");
			break;
		case InitializationFailureReason.NoProductsAvailable:
			// Developer configuration error; check product metadata.
			Debug.Log("No products available for purchase!");
			break;
		}
	}

	/////////////////////////
	// Start
	/////////////////////////

	public void Start () {
		Debug.Log ("IAPMANAGER START");
		// Reset so that Update forwards the prices collected after this initialization.
		storedPrices = false ;

		var module = StandardPurchasingModule.Instance();

		// CONFIGURATION AND PRODUCTS

		var builder = ConfigurationBuilder.Instance(module);

		// Indexes 0 to 5 are consumables that can be bought repeatedly; index 6 is non-consumable,
		// so the store keeps it restorable.
		builder.AddProduct( _items_name[0] , ProductType.Consumable);
		builder.AddProduct( _items_name[1] , ProductType.Consumable);
		builder.AddProduct( _items_name[2] , ProductType.Consumable);
		builder.AddProduct( _items_name[3] , ProductType.Consumable);
		builder.AddProduct( _items_name[4] , ProductType.Consumable);
		builder.AddProduct( _items_name[5] , ProductType.Consumable);

		builder.AddProduct( _items_name[6] , ProductType.NonConsumable);

		// Decides which store extension ClickRestore uses.
		m_IsSamsungAppsStoreSelected = (module.androidStore == AndroidStore.SamsungApps);
		// End of SamsungApps API related code.  The rest is needed regardless of store.

		// BUILDING
		validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.bundleIdentifier);

		// The validator is built before initialization so ProcessPurchase can use it for any
		// purchase. Initialize answers through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	void OnTransactionsRestored (bool success)
	{
		Debug.Log ("Transactions restored.");
	}

	void OnDeferred (Product item)
	{
		Debug.Log ("Purchase deferred: " + item.definition.id);
	}

	/// <summary>
	/// Uses the Samsung extension when that store is selected and the Apple extension otherwise.
	/// Restored items are delivered through ProcessPurchase.
	/// </summary>
	public void ClickRestore ()
	{
		if (m_IsSamsungAppsStoreSelected) {
			m_SamsungExtensions.RestoreTransactions (OnTransactionsRestored);
		} else {
			m_AppleExtensions.RestoreTransactions (OnTransactionsRestored);
		}
	}

	/// <summary>
	/// index is a position in controller.products.all, not in _items_name, and an index outside
	/// that array's bounds throws.
	/// </summary>
	public void ClickBuy (int index)
	{
		m_Controller.InitiatePurchase (m_Controller.products.all [index]);
	}

	//////////////////////////
	// Update
	//////////////////////////
	public void Initialize () {


		
	}

	/// <summary>
	/// Polls each frame until the price list is as long as the catalog (seven entries). It then
	/// copies the prices in list order into price_1 to price_7 and saves them, only once.
	/// </summary>
	void Update(){
		if(Items_prices.Count == _items_name.Count && !storedPrices){
			storedPrices = true;

			Singleton<LocalizationManager>.Instance.price_1 = Items_prices[0];
			Singleton<LocalizationManager>.Instance.price_2 = Items_prices[1];
			Singleton<LocalizationManager>.Instance.price_3 = Items_prices[2];
			Singleton<LocalizationManager>.Instance.price_4 = Items_prices[3];
			Singleton<LocalizationManager>.Instance.price_5 = Items_prices[4];
			Singleton<LocalizationManager>.Instance.price_6 = Items_prices[5];
			Singleton<LocalizationManager>.Instance.price_7 = Items_prices[6];

			Singleton<LocalizationManager>.Instance.SavePrices();
		}
	}
}
