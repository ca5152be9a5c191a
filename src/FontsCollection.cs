/*
 * Holds one shared GUISkin whose label style the message screens draw with.
 */
using UnityEngine;

public class FontsCollection {

	public static GUISkin screenTextHalfSizeCenter=new GUISkin();

}
