/*
 * Swaps the pause menu for the restart confirmation panel on click.
 */
using UnityEngine;

public class restart : MonoBehaviour 
{
	public GameObject ConfirmPanelRestart;
	public GameObject PauseMenuPanel;

	void OnClick()
	{
		PauseMenuPanel.SetActive(false);
		ConfirmPanelRestart.SetActive(true);
	}
}
