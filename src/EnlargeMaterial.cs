/*
 * Zooms this renderer's texture toward targetPoint while unpaused, with scale growing 0.2 per
 * second.
 */
using UnityEngine;

public class EnlargeMaterial : MonoBehaviour {
	
	public Vector2 targetPoint;
	float scaleSpeed=0.2f;
	float scale=1.0f;
	
	bool pause=true;
	
	public void StartEnlarge()
	{
		pause=false;
	}
	
	public void PauseEnlarge()
	{
		pause=true;
	}

	void Update () {
		if(pause) return;
		scale+=Time.deltaTime*scaleSpeed;
		
		float f=1.0f/scale;
		renderer.material.mainTextureScale=new Vector2(f,f);

		// With scale 2, tiling is 0.5; targetPoint (0,0) gives offset 0.25 (centre half), and
		// (1,1) gives 0.5 (upper-right half).
		f=0.5f-0.5f/scale;
		renderer.material.mainTextureOffset=new Vector2(f+f*targetPoint.x, f+f*targetPoint.y);
	}


}
