/*
 * Declining a restart hides its confirmation panel and returns to the pause menu.
 */
using UnityEngine;

public class norestart : MonoBehaviour
{
	public GameObject ConfirmPanelRestart;
	public GameObject PauseMenuPanel;
	
	void OnClick()
	{
		PauseMenuPanel.SetActive(true);
		ConfirmPanelRestart.SetActive(false);
	}
}
