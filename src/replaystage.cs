/*
 * Swaps the game-ended panel for the replay confirmation panel on click.
 */
using UnityEngine;

public class replaystage : MonoBehaviour 
{
	public GameObject ConfirmPanelReplay;
	public GameObject GameEndedPanel;
	
	void OnClick()
	{
		GameEndedPanel.SetActive(false);
		ConfirmPanelReplay.SetActive(true);
	}
}
