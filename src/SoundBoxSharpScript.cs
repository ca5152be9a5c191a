/*
 * Plays one clip at a time by index at the stored sound volume. It does nothing when sound is off,
 * there is no AudioSource, or the index is past the end of clips.
 */
using UnityEngine;

public class SoundBoxSharpScript : MonoBehaviour {

	public AudioClip[] clips;
	

	public void Play(int track)
	{

		if(!gameStateStore.isSound()) 
		{
			return;
		}

		if (audio == null) {
			return;
		}
		
		if (track > clips.Length-1) {
			return;
		}
		
		audio.volume = gameStateStore.soundVolume; 
		audio.clip = clips [track];
		audio.Play ();		
	}
	
	public void Stop()
	{
		if (audio == null) {
			return;
		}		
		audio.Stop ();		
	}
	
}
