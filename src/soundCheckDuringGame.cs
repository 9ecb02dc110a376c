/*
 * Every frame, re-applies the saved music and effects values to two sources, so mid-game changes
 * take effect at once; any value but 1 mutes.
 */
using UnityEngine;

public class soundCheckDuringGame : MonoBehaviour {
		public AudioSource checkMyMusic;
		public AudioSource checkMySoundFX;

		void Update(){
		if (PlayerPrefs.GetInt("music") == 1) {
			checkMyMusic.GetComponent<AudioSource> ().mute = false;
		}else {
			checkMyMusic.GetComponent<AudioSource> ().mute = true;
		}
		
		if (PlayerPrefs.GetInt("soundfx") == 1) {
			checkMySoundFX.GetComponent<AudioSource> ().mute = false;
		} else {
			checkMySoundFX.GetComponent<AudioSource> ().mute = true;
		}
		}
}
