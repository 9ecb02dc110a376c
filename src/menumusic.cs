/*
 * Each frame, mutes this object's AudioSource unless the saved music value is 1; with no key
 * saved, nothing changes.
 */
using UnityEngine;

public class menumusic : MonoBehaviour {

	void Update(){
		if (PlayerPrefs.HasKey ("music")) {
			if (PlayerPrefs.GetInt("music") == 1){
				gameObject.GetComponent<AudioSource>().mute = false;
			}else{
				gameObject.GetComponent<AudioSource>().mute = true;
			}
		}
	}
}
