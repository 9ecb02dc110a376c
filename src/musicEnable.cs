/*
 * Shows the music setting on a toggle and flips the stored value when the press is released.
 */
using UnityEngine;

public class musicEnable : MonoBehaviour {
		
		public UIToggle music;
		
		void Awake(){
			if (PlayerPrefs.GetInt ("music") == 1) {
					// The toggle is inverted: a stored 1, which unmutes music, shows as unchecked.
					music.value = false;
			} else {
					music.value = true;
			}
		
		}
		void OnPress(bool isPressed){
			if (!isPressed) {
					if (PlayerPrefs.GetInt ("music") == 1) {
							PlayerPrefs.SetInt ("music", 0);
					} else {
							PlayerPrefs.SetInt ("music", 1);
					}
			}
		}
}
