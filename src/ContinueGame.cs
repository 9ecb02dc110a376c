/*
 * Resumes play: unpauses both paddles, restores normal time settings and hides the pause menu.
 */
using UnityEngine;

public class ContinueGame : MonoBehaviour
{
	public Player player;
	public Player2 playerTop;

	public void OnClick()
	{
		player.isPause = false;

		if(playerTop)
			playerTop.isPause = false;
		Time.timeScale = 1.0F;
		Time.fixedDeltaTime = 0.01F;
		Time.maximumDeltaTime = 1/3.0F;
		player.PauseMenuPanel.SetActive(false);
	}
}
