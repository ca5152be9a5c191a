/*
 * Plays a comic as a series of frame objects: this object glides at constant speed from frame to
 * frame, and the main camera copies its x and y every physics step. Each arrival restarts a timer
 * that auto-advances after autoScrollTime seconds, while the Next and Skip buttons drawn in OnGUI
 * advance or end early. Advancing pauses the old frame's zoom and optional shake, starts the new
 * one's, and plays its sound after a per-frame delay. After the last frame, or on Skip, it fades
 * and loads the current location's first level.
 */
using System;
using UnityEngine;
using System.Collections;

public class ComicsExplorer : MonoBehaviour {	
	
	public float vModule=2.0f;
	Vector3 v=Vector3.zero;
	Vector3 dst=Vector3.zero;
	float autoScrollTime=3.7f;
	
	WorldButton next;
	public GameObject nextGizmo;
	
	WorldButton skip;
	public GameObject skipGizmo;
	
	public GameObject[] comicsArr;
	public AudioClip[] soundArr;
	public AudioClip skipComicsSound;
	/// <summary>
	/// Indexed in parallel with comicsArr and soundArr, so each needs at least as many entries as
	/// comicsArr; a zero delay plays at once.
	/// </summary>
	public float[] frameSoundDelayArr;
	Camera cameraLink;
	int comicsIndex=0;	
	bool finished=false;
	
	/// <summary>
	/// True while resting on a frame and false while travelling; auto-advance waits for it to be
	/// true.
	/// </summary>
	bool frameScrolled=true;
	
	float lastScrollTime=0;
	float lastBannerHideTime=0;	
	LvlManagerSharpScript lvlManager;
	
	
	// Use this for initialization
	void Start () {		
		lvlManager=(LvlManagerSharpScript)gameObject.GetComponent("LvlManagerSharpScript");
		
		cameraLink = Camera.mainCamera;
		transform.position = new Vector3 (comicsArr [comicsIndex].transform.position.x, comicsArr [comicsIndex].transform.position.y, transform.position.z);
		
		GameObject go = GameObject.Find ("GestureHandler_Click");
		GestureHandler_Click_Script gh = (GestureHandler_Click_Script)go.GetComponent ("GestureHandler_Click_Script");
		gh.Clicked += new GestureHandler_Click_Script.ClickDelegate (Clicked);
		
		MusicBoxSharpScript.turnComics1Music();
		
		PlayFrameSoundWithDelay(0);
		
		// Every frame must carry EnlargeMaterial, since it is used without a null check;
		// ShakeObject is optional.
		EnlargeMaterial em=comicsArr[comicsIndex].GetComponent("EnlargeMaterial") as EnlargeMaterial;
		em.StartEnlarge();
		ShakeObject so=comicsArr[comicsIndex].GetComponent("ShakeObject") as ShakeObject;
		if(so!=null) so.StartShake();
		
		FadeScript.fadeOut();
		
		lastScrollTime=Time.time;
		
		next=new WorldButton(nextGizmo, new Rect(0,0,nextGizmo.transform.lossyScale.x, nextGizmo.transform.lossyScale.y), new GUIStyle(FontsCollection.screenTextHalfSizeCenter.label),true);	
		next.hide(true);	
		next.text="Next";
		
		skip=new WorldButton(skipGizmo, new Rect(0,0,skipGizmo.transform.lossyScale.x, skipGizmo.transform.lossyScale.y), new GUIStyle(FontsCollection.screenTextHalfSizeCenter.label),true);	
		skip.hide(true);	
		skip.text="Skip";	
	}
	
	private IEnumerator playWithDelay (float delay)
	{
		yield return new WaitForSeconds(delay);
		// The sound setting is read when the delay ends, not when the sound was scheduled.
		if(gameStateStore.isSound()) audio.Play();
	}
	
	void PlayFrameSoundWithDelay(int index)
	{
		audio.clip=soundArr[index];
		float delay=frameSoundDelayArr[index];
		if(delay==0)
		{
			if(gameStateStore.isSound()) audio.Play();
		}
		else
		{			
			StartCoroutine(playWithDelay(delay));
		}
	}
	
