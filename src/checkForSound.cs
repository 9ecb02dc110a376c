/*
 * On load, mutes music and effects unless their PlayerPrefs value is 1; a missing key reads as 0,
 * so it stays muted.
 */
using UnityEngine;

public class checkForSound : MonoBehaviour {
	public AudioSource music;
	public AudioSource soundFx;
	
	void Awake(){
		if (PlayerPrefs.GetInt("music") == 1) {
			music.mute = false;
		}else {
			music.mute = true;
		}
		
		if (PlayerPrefs.GetInt("soundfx") == 1) {
			soundFx.mute = false;
		} else {
			soundFx.mute = true;
		}
	}
}
