/*
 * Declining confirmation hides the confirm panel and reopens the pause menu.
 */
using UnityEngine;

public class No : MonoBehaviour 
{
	public GameObject ConfirmPanelEnd;
	public GameObject PauseMenuPanel;
	
	public void OnClick()
	{
		PauseMenuPanel.SetActive(true);
		ConfirmPanelEnd.SetActive(false);
	}
}
