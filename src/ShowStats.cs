/*
 * Runs as a coroutine at the end of a stage and must be started with StartCoroutine because it
 * yields timed waits. It first saves the final score from the shared ScoreManagement in
 * PlayerPrefs as the stage's best, keyed by the loaded level index. It then reveals the score
 * breakdown one line at a time. Last, it shows the back button and, when the next stage is
 * unlocked, the next button.
 */
using UnityEngine;
using System.Collections;

public class ShowStats : MonoBehaviour
{
	public GameObject backButton;
	public GameObject nextButton;
	public GameObject gameStats;
	public GameObject gameEndStats;
	public ScoreManagement scoreManagement;
	public UILabel gameStatsLabel;
	public GameObject inputName;
	public UIInput inputBox;
	/// <summary>
	/// Only scores below this cap are saved, and final scores above it are shown as cheating.
	/// </summary>
	private static int idiotScore = 150000;
	
	public IEnumerator showBackButton ()
	{
		if (PlayerPrefs.HasKey ("stage" + Application.loadedLevel)) {
			// A stored best is replaced only when beaten. For example, a saved 5000 and a final
			// 7000 stores 7000.
			if (PlayerPrefs.GetInt ("stage" + Application.loadedLevel) < scoreManagement.finalScore && scoreManagement.finalScore < idiotScore) {
				PlayerPrefs.SetInt ("stage" + Application.loadedLevel, scoreManagement.finalScore);
				// ValidateName runs only when a new best has just been saved.
				scoreManagement.ValidateName ();
			}
		} else {
			if (scoreManagement.finalScore < idiotScore) {
				PlayerPrefs.SetInt ("stage" + Application.loadedLevel, scoreManagement.finalScore);
				scoreManagement.ValidateName ();
			}
		}

		gameEndStats.SetActive (true);
		gameStats.SetActive (true);
		// Each half-second step rebuilds the label with one more line appended.
		yield return new WaitForSeconds (0.5f);
		gameStatsLabel.text = "Score: " + scoreManagement.totalScore;
		yield return new WaitForSeconds (0.5f);
		gameStatsLabel.text = "Score: " + scoreManagement.totalScore + "\n" + "Penalty for time taken: " + scoreManagement.scorePenaltyForTime;
		yield return new WaitForSeconds (0.5f);
		gameStatsLabel.text = "Score: " + scoreManagement.totalScore + "\n" + "Penalty for time taken: " + scoreManagement.scorePenaltyForTime + "\n" + "Lives multiplier: x" + scoreManagement.livesMultiplier;
		yield return new WaitForSeconds (0.5f);
		gameStatsLabel.text = "Score: " + scoreManagement.totalScore + "\n" + "Penalty for time taken: " + scoreManagement.scorePenaltyForTime + "\n" + "Lives multiplier: x" + scoreManagement.livesMultiplier + "\n" + "Multiball multiplier: x" + scoreManagement.multiballMultiplier;
		yield return new WaitForSeconds (0.5f);

		if (scoreManagement.finalScore > idiotScore) {
			gameStatsLabel.text = "Score: " + scoreManagement.totalScore + "\n" + "Penalty for time taken: " + scoreManagement.scorePenaltyForTime + "\n" + "Lives multiplier: x" + scoreManagement.livesMultiplier + "\n" + "Multiball multiplier: x" + scoreManagement.multiballMultiplier + "\n\n" + "FinalScore: CHEATER !\nScores not posted online";
		} else {
			gameStatsLabel.text = "Score: " + scoreManagement.totalScore + "\n" + "Penalty for time taken: " + scoreManagement.scorePenaltyForTime + "\n" + "Lives multiplier: x" + scoreManagement.livesMultiplier + "\n" + "Multiball multiplier: x" + scoreManagement.multiballMultiplier + "\n\n" + "FinalScore: " + scoreManagement.finalScore + "\n" + scoreManagement.stars;
		}
		
		yield return new WaitForSeconds (2f);
		backButton.SetActive (true);

		int nextStage = Application.loadedLevel + 1;

		// For example, with levelCount 5 the last level is index 4, so it never gets a next
		// button.
		if (PlayerPrefs.HasKey ("UnlockStage" + nextStage) && Application.loadedLevel < Application.levelCount - 1) {
			nextButton.SetActive (true);
		}
	}
}
