/*
 * Draws a full-screen label whose font size grows from 10 to 200 over loopTime seconds, fading as
 * it grows, then restarts.
 */
using UnityEngine;

public class TextCreator : MonoBehaviour {
	
	public GUISkin skin;
	private GUIStyle style;

	private int minSize=10;
	private int maxSize=200;
	private float loopTime=1.0f;
	
	private int size=10;
	private float realSize=10;
	
	// Use this for initialization
	void Start () {
		style=skin.label;
		size=minSize;
		realSize=minSize;
	}
	
	void FixedUpdate () {
		// (200-10)/1 gives 190 size units per second.
		float v=(maxSize-minSize)/loopTime;
		float currV=v*Time.deltaTime;
		realSize+=currV;
		size=(int)realSize;
		if(size>maxSize)
		{			
			size=minSize;
			realSize=minSize;			
		}
	}
	
	void OnGUI()
	{
		style.fontSize=size;
		Color newColor=style.normal.textColor;
		// At realSize 100, the alpha factor is (200-100)/200 = 0.5 of the skin colour's alpha.
		float f=(maxSize-realSize)/maxSize;
		newColor.a=f*newColor.a;
		GUIStyle newStyle = new GUIStyle(style);
		newStyle.normal.textColor=newColor;
		GUI.Label(new Rect(0,0,Screen.width,Screen.height),"в\u0098…", newStyle);
	}
	
}
