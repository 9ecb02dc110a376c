using UnityEngine;
using System.Collections;

/// <summary>
/// A brick. Each ball contact speeds the ball up and takes one hit; the last hit scores, takes the
/// block out of Player.blocks, may drop a power-up and destroys the block.
/// </summary>
public class Block : MonoBehaviour
{
	public int hits;
	public int points;
	public Material blue;
	public GameObject powerUp;
	public int powerUpChance;
	public GameObject myPlayer;
	public GameObject scoreManagement;

	void Awake()
	{
		myPlayer = GameObject.Find("Player");
		scoreManagement = GameObject.Find("ScoreManagement");
	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag("Ball")) {
			col.gameObject.GetComponent<Ball>().IncreaseBallSpeed();
			hits--;
			if (hits < 1) {
				ScoreManagement score = scoreManagement.GetComponent<ScoreManagement>();
				score.totalScore += points;
				score.score.text = "Score: " + score.totalScore;
				myPlayer.GetComponent<Player>().blocks.Remove(gameObject);
				// powerUpChance is a per cent: 100 always drops, 0 never does.
				if (Random.Range(1, 101) <= powerUpChance) {
					Instantiate(powerUp, transform.position, Quaternion.identity);
				}
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Started by name from TriggerAllBlue: the block becomes a one-hit block drawn in blue.
	/// </summary>
	IEnumerator ConvertAllToBlue()
	{
		hits = 1;
		GetComponent<Renderer>().material = blue;
		yield return null;
	}
}
