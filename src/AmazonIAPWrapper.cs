/*
 * Wraps Amazon in-app purchasing: Start registers the singleton and requests item data for five
 * SKUs read from LvlManagerSharpScript. The store counts as available only once that request
 * finishes, and tryToPurchaseItem refuses to buy before then. Outcomes go to StoreAmazonCamera
 * when the scene named store_amazone is loaded, otherwise to InGameMenuScript. The success receipt
 * is ignored, so completion always reports the item from the last tryToPurchaseItem call.
 */
using System.Collections.Generic;

using UnityEngine;


public class AmazonIAPWrapper : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so it stays null for any script that reads it before
	/// this component's first Start.
	/// </summary>
	public static AmazonIAPWrapper singleton=null;

	/// <summary>
	/// storeDataInitiated becomes true once an item data response arrives; initRequest is true only
	/// while a request is pending, which stops isStoreAvaible from sending duplicates.
	/// </summary>
	bool storeDataInitiated=false;
	string item;
	bool initRequest=false;

	/// <summary>
	/// Every handler added here is removed in OnDisable, so a disabled wrapper receives no SDK
	/// callbacks.
	/// </summary>
	void OnEnable()
	{
		AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent += purchaseFailedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent += purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent += purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent += onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent += onGetUserIdResponseEvent;
		AmazonIAPManager.itemAlreadyPurchased += itemAlreadyPurchased;
	}

	void OnDisable()
	{
		AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
		AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
		AmazonIAPManager.purchaseFailedEvent -= purchaseFailedEvent;
		AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		AmazonIAPManager.purchaseUpdatesRequestFailedEvent -= purchaseUpdatesRequestFailedEvent;
		AmazonIAPManager.purchaseUpdatesRequestSuccessfulEvent -= purchaseUpdatesRequestSuccessfulEvent;
		AmazonIAPManager.onSdkAvailableEvent -= onSdkAvailableEvent;
		AmazonIAPManager.onGetUserIdResponseEvent -= onGetUserIdResponseEvent;
		AmazonIAPManager.itemAlreadyPurchased -= itemAlreadyPurchased;
	}

	// Use this for initialization
	public void Start () {
		
		singleton=this;		
		initData();
	}
		
	void initData()
	{	
		initRequest=true;		
		string[] skus;
		skus=new string[5];
		skus[0]=LvlManagerSharpScript.world2Id;
		skus[1]=LvlManagerSharpScript.ghostId;
		skus[2]=LvlManagerSharpScript.ghostX5Id;
		skus[3]=LvlManagerSharpScript.thankId;
		skus[4]=LvlManagerSharpScript.removeAdId;
		AmazonIAP.initiateItemDataRequest(skus);
	}
	
	public void tryToPurchaseItem(string item)
	{
		// Stored before the availability check, so even a refused attempt replaces the remembered
		// item that later success callbacks complete.
		this.item=item;
		if(!isStoreAvaible()) return;		
		AmazonIAP.initiatePurchaseRequest(item);		
	}

	void purchaseFailedEvent()
	{
		Debug.Log("Purchased failed! ----->\n");	
		if(Application.loadedLevelName=="store_amazone") 
			StoreAmazonCamera.singleton.purchaseCancelled("internal error");
		else  InGameMenuScript.singleton.purchaseFailed("store is unavaible");
	}
	
	void purchaseSuccessfulEvent (AmazonReceipt receipt) {
		Debug.Log("Purchased success! ----->\n");	
		completeItemPurchase(item);
	}
	
	/// <summary>
	/// An already-owned item is reported exactly like a new successful purchase.
	/// </summary>
	void itemAlreadyPurchased () {
		Debug.Log ("Item already purchased! ----->\n");	
		completeItemPurchase(item);		
	}

	void completeItemPurchase(string item)
	{
		Debug.Log ("Item purchased: "+item+" ---->\n");
		if(Application.loadedLevelName=="store_amazone") 
		{			
			StoreAmazonCamera.singleton.purchaseSuccessful();
		}
		else
		{
			InGameMenuScript.singleton.purchaseSuccessful();
		}
	}

	public bool isStoreAvaible()
	{
		// While data is missing this returns false, and a new request goes out only if none is
		// pending, for example after a failure cleared initRequest.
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
	
	void itemDataRequestFailedEvent () {	
		Debug.Log("----------------------------------------------------------------------------------");
		Debug.Log("itemDataRequestFailedEvent");		
		// Clearing initRequest lets the next isStoreAvaible call retry the request.
		storeDataInitiated=false;
		initRequest=false;
	}
	
	void itemDataRequestFinishedEvent (List<string> unavailableSkus, List<AmazonItem> availableItems) {		
		Debug.Log("----------------------------------------------------------------------------------");
		Debug.Log("itemDataRequestFinishedEvent. unavailable skus: " + unavailableSkus.Count + ", avaiable items: " + availableItems.Count);		
		// The store is marked ready even if every SKU came back unavailable; only the counts are
		// logged.
		storeDataInitiated=true;
		initRequest=false;
	}
	
	void purchaseUpdatesRequestFailedEvent () {
		Debug.Log("purchaseUpdatesRequestFailedEvent");
	}
	
	void purchaseUpdatesRequestSuccessfulEvent (List<string> revokedSkus, List<AmazonReceipt> receipts) {
		Debug.Log("purchaseUpdatesRequestSuccessfulEvent. revoked skus: " + revokedSkus.Count);
		foreach(AmazonReceipt r in receipts)
			Debug.Log(r);
	}
	
	void onSdkAvailableEvent (bool isTestMode) {
		Debug.Log("onSdkAvailableEvent. isTestMode: " + isTestMode);
	}
	
	void onGetUserIdResponseEvent (string userId) {
		Debug.Log("onGetUserIdResponseEvent: " + userId);	
	}
	
}
