/*
 * Mirrors musicEnable for the soundfx key: the toggle shows checked when the stored value is not
 * 1, and each release flips that value.
 */
using UnityEngine;

public class soundEnable : MonoBehaviour {
		
		public UIToggle soundfx;
	
		void Awake(){
				if (PlayerPrefs.GetInt ("soundfx") == 1) {
						soundfx.value = false;
				} else {
						soundfx.value = true;
				}
		}
		
		void OnPress(bool isPressed){
				if (!isPressed) {
						if (PlayerPrefs.GetInt ("soundfx") == 1) {
								PlayerPrefs.SetInt ("soundfx", 0);
						} else {
								PlayerPrefs.SetInt ("soundfx", 1);
						}
				}
		}
}
