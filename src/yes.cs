/*
 * Restores normal time, since timeScale outlives scene loads, then loads the main menu.
 */
using UnityEngine;

public class yes : MonoBehaviour
{
	public Player player;
	
	void OnClick()
	{
		player.isPause = false;
		
		Time.timeScale = 1.0F;
		Time.fixedDeltaTime = 0.01F;
		Time.maximumDeltaTime = 1/3.0F;
		Application.LoadLevel("MainMenu");  
	}
}
