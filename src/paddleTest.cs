/*
 * Holds paddle tuning fields and a Ball reference. Start and Update are empty.
 */
using UnityEngine;

public class paddleTest : MonoBehaviour
{
	public float englishEffect;
	public Vector3 ballEnglish;
	public Ball ball;

	private void Start ()
	{
	}

	private void Update ()
	{
	}
}
