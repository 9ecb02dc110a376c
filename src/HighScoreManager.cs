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
		WWW hs_post = new WWW(addScoreURL + "name=" + WWW.EscapeURL(name) + "&score=" + score);
		yield return hs_post;

		if (hs_post.error != null) {
			Debug.Log("There was an error posting the high score: " + hs_post.error);
		}
	}
}
