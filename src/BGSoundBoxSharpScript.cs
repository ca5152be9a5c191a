using UnityEngine;

public class BGSoundBoxSharpScript : MonoBehaviour {

	static BGSoundBoxSharpScript singleton=null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The first instance survives scene loads; any later copy destroys itself, so only one plays.
	/// </summary>
	void Awake(){
		
		DontDestroyOnLoad (transform.gameObject);
		
		if (singleton == null) {
			singleton = this;
		} 
		
		if (getSingleton () != this) {
			Destroy (gameObject);
		}
		
	}
	
	public static BGSoundBoxSharpScript getSingleton()
	{
		return singleton;
	}
	
}
