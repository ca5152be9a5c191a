/*
 * Covers the screen in black at an alpha that Update moves toward a shared static target by
 * deltaTime / speedModule each frame. fadeIn sets the target to 1 and fadeOut sets it to 0, and
 * each instance starts fully black.
 */
using UnityEngine;

public class FadeScript : MonoBehaviour {

	public static float speedModule=1.0f;
	public static Texture2D blackTexture=new Texture2D { name="black" };

	static float targetAlpha=0;
	float alpha=1;

	public static void fadeIn()
	{
		targetAlpha=1;
	}

	public static void fadeOut()
	{
		targetAlpha=0;
	}

	void Update()
	{
		float step=Time.deltaTime/speedModule;
		if(alpha<targetAlpha) alpha=System.Math.Min(targetAlpha, alpha+step);
		else alpha=System.Math.Max(targetAlpha, alpha-step);
	}

	void OnGUI()
	{
		// At alpha 0 nothing is drawn.
		if(alpha<=0) return;
		GUI.color=new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
		GUI.color=new Color(1, 1, 1, 1);
	}

}
