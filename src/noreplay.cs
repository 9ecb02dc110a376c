/*
 * Declining a replay hides its confirmation panel and shows the game-ended panel again.
 */
using UnityEngine;

public class noreplay : MonoBehaviour 
{
	public GameObject ConfirmPanelReplay;
	public GameObject GameEndedPanel;
	
	void OnClick()
	{
		GameEndedPanel.SetActive(true);
		ConfirmPanelReplay.SetActive(false);
	}
}
