using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;

/// <summary>
/// Sells three non-consumable guns; ownership is kept in PlayerPrefs keys gun1 to gun3 set to 1.
/// </summary>
public class Purchaser : MonoBehaviour,IStoreListener
{
	public static string kGun1 = "com.galvomex.dragonsky.gun1";
	public static string kGun2 = "com.galvomex.dragonsky.gun2";
	public static string kGun3 = "com.galvomex.dragonsky.gun3";


	public GameObject gun1;
	public GameObject gun2;
	public GameObject gun3;

	public Button[] buyButtons;

	/// <summary>
	/// Static, so the store connection is shared by every Purchaser and survives scene loads;
	/// Initialize only connects while it is null.
	/// </summary>
	static IStoreController m_StoreController;          // The Unity Purchasing system.
	static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.	
		
	int ReTryCount = 0;


	// Use this for initialization
	void Start () {
		ReTryCount = 0;
		Initialize ();
	}

	public void Initialize(){
		if (m_StoreController == null) {
			// If we haven't set up the Unity Purchasing reference
			InitializePurchasing ();
		}
	}

	public void DisableButtonsForBoughtGuns (){
		// Button i matches key "gun"+(i+1), so buyButtons needs at least three entries in gun
		// order.
		for (int i = 0; i < 3; i++) {
			if (PlayerPrefs.GetInt ("gun" + (i+1)) == 1) {
				buyButtons [i].interactable = false;
			}
		}
	}

	/// <summary>
	/// Returns early when already connected, so opening the shop repeatedly does not rebuild the
	/// product list.
	/// </summary>
	public void InitializePurchasing() 
	{
		
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		builder.Configure<ISamsungAppsConfiguration>().SetMode(SamsungAppsMode.Production);

		// Add our purchasable product
		builder.AddProduct(kGun1, ProductType.NonConsumable);
		builder.AddProduct(kGun2, ProductType.NonConsumable);
		builder.AddProduct(kGun3, ProductType.NonConsumable);		

		// Completes asynchronously: IsInitialized stays false until OnInitialized stores both
		// references.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void BuyGun1()
	{
		// Reset per press so each purchase gets its own three attempts.
		ReTryCount = 0;
		BuyProductID(kGun1);
	}

	public void BuyGun2()
	{
		ReTryCount = 0;
		BuyProductID(kGun2);
	}

	public void BuyGun3()
	{
		ReTryCount = 0;
		BuyProductID(kGun3);
	}

	private void BuyProductID(string productId)
	{
		// Counted before the check: attempts 1 and 2 retry after 0.4 s each, and attempt 3 reports
		// failure about 0.8 s after the press.
		ReTryCount++;
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			BuyProductIDInternal (productId);
		}else if (ReTryCount < 3){
			
			Initialize ();

			StartCoroutine(BuyProductIDAgainAfterXSN (0.4f, productId));
		}else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
			MessageManager.current.ShowMessage5sn ("Purchasing Failed!.");
		}
	}

	System.Collections.IEnumerator BuyProductIDAgainAfterXSN(float sn,string productId){
		// WaitForSeconds runs on scaled time, so the retry waits while Time.timeScale is 0.
		yield return new WaitForSeconds (sn);
		BuyProductID (productId);
	}

	void BuyProductIDInternal(string productId){
		// ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
		Product product = m_StoreController.products.WithID(productId);

		// If the look up found a product for this device's store and that product is ready to be sold ... 
		if (product != null && product.availableToPurchase)
		{
			Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
			// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
			m_StoreController.InitiatePurchase(product);
		}
		// Otherwise ...
		else
		{
			// ... report the product look-up failure situation  
			Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			MessageManager.current.ShowMessage5sn ("not found or not available");
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
	// Apple currently requires explicit purchase restoration for IAP conforming to App Store Review Guideline 3.1.1.
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result)=> {
				Debug.Log ("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");;
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}


	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// Only logged; a later buy attempt calls Initialize again, since the controller is still null.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	/// <summary>
	/// Also runs for restored transactions. Complete is returned for every id, including
	/// unrecognized ones, so the store will not deliver them again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// Ordinal comparison: ids must match exactly, including case.
		if (String.Equals(args.purchasedProduct.definition.id, kGun1, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			this.BoughtGun1 ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kGun2, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			this.BoughtGun2 ();
		}
		else if (String.Equals(args.purchasedProduct.definition.id, kGun3, StringComparison.Ordinal))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			this.BoughtGun3 ();
		}else{
			// The product is not relevant for the game's functionality
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		
		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// Also reached when the user cancels; the message shown does not distinguish the reason.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		MessageManager.current.ShowMessage5sn ("Purchasing Cancelled");
	}

	/// <summary>
	/// Unlocks the gun now and persists the flag that later disables its buy button; calling it
	/// again is harmless.
	/// </summary>
	public void BoughtGun1 (){	
		gun1.SetActive (true);
		PlayerPrefs.SetInt ("gun1", 1);

		MessageManager.current.ShowMessage5sn ("Bullet Gun Added!");
	}

	public void BoughtGun2 (){
		gun2.SetActive (true);
		PlayerPrefs.SetInt ("gun2", 1);

		MessageManager.current.ShowMessage5sn ("Green Explosion Gun Added!");
	}

	public void BoughtGun3 (){
		gun3.SetActive (true);
		PlayerPrefs.SetInt ("gun3", 1);

		MessageManager.current.ShowMessage5sn ("Fire Gun Added!");
	}

}
