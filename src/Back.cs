/*
 * Sends the player from the high-score view back to stage selection.
 */
using UnityEngine;

public class Back : MonoBehaviour
{
	public GameObject stageSelectPanel;
	public GameObject stageSelectPanelButtons;
	public GameObject highScoresPanel;
	public HighScoreManager highScore;

	public void OnClick ()
	{
		stageSelectPanel.SetActive (true);
		stageSelectPanelButtons.SetActive (true);
		highScoresPanel.SetActive (false);
		// Leaving the scores view also clears the shared manager's high-score URL.
		highScore.highscoreURL = string.Empty;
	}
}
