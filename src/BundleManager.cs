/*
 * Opens the texture bundle at bundlePath during Awake and makes the instance the static singleton.
 */
using UnityEngine;

public class BundleManager : MonoBehaviour {

	public static BundleManager singleton=null;

	public string bundlePath;
	public AssetBundle TexBundle;

	void Awake()
	{
		singleton=this;
		TexBundle=AssetBundle.CreateFromFile(bundlePath);
	}

}
