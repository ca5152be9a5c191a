/*
 * Holds product id strings as statics and, for each instance, a location number that
 * getCurrentLocId returns and a menu-loading flag that setMenuLoadingStatus sets.
 */
using UnityEngine;

public class LvlManagerSharpScript : MonoBehaviour {

	public static string world2Id="world2";
	public static string ghostId="ghost";
	public static string ghostX5Id="ghost_x5";
	public static string thankId="thank";
	public static string removeAdId="remove_ad";

	public int currentLocId=1;
	bool menuLoading=true;

	public int getCurrentLocId()
	{
		return currentLocId;
	}

	public void setMenuLoadingStatus(bool status)
	{
		menuLoading=status;
	}

}
