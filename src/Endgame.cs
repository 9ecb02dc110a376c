/*
 * Swaps the pause menu for the quit confirmation panel on click.
 */
using UnityEngine;

public class Endgame : MonoBehaviour
{
	public GameObject PauseMenuPanel;
	public GameObject ConfirmPanel;

	public void OnClick()
	{
		PauseMenuPanel.SetActive(false);
		ConfirmPanel.SetActive(true);
	}
}
