/*
 * Keeps the stage score: a per-second penalty accrues from Start until a final-score call stops
 * it, power-ups add a fixed value, and the final score multiplies the net by balls left and a
 * multi ball factor. The star rating is set during that calculation, and ValidateName hands the
 * final score to the high score poster.
 */
using UnityEngine;
using System.Collections;

public class ScoreManagement : MonoBehaviour
{
	public Ball mainBall;
	public int totalScore;
	public int finalScore;
	public int livesMultiplier;
	public int multiballMultiplier;
	public int scorePenaltyForTime;
	public int penaltypoints;
	public int powerUpScoreValue;
	public string stars;
	public string userName;
	public HighScoreManager highScores;
	public UILabel inputName;
	public UILabel currentStage;
	public UILabel score;

	void Start()
	{
		// Started by name so StopCoroutine with the same string can stop it.
		StartCoroutine("DecreasePointsEverySecond");
		currentStage.text = "Stage: " + Application.loadedLevel;
	}

	void Awake()
	{
		score.GetComponent<UILabel>();
	}

	IEnumerator DecreasePointsEverySecond()
	{
		while (true)
		{
			yield return new WaitForSeconds (1);
			// At penaltypoints 10, 60 seconds of scaled time add 600 to the penalty.
			scorePenaltyForTime += penaltypoints;
		}
	}

	public void ValidateName()
	{
		userName = PlayerPrefs.GetString("PlayerName");
		StartCoroutine(highScores.PostScores(userName, finalScore));
	}

	public void CreditPowerUpScore()
	{
		totalScore += powerUpScoreValue;
		score.text = "Score: " + totalScore;
	}

	public void CalculateFinalScore()
	{
		StopCoroutine("DecreasePointsEverySecond");
		
		// Both branches give livesLeft + 1, with 0 giving 1.
		if(mainBall.livesLeft == 0)
			livesMultiplier = 1;
		else
			 livesMultiplier = mainBall.livesLeft + 1;


		if (mainBall.myMultiBall != null)
			multiballMultiplier = 2;
		else if(mainBall.myMultiBall == null)
			multiballMultiplier = 1;

		// Skipped when livesLeft is -1 or lower, leaving finalScore and stars unchanged.
		if(livesMultiplier > 0 && multiballMultiplier > 0 )
		{
			CalculateStageRating();
			// Example: total 5000, penalty 600, livesLeft 2, multi ball present gives 4400 * 3 * 2
			// = 26400; a penalty above the total goes negative.
			finalScore = (totalScore - scorePenaltyForTime) * livesMultiplier * multiballMultiplier;
		}
	}

	public void CalculateFinalScoreMulti()
	{
		StopCoroutine("DecreasePointsEverySecond");

		if(mainBall.livesLeft == 0)	
			livesMultiplier = 1;
		else
			livesMultiplier = mainBall.livesLeft + 1;

		// Multi mode always doubles, whether or not a multi ball exists.
		multiballMultiplier = 2;

		if(livesMultiplier > 0 &&  multiballMultiplier > 0)
		{
			CalculateStageRating();
			finalScore = (totalScore - scorePenaltyForTime) * livesMultiplier * multiballMultiplier;
		}
	}

	/// <summary>
	/// Counts balls including the one in play: 3 or more with multi ball gives 3 stars; 3 or more
	/// without it, or 2 with it, gives 2; 2 without it, or 1 with it, gives 1; 1 without it, or
	/// livesLeft -1 with multi ball, gives none.
	/// </summary>
	public void CalculateStageRating()
	{
		if( (mainBall.livesLeft + 1) >= 3 && multiballMultiplier == 2 )
		{
			stars = "* * *";
			Debug.Log("Award 3 stars");
		}
		else if( ((mainBall.livesLeft + 1) >= 3 && multiballMultiplier == 1) || ((mainBall.livesLeft + 1) == 2 && multiballMultiplier == 2) )
		{
			stars = "* *";
			Debug.Log("Award 2 stars");
		}
		else if( ((mainBall.livesLeft + 1) == 2 && multiballMultiplier == 1 ) || ((mainBall.livesLeft + 1) == 1 && multiballMultiplier == 2 ) )
		{
			stars = "*";
			Debug.Log("Award 1 stars");
		}
		else if( (mainBall.livesLeft == 0 && multiballMultiplier == 1 ) || ((mainBall.livesLeft + 1) == 0 && multiballMultiplier == 2 ) )
		{
			stars = " - ";
			Debug.Log("Award 0 stars");
		}
	}
}
