using UnityEngine;
using System.Collections;

/// <summary>
/// Talks to the online high-score server: highscoreURL is the list the high scores panel shows,
/// addScoreURL is where a new best score is posted.
/// </summary>
public class HighScoreManager : MonoBehaviour
{
	public string highscoreURL;
	public string addScoreURL;

	public IEnumerator PostScores(string name, int score)
	{
		WWW scorePost = new WWW(addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score);
		yield return scorePost;

		if (scorePost.error != null) {
			Debug.Log("There was an error posting the high score: " + scorePost.error);
		}
	}
}
