/*
 * Plays a scene's music: Start fades it in, or plays it at once at the user's volume on the main
 * menu, and FadeOutMusic fades it out before loading another scene. Both directions run in the
 * FadeMusic coroutine, and the fadeIn field picks the branch, so it is set just before each start.
 * A fade-out asked for while a fade-in is still rising is stored in fadeOutOnDeck and sceneOnDeck,
 * and Update starts it later. The GameSettings reference is found by tag in Start, so the fade
 * methods need Start to have run first.
 */
using UnityEngine;
using MasterConstList;
using System.Collections;

public class MusicControl : MonoBehaviour {
	private AudioSource audioSource;
	public AudioClip bossMusic;
	/// <summary>
	/// Playback offsets into the clip. Start indexes them with movement, so movement must be below
	/// cnt.
	/// </summary>
	private float[] startTimes;
	public int cnt;
	public string scene;
	public int movement;
	private bool fadeIn;
	private bool fadeOutOnDeck;
	private string sceneOnDeck;
	private GameSettings gameSettings;

	void Awake () {
		// audioSource must be set here, before Start and before any other script can call
		// UpdateVolume or the fade methods.
		audioSource = (AudioSource)GetComponent("AudioSource");
		fadeOutOnDeck = false;
		if (scene == "Spellbook") {
			startTimes = MasterConstList.SoundConstants.Spellbook_Sound_Times;
			cnt = startTimes.Length;
		} else {
			// The single element is 0, so scenes other than Spellbook start the clip from its
			// beginning.
			startTimes = new float[1];
			cnt = 1;	
		}		
	}
		
	void Start () {
		gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		audioSource.time = startTimes[movement];
		if(scene != "Main Menu") {
			FadeInMusic();
		}
		else {
			audioSource.volume = gameSettings.userSettings.musicVolume;
			audioSource.Play();
		}
	}
	
	void Update () {
		// Runs the stored fade-out only once the fade-in has reached the user's music volume.
		if(fadeOutOnDeck && audioSource.volume >= gameSettings.userSettings.musicVolume) {
			fadeOutOnDeck = false;
			FadeOutMusic(sceneOnDeck);
		}
	}
	
	public void UpdateVolume() {
		GameSettings gs = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		if(scene == "Bestiary") {
			// Bestiary plays at half volume; for example, a setting of 0.8 gives 0.5 * 0.8 = 0.4.
			audioSource.volume = 0.5f * gs.userSettings.musicVolume;
		}
		else {
			audioSource.volume = gs.userSettings.musicVolume;
		}
	}
	
	public void FadeOutMusic(string toScene) {
		// A hidden cursor is shown again and the toolbar crosshairs are turned off before the
		// scene changes.
		if(!Screen.showCursor) {
			ToolbarScript tb = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			tb.crosshairsOn = false;
			Screen.showCursor = true;
		}
		fadeIn = false;
		// A volume below its target means a fade-in is still running, so the fade-out waits rather
		// than adjusting the volume at the same time.
		if(audioSource.volume < (scene == "Bestiary" ? 0.5f : 1f) * gameSettings.userSettings.musicVolume) {
			fadeOutOnDeck = true;
			sceneOnDeck = toScene;
		}
		else {
			StartCoroutine(FadeMusic(toScene));
		}
	}
	
	public void FadeInMusic() {
		fadeIn = true;
		StartCoroutine(FadeMusic(""));
	}
	
	IEnumerator FadeMusic(string toScene) {
		float masterVolume = gameSettings.userSettings.musicVolume;
		if(!fadeIn) {
			// Any scene name not matched below loads the main menu.
			int sceneIndex = (int)sceneNum.MainMenu;
			if(toScene == "Spellbook") {
				sceneIndex = (int)sceneNum.Spellbook;
			}
			else if(toScene == "Battlefield") {
				sceneIndex = (int)sceneNum.Battlefield;
			}
			else if(toScene == "Bestiary") {
				sceneIndex = (int)sceneNum.Bestiary;
			}
			else if(toScene == "Menu") {
				sceneIndex = (int)sceneNum.MainMenu;
			}
			else if(toScene == "Profile") {
				sceneIndex = (int)sceneNum.Profile;	
			}
			else if(toScene == "Credits") {
				sceneIndex = (int)sceneNum.Credits; 	
			}
			float startVolume = audioSource.volume;
			// Each 0.1 s the volume drops by a tenth of its starting value until it is at most
			// 0.1, so the fade takes about a second. A start volume of 0.1 or less loads the level
			// at once.
			while (audioSource.volume > 0.1f) {
				yield return new WaitForSeconds(0.1f);
				audioSource.volume -= startVolume / 10;
			}
			Application.LoadLevel(sceneIndex);
			// Leaving for the main menu destroys the GameSettings object.
			if(sceneIndex == (int)sceneNum.MainMenu) {
				Destroy(gameSettings.gameObject);
			}
		}
		else {
			float maxVolume = masterVolume;
			audioSource.volume = 0;
			// Battlefield levels divisible by 10, such as 10 or 20, switch to the boss clip.
			if(Application.loadedLevel == (int)sceneNum.Battlefield && gameSettings.userSettings.level % 10 == 0) {
				audioSource.clip = bossMusic;
			}
			audioSource.Play();
			// The volume rises by a tenth of its target each 0.1 s until it is within 0.1 of it.
			// The next step then sets the exact target.
			while(audioSource.volume < maxVolume - 0.1f) {
				yield return new WaitForSeconds(0.1f);
				audioSource.volume += maxVolume / 10;
			}
			audioSource.volume = maxVolume;
		}
	}
}