	void OnGUI()
	{
		AdViewer.hideBanner();	
		// Throttles the Android banner hide to one call per 1.5 seconds, while AdViewer is hidden
		// on every GUI pass.
		if(Time.time-lastBannerHideTime>1.5f)
		{
			lastBannerHideTime=Time.time;
			AdManagerAndroid.singleton.hideBanner();
		}
		
		next.hide(true);
		skip.hide(true);
		
		if(!finished)
		{
			if(skip.check())
			{		
				audio.clip=skipComicsSound;
				if(gameStateStore.isSound()) audio.Play();
				finish();
			}
		}
		
		// Checked again because Skip may have just finished the comic in this same pass.
		if(!finished)
		{
			if(next.check())
			{		
				audio.clip=skipComicsSound;
				if(gameStateStore.isSound()) audio.Play();
				scroll();
			}
		}
		
	}
	
	
	void FixedUpdate()
	{
		// For example, settling on a frame at 10 s advances at the first physics step after 13.7
		// s.
		if(Time.time-lastScrollTime>autoScrollTime&&frameScrolled) scroll();
		// Moves while more than 1 unit from dst; once within it, it snaps to the frame's x and y
		// and keeps its own z.
		if((dst-transform.position).magnitude>1.0f)
		{
			transform.position+=v*Time.fixedDeltaTime;
		}
		else
		{
			transform.position = new Vector3 (comicsArr [comicsIndex].transform.position.x, comicsArr [comicsIndex].transform.position.y, transform.position.z);
			if(frameScrolled==false)
			{
				frameScrolled=true;	
				lastScrollTime=Time.time;				
			}
		}
		
		cameraLink.transform.position=new Vector3(transform.position.x, transform.position.y, cameraLink.transform.position.z);
	}
	
	void scroll()
	{
		if(finished) return;
		
		EnlargeMaterial em=comicsArr[comicsIndex].GetComponent("EnlargeMaterial") as EnlargeMaterial;
		em.PauseEnlarge();
		ShakeObject so=comicsArr[comicsIndex].GetComponent("ShakeObject") as ShakeObject;
		if(so!=null) so.PauseShake();
		
		comicsIndex++;
		// Stepping the index back keeps it valid for the snapping in FixedUpdate after the last
		// frame.
		if(comicsIndex==comicsArr.Length) 
		{
			comicsIndex--;
			finish();
			return;
		}
		
		em=comicsArr[comicsIndex].GetComponent("EnlargeMaterial") as EnlargeMaterial;
		em.StartEnlarge();
		so=comicsArr[comicsIndex].GetComponent("ShakeObject") as ShakeObject;
		if(so!=null) so.StartShake();
		
		dst= comicsArr [comicsIndex].transform.position;
		// Velocity has length vModule units per second; a frame 10 units away at vModule 2 is
		// within 1 unit after about 4.5 s.
		v = dst - transform.position;
		v.Normalize ();
		v *= vModule;
		
		PlayFrameSoundWithDelay(comicsIndex);
		
		frameScrolled=false;
	}
	
	//завершает просмотр
	void finish()
	{
		// Setting finished first stops scroll and both buttons. The scene loads after
		// FadeScript.speedModule seconds, and a location id other than 1 to 3 loads nothing.
		finished=true;
		FadeScript.fadeIn();
		if(lvlManager.getCurrentLocId()==1)StartCoroutine(loadLevelWithDelay("lvl_1_1_1", FadeScript.speedModule));
		else if(lvlManager.getCurrentLocId()==2)StartCoroutine(loadLevelWithDelay("lvl_2_2_1", FadeScript.speedModule));
		else if(lvlManager.getCurrentLocId()==3)StartCoroutine(loadLevelWithDelay("lvl_3_3_1", FadeScript.speedModule));
	}
	
	
	void Clicked(Vector2 point)
	{	
	}
	
	private IEnumerator loadLevelWithDelay (string sceneName, float delay)
	{
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(sceneName);
	}	

}
