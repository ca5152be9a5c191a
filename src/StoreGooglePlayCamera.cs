/*
 * Shows the latest Google Play purchase text, such as "world2 purchased", as a label across the
 * top quarter of the screen. Awake makes this instance the static singleton.
 */
using UnityEngine;

public class StoreGooglePlayCamera : MonoBehaviour {

	public static StoreGooglePlayCamera singleton=null;

	string message="";

	void Awake()
	{
		singleton=this;
	}

	public void purchaseSuccessful(string productId)
	{
		message=productId+" purchased";
	}

	public void purchaseCancelled(string reason)
	{
		message=reason;
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height/4), message, FontsCollection.screenTextHalfSizeCenter.label);
	}

}
