using UnityEngine;
using MasterConstList;
using System.Collections;

public class MusicControl : MonoBehaviour {
	private AudioSource AS;
	public AudioClip bossMusic;
	private float[] startTimes;
	public int cnt;
	public string scene;
	public int movement;
	private bool fadeIn;
	private bool fadeOutOnDeck;
	private string sceneOnDeck;
	private GameSettings gameSettings;

	void Awake () {
		// AS must be set here, before Start and before any other script can call UpdateVolume or
		// the fade methods.
		AS = (AudioSource)GetComponent("AudioSource");
		fadeOutOnDeck = false;
		if (scene == "Spellbook") {
			startTimes = MasterConstList.SoundConstants.Spellbook_Sound_Times;
			cnt = startTimes.Length;
		} else {
			startTimes = new float[1];
			cnt = 1;	
		}		
	}
		
	void Start () {
		gameSettings = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		// movement indexes startTimes, so it must stay below cnt; outside Spellbook only 0 is
		// valid.
		AS.time = startTimes[movement];
		if(scene != "Main Menu") {
			FadeInMusic();
		}
		else {
			AS.volume = gameSettings.userSettings.musicVolume;
			AS.Play();
		}
	}
	
	void Update () {
		// A fade-out asked for during a fade-in waits here until the fade-in reaches full volume.
		if(fadeOutOnDeck && AS.volume >= gameSettings.userSettings.musicVolume) {
			fadeOutOnDeck = false;
			FadeOutMusic(sceneOnDeck);
		}
	}
	
	public void UpdateVolume() {
		GameSettings gs = (GameSettings)GameObject.FindWithTag("GameSettings").GetComponent("GameSettings");
		if(scene == "Bestiary") {
			AS.volume = 0.5f * gs.userSettings.musicVolume;
		}
		else {
			AS.volume = gs.userSettings.musicVolume;
		}
	}
	
	public void FadeOutMusic(string toScene) {
		if(!Screen.showCursor) {
			ToolbarScript tb = (ToolbarScript)GameObject.FindWithTag("Toolbar").GetComponent("ToolbarScript");
			tb.crosshairsOn = false;
			Screen.showCursor = true;
		}
		fadeIn = false;
		if(AS.volume < (scene == "Bestiary" ? 0.5f : 1f) * gameSettings.userSettings.musicVolume) {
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
	
	/// <summary>
	/// Fades in or out in ten steps of 0.1 seconds. Fading out from 0.8 lowers volume by 0.08 per
	/// step, then loads the level mapped from toScene.
	/// </summary>
	IEnumerator FadeMusic(string toScene) {
		float masterVolume = gameSettings.userSettings.musicVolume;
		if(!fadeIn) {
			// Any scene name not listed below loads level 1.
			int lvl = (int)sceneNum.MainMenu;
			if(toScene == "Spellbook") {
				lvl = (int)sceneNum.Spellbook;
			}
			else if(toScene == "Battlefield") {
				lvl = (int)sceneNum.Battlefield;
			}
			else if(toScene == "Bestiary") {
				lvl = (int)sceneNum.Bestiary;
			}
			else if(toScene == "Menu") {
				lvl = (int)sceneNum.MainMenu;
			}
			else if(toScene == "Profile") {
				lvl = (int)sceneNum.Profile;	
			}
			else if(toScene == "Credits") {
				lvl = (int)sceneNum.Credits; 	
			}
			float startVolume = AS.volume;
			while (AS.volume > 0.1f) {
				yield return new WaitForSeconds(0.1f);
				AS.volume -= startVolume / 10;
			}
			Application.LoadLevel(lvl);
			// Level 1 gets a new GameSettings object, so the current one is destroyed.
			if(lvl == (int)sceneNum.MainMenu) {
				Destroy(gameSettings.gameObject);
			}
		}
		else {
			float maxVolume = masterVolume;
			AS.volume = 0;
			// On level 2, every tenth user level (10, 20, ...) plays bossMusic instead.
			if(Application.loadedLevel == (int)sceneNum.Battlefield && gameSettings.userSettings.level % 10 == 0) {
				AS.clip = bossMusic;
			}
			AS.Play();
			// Stops within 0.1 of the target, then sets it exactly so rounding cannot overshoot.
			while(AS.volume < maxVolume - 0.1f) {
				yield return new WaitForSeconds(0.1f);
				AS.volume += maxVolume / 10;
			}
			AS.volume = maxVolume;
		}
	}
}
