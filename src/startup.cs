/*
 * Chooses the first panel and sets the audio toggles from saved preferences at load.
 */
using UnityEngine;

public class startup : MonoBehaviour
{
	public GameObject startPanel;
	public GameObject mainPanel;
	public UIToggle musicCheck;
	public UIToggle soundFXCheck;

	public void Awake()
	{
		if(PlayerPrefs.HasKey("PlayerName"))
		{
			startPanel.SetActive(false);
			mainPanel.SetActive(true);
		}
		else
		{
			// First run without a saved name forces both audio settings to 1.
			PlayerPrefs.SetInt("music",1);
			PlayerPrefs.SetInt("soundfx",1);
		}
		
		if(PlayerPrefs.HasKey("music"))
		{
			// Toggles are inverted: stored 1 unchecks, 0 checks, other values leave them
			// unchanged.
			if(PlayerPrefs.GetInt("music") == 1)
				musicCheck.value = false;
			else if(PlayerPrefs.GetInt("music") == 0)
				musicCheck.value = true;
		}
		
		if(PlayerPrefs.HasKey("soundfx"))
		{
			if(PlayerPrefs.GetInt("soundfx") == 1)
				soundFXCheck.value = false;
			else if(PlayerPrefs.GetInt("soundfx") == 0)
				soundFXCheck.value = true;
		}
	}
}
