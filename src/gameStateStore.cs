/*
 * Reads the music and sound switches and volumes from PlayerPrefs. A switch counts as on unless
 * its saved value is 0, and the volumes stay 1 until initVolumes loads them.
 */
using UnityEngine;

public class gameStateStore {

	public static float musicVolume=1.0f;
	public static float soundVolume=1.0f;

	public static bool isMusic()
	{
		return PlayerPrefs.GetInt("music", 1)!=0;
	}

	public static bool isSound()
	{
		return PlayerPrefs.GetInt("sound", 1)!=0;
	}

	public static void initVolumes()
	{
		musicVolume=PlayerPrefs.GetFloat("musicVolume", 1.0f);
		soundVolume=PlayerPrefs.GetFloat("soundVolume", 1.0f);
	}

}
