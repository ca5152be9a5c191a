/*
 * Wraps Google Play in-app billing: Start registers the singleton and initialises billing, and the
 * store counts as available only after the billing-supported callback reports true. isStoreAvaible
 * re-initialises when no initialisation is pending, and tryToPurchaseItem buys only once the store
 * is available. Success, cancel and failure go to StoreGooglePlayCamera when the scene named
 * store_googleplay is loaded, otherwise to InGameMenuScript. Restore and refund results are only
 * logged.
 */
using UnityEngine;

public class GooglePlayIABWrapper : MonoBehaviour {

	public static GooglePlayIABWrapper singleton=null;
	/// <summary>
	/// storeDataInitiated is set only by a supported billing callback; initRequest marks an
	/// initialisation in progress, so repeated availability checks don't restart it.
	/// </summary>
	bool storeDataInitiated=false;
	string item;
	bool initRequest=false;

	void OnEnable()
	{
		IABAndroidManager.billingSupportedEvent += billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent += purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent += purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailedEvent;
	}
	
	
	void OnDisable()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupportedEvent;
		IABAndroidManager.purchaseSignatureVerifiedEvent -= purchaseSignatureVerifiedEvent;
		IABAndroidManager.purchaseSucceededEvent  -= purchaseSucceededEvent;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelledEvent;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefundedEvent;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailedEvent;
		IABAndroidManager.transactionsRestoredEvent -=transactionsRestoredEvent;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailedEvent;		
	}
	
	// Use this for initialization
	public void Start () {

		singleton=this;		
		initData();
	}
	void initData()
	{	
		initRequest=true;
		string publicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
		IABAndroid.init(publicKey);
	}	
	
	/// <summary>
	/// Only starts a restore; its outcome reaches transactionsRestoredEvent or
	/// transactionRestoreFailedEvent, which just log.
	/// </summary>
	public void checkRestoredContent()
	{
		IABAndroid.restoreTransactions();
	}

	public void tryToPurchaseItem(string item)
	{
		this.item=item;
		if(!isStoreAvaible()) return;		
		IABAndroid.purchaseProduct(item);
	}
		
	
	void purchaseSucceededEvent (string productId) {
		Debug.Log("purchaseSucceededEvent: " + productId);
		// The store scene receives the product id, while the in-game menu is notified without one.
		if(Application.loadedLevelName=="store_googleplay") 
			StoreGooglePlayCamera.singleton.purchaseSuccessful(productId);
		else
		{
			InGameMenuScript.singleton.purchaseSuccessful();
		}
	}
	void purchaseCancelledEvent (string productId) {
		Debug.Log("purchaseCancelledEvent: " + productId);
		if(Application.loadedLevelName=="store_googleplay") 
			StoreGooglePlayCamera.singleton.purchaseCancelled("internal error");
		else InGameMenuScript.singleton.purchaseFailed("store is unavaible");
	}

	/// <summary>
	/// Failure is handled the same way as cancellation, with the same messages.
	/// </summary>
	void purchaseFailedEvent (string productId) {
		Debug.Log("purchaseFailedEvent: " + productId);
		if(Application.loadedLevelName=="store_googleplay") 
			StoreGooglePlayCamera.singleton.purchaseCancelled("internal error");
		else InGameMenuScript.singleton.purchaseFailed("store is unavaible");
	}

	public bool isStoreAvaible()
	{
		// Returns false until billing is confirmed, and re-initialises only when no initialisation
		// is pending.
		if(!storeDataInitiated)
		{
			if(!initRequest) initData();
			return false;
		}
		return true;
	}
	
	
	bool checkInternetConnection()
	{
		if(Application.internetReachability==NetworkReachability.NotReachable) return true;
		return false;
	}
	
	void billingSupportedEvent (bool isSupported) {
		// Unsupported billing leaves the store unavailable but clears the pending flag, so the
		// next availability check initialises again.
		if( isSupported ) storeDataInitiated=true;		
		initRequest=false;
		Debug.Log("billingSupportedEvent: " + isSupported);
	}

	void purchaseSignatureVerifiedEvent (string signedData, string signature) {
		Debug.Log("purchaseSignatureVerifiedEvent. signedData: " + signedData + ", signature: " + signature);
		// Also clears the pending flag, so an availability check before billing is confirmed would
		// initialise again.
		initRequest=false;
	}
	
	void purchaseRefundedEvent (string productId) {
		Debug.Log("purchaseRefundedEvent: " + productId);
	}
	
	void transactionsRestoredEvent () {
		Debug.Log("transactionsRestoredEvent");
	}
	
	void transactionRestoreFailedEvent (string error) {
		Debug.Log("transactionRestoreFailedEvent: " + error);
	}
	
}
