/*
 * Shows the latest Amazon store purchase text as a label across the top quarter of the screen.
 * Awake makes this instance the static singleton.
 */
using UnityEngine;

public class StoreAmazonCamera : MonoBehaviour {

	public static StoreAmazonCamera singleton=null;

	string message="";

	void Awake()
	{
		singleton=this;
	}

	public void purchaseSuccessful()
	{
		message="purchase successful";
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
