/*
 * Drives the game through Program's text commands, then checks the stub world: positions, clips,
 * volumes, what GUI drew and what was logged. Each test's constructor resets the static engine,
 * sets both stores to unpaid and captures console output. As a result, every test starts from an
 * empty world at time 0.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: the tests take it in turn.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// Console output lands here, including Debug.Log lines, Program's error lines and printed call
	/// results, which some tests search.
	/// </summary>
	StringWriter log = new StringWriter();

	public GameTests() {
		Engine.Reset();
		AmazonIAP.paid = IABAndroid.paid = false;
		Console.SetOut(log);
	}

	static void run(params string[] commands) {
		foreach (string c in commands) Program.command(c);
	}

	static float x(string name) {
		return GameObject.Find(name).transform.position.x;
	}

	static string shown() {
		// Each item prints through Drawn.ToString, which puts label text in quotes, so tests
		// search for quoted messages.
		return string.Join("\n", GUI.drawn);
	}

	[Fact]
	public void comicsMovesOnByItselfAndSkipLeadsToTheFirstLevelAfterTheFade() {
		run("load comics", "wait 5");
		// "wait 5" is 250 frames. The frames sit at x 0, 3 and 6, so x 3 means the camera is on
		// the second frame.
		Assert.Equal(3, x("camera"), 0.2);
		Vector2 zoom = GameObject.Find("frame 2").renderer.material.mainTextureScale;
		Assert.InRange(zoom.x, 0.5f, 0.95f);
		Assert.Equal("frame 2 sound", GameObject.Find("comics").audio.clip.name);
		// The point 112 across and 432 down is the skip gizmo's spot: 400 - 6 * 48.
		run("click 112 432", "wait 0.9");
		Assert.Equal("comics", Application.loadedLevelName);
		// Just after the skip the level is still comics, and the only drawn texture, the fade, is
		// nearly opaque.
		Assert.InRange(GUI.drawn.Single(d => d.kind == "Texture").alpha, 0.8f, 1);
		run("wait 0.2");
		Assert.Equal("lvl_1_1_1", Application.loadedLevelName);
	}

	[Fact]
	public void nextMovesOnOnlyWhenClickedAndEndsTheComicsOnTheLastFrame() {
		// The point 300, 100 misses both gizmos, so the camera stays on the first frame.
		run("pref sound 0", "load comics", "click 300 100", "wait 1");
		Assert.Equal(0, x("camera"), 0.01);
		// The point 688 across is the next gizmo: 400 + 6 * 48.
		run("click 688 432", "wait 1.5");
		Assert.Equal(3, x("camera"), 0.2);
		Assert.False(GameObject.Find("comics").audio.isPlaying);
		run("click 688 432", "wait 1.5", "click 688 432", "wait 1.1");
		Assert.Equal("lvl_1_1_1", Application.loadedLevelName);
	}

	[Fact]
	public void musicSwitchesAtItsVolumeTimesThePlayersAndStaysSilentWhileMusicIsOff() {
		run("pref musicVolume 0.5", "load menu", "wait 0.1");
		AudioSource music = GameObject.Find("music box").audio;
		Assert.Equal("menu music", music.clip.name);
		Assert.True(music.isPlaying);
		run("call MusicBoxSharpScript turnLoc2Music", "wait 0.1");
		Assert.Equal("location 2 music", music.clip.name);
		// 0.3 is the location's volume of 0.6 times the saved music volume of 0.5.
		Assert.Equal(0.3f, music.volume, 0.001);
		run("call MusicBoxSharpScript volumeOff", "wait 0.1");
		Assert.Equal(0, music.volume);
		run("call MusicBoxSharpScript volumeOn", "pref music 0", "call MusicBoxSharpScript turnMenuMusic");
		Assert.Equal(0, music.volume);
		run("call MusicBoxSharpScript turnLoc0Music");
		Assert.Equal("location 0 music", music.clip.name);
	}

	[Fact]
	public void soundBoxPlaysOnlyTracksInRangeWhileSoundIsOn() {
		// Track 7 is past the three clips the menu gives the sound box.
		run("pref soundVolume 0.4", "load menu", "call SoundBoxSharpScript Play 7");
		AudioSource sound = GameObject.Find("sound box").audio;
		Assert.False(sound.isPlaying);
		run("call SoundBoxSharpScript Play 1");
		Assert.Equal("coin", sound.clip.name);
		Assert.Equal(0.4f, sound.volume, 0.001);
		run("call SoundBoxSharpScript Stop", "pref sound 0", "call SoundBoxSharpScript Play 0");
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void reloadingTheMenuKeepsOneMusicBoxAndOneBackgroundSound() {
		run("load menu", "wait 0.1", "load menu", "wait 0.1");
		Assert.Single(Engine.objects, o => o.name == "music box");
		Assert.Single(Engine.objects, o => o.name == "background sound");
	}

	[Fact]
	public void unpaidPurchaseShowsItsFailureOnEachScreen() {
		run("load store_amazone", "call AmazonIAPWrapper tryToPurchaseItem world2", "wait 0.1");
		Assert.Contains("\"internal error\"", shown());
		run("load store_googleplay", "call GooglePlayIABWrapper tryToPurchaseItem world2", "wait 0.1");
		Assert.Contains("\"internal error\"", shown());
		run("load lvl_1_1_1", "call AmazonIAPWrapper tryToPurchaseItem ghost", "wait 0.1");
		Assert.Contains("\"store is unavaible\"", shown());
		run("load lvl_1_1_1", "call GooglePlayIABWrapper tryToPurchaseItem ghost", "wait 0.1");
		Assert.Contains("\"store is unavaible\"", shown());
		// The item data request fails offline at the start; the next try asks again, and the one after reaches the store.
		Application.internetReachability = NetworkReachability.NotReachable;
		run("load store_amazone");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		run("call AmazonIAPWrapper tryToPurchaseItem world2", "call AmazonIAPWrapper tryToPurchaseItem world2", "wait 0.1");
		Assert.Contains("\"internal error\"", shown());
	}

	[Fact]
	public void paidPurchaseShowsSuccessAndComesBackOnASecondPurchaseOrARestore() {
		AmazonIAP.paid = IABAndroid.paid = true;
		run("load store_amazone", "call AmazonIAPWrapper tryToPurchaseItem thank", "wait 0.1");
		Assert.Contains("\"purchase successful\"", shown());
		run("call AmazonIAPWrapper tryToPurchaseItem thank");
		Assert.Contains("Item already purchased!", log.ToString());
		run("load store_googleplay", "call GooglePlayIABWrapper tryToPurchaseItem thank", "wait 0.1");
		Assert.Contains("\"thank purchased\"", shown());
		run("call GooglePlayIABWrapper checkRestoredContent");
		// The restore replays each bought product before signalling its end, so the log shows them
		// in that order.
		Assert.Contains("purchaseSucceededEvent: thank\ntransactionsRestoredEvent", log.ToString().Replace("\r", ""));
	}

	[Fact]
	public void bundleTexturesLandOnTheMaterialsAndTheListHoldsEachOnce() {
		// These statics survive Engine.Reset, so the test clears them itself.
		LoadTexBundleScript.assArr = null;
		LoadTexBundleScript.i = 0;
		run("load bundle", "wait 0.1");
		Texture2D brick = GameObject.Find("wall").renderer.sharedMaterial.mainTexture;
		Assert.Equal("brick", brick.name);
		Assert.Same(brick, GameObject.Find("floor").renderer.sharedMaterial.mainTexture);
		Assert.Equal("clouds", GameObject.Find("sky").renderer.sharedMaterial.mainTexture.name);
		LoadTexBundleScript all = (LoadTexBundleScript)GameObject.Find("collection").GetComponent("LoadTexBundleScript");
		Assert.Equal(new[] { "brick", "clouds" }, all.arr.Where(t => t != null).Select(t => t.name));
		// Each load opens the bundle anew: eleven loads note 22 distinct textures.
		for (int n = 0; n < 10; n++) run("load bundle");
		Assert.Equal(22, LoadTexBundleScript.i);
	}

	[Fact]
	public void gameCenterScreenSignsInAndGetsBackThePostedScoreAndAchievement() {
		// Each click runs one frame of its own, so the four clicks land in four successive frames.
		run("load gamecenter", "wait 0.1", "click 320 110", "click 320 320", "click 110 110", "click 110 320");
		string said = log.ToString();
		Assert.Contains("player is online", said);
		Assert.Contains("player have 100 scores in you leaderboard id table", said);
		Assert.Contains("achievements: com.dorrorel.ufohotseat.firstwin", said);
	}

	[Fact]
	public void textGrowsFadesAndStartsAgain() {
		// Half a second is 25 frames.
		run("load text", "wait 0.5");
		GUI.Drawn label = GUI.drawn.Single();
		Assert.InRange(label.fontSize, 100, 110);
		Assert.InRange(label.alpha, 0.4f, 0.55f);
		run("wait 0.5");
		Assert.InRange(GUI.drawn.Single().fontSize, 10, 15);
	}
}
