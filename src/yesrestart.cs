/*
 * Restores normal time, since timeScale survives scene loads, then reloads the current level by
 * index.
 */
using UnityEngine;

public class yesrestart : MonoBehaviour
{
	public Player player;

	void OnClick()
	{
		player.isPause = false;

		Time.timeScale = 1.0F;
		Time.fixedDeltaTime = 0.01F;
		Time.maximumDeltaTime = 1/3.0F;
		Application.LoadLevel(Application.loadedLevel);
	}
}
