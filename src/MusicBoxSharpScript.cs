/*
 * Keeps one persistent music player across scenes: the first instance survives scene loads, and
 * later copies destroy themselves in Awake. Static turnXMusic methods set originalVolume to that
 * track's configured level and switch clips only when the clip changes. Every frame, Update
 * reapplies originalVolume times the stored music volume, or zero when music is off. The first
 * Update also tells the level manager on the same object that menu loading is over.
 */
using UnityEngine;
using System.Collections;

public class MusicBoxSharpScript : MonoBehaviour {

    static MusicBoxSharpScript instance = null;

    public AudioClip menuClip;
    public AudioClip loc0Clip;
	public AudioClip loc1Clip;
	public AudioClip loc2Clip;
	public AudioClip loc3Clip;
	public AudioClip comics1Clip;
	
	public float menuVolume=1.0f;
	public float loc0Volume=1.0f;
	public float loc1Volume=1.0f;	
	public float loc2Volume=1.0f;	
	public float loc3Volume=1.0f;	
	public float comics1Volume=1.0f;	
		
	/// <summary>
	/// limitVolume holds menuVolume as read in Awake and is what volumeOn restores; originalVolume
	/// is the current track's level before the player's music volume is applied.
	/// </summary>
	float limitVolume=1.0f;
	float originalVolume=1.0f;	
	
	LvlManagerSharpScript lvlManager;
	
	bool contentLoaded=false;
	bool volumeLocked=false;
	
	public static void Play(AudioClip clip)
	{
		instance.gameObject.audio.clip = clip;
		instance.gameObject.audio.Play();
	}


	/// <summary>
	/// For example, loc1Volume 0.6 with a music volume of 0.5 gives an audio volume of 0.3.
	/// </summary>
	void Update()
	{
		if(!volumeLocked)
		{
            if(!gameStateStore.isMusic()) 
            {
                instance.gameObject.audio.volume=0;
            }
            else
            {
                instance.gameObject.audio.volume=originalVolume*gameStateStore.musicVolume;
            }
		}
		
		if(contentLoaded==false) 
		{
			contentLoaded=true;
			lvlManager.setMenuLoadingStatus(false);
		}
	}


	public void refreshVolumeFactor()
	{
        if (audio.volume != originalVolume * gameStateStore.musicVolume)
        {
            audio.volume = originalVolume * gameStateStore.musicVolume;
        }
	}

	public void volumeOn()
	{
		originalVolume=limitVolume;
		audio.volume = originalVolume*gameStateStore.musicVolume;
	}
	
	/// <summary>
	/// Only zeros originalVolume, so any later turnXMusic call sets a track level again and the
	/// music becomes audible.
	/// </summary>
	public void volumeOff()
	{
		originalVolume=0;
		audio.volume=0;
	}



	/// <summary>
	/// All work happens before the single yield, so the clip changes in the frame the coroutine
	/// starts; an unchanged clip is left playing.
	/// </summary>
	public IEnumerator switchClip(AudioClip clip)
	{
		
		if(instance.gameObject.audio.clip!=clip)
		{
			volumeLocked=true;
			
			if(!gameStateStore.isMusic()) 
			{
				instance.gameObject.audio.volume=0;
			}
			
			instance.gameObject.audio.clip = clip;
			instance.gameObject.audio.Play();
			
			volumeLocked=false;
			
			if(!gameStateStore.isMusic()) 
			{
				instance.gameObject.audio.volume=0;
			}
			else
			{
				instance.gameObject.audio.volume=originalVolume*gameStateStore.musicVolume;
			}
		}

		yield return 0;
		
	}
	
	
	public void switchClipFast(AudioClip clip)
	{
		if(instance.gameObject.audio.clip==clip) 
			return;
		
		instance.gameObject.audio.Stop();
		instance.gameObject.audio.clip = clip;
		instance.gameObject.audio.Play();
		
		if(!gameStateStore.isMusic()) 
		{
			instance.gameObject.audio.volume=0;
		}
		else
		{
			instance.gameObject.audio.volume=originalVolume*gameStateStore.musicVolume;
		}
		
	}
	

	public static void turnLoc0Music()
	{
		instance.originalVolume=instance.loc0Volume;
		instance.switchClipFast(getSingleton().loc0Clip);
	}
	
	public static void turnLoc1Music()
	{

		instance.originalVolume=instance.loc1Volume;
		instance.switchClipFast(getSingleton().loc1Clip);
	}
	
	public static void turnLoc2Music()
	{

		instance.originalVolume=instance.loc2Volume;
		instance.switchClipFast(getSingleton().loc2Clip);
	}
	
	public static void turnLoc3Music()
	{

		instance.originalVolume=instance.loc3Volume;
		instance.switchClipFast(getSingleton().loc3Clip);
	}
	
	public static void turnComics1Music()
	{
		instance.originalVolume=instance.comics1Volume;		
		instance.switchClipFast(getSingleton().comics1Clip);
	}
	

	public static void turnMenuMusic()
	{		
		instance.originalVolume=instance.menuVolume;		
		instance.switchClipFast(getSingleton().menuClip);
	}
	
	/// <summary>
	/// Unlike switchClipFast, this restarts the menu clip even if it is already playing and ignores
	/// the music-off setting, though Update zeros the volume next frame when music is off.
	/// </summary>
	public static void turnMenuMusicSimpe()
	{		
		instance.originalVolume=instance.menuVolume;
		instance.gameObject.audio.volume=instance.originalVolume*gameStateStore.musicVolume;
		instance.gameObject.audio.clip = getSingleton().menuClip;
		instance.gameObject.audio.Play();
	}
	
	void Awake(){
		
		DontDestroyOnLoad (transform.gameObject);		
		
		if (instance == null) {
			instance = this;
		} 
		
		// Duplicates return before initialising volumes, so only the surviving instance runs that
		// setup.
		if (getSingleton () != this) {
			DestroyImmediate(gameObject);
			return;
		}
		
		gameStateStore.initVolumes();
		
		limitVolume=instance.menuVolume;
		
		lvlManager=(LvlManagerSharpScript)gameObject.GetComponent("LvlManagerSharpScript");
	}
	
	public static MusicBoxSharpScript getSingleton()
	{
		return instance;
	}
	
}
