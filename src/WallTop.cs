/*
 * Pushes any colliding body sideways.
 */
using UnityEngine;

public class WallTop : MonoBehaviour
{
	public Vector3 ballEnglish;
	public float englishEffect;

	private void OnCollisionEnter (Collision col)
	{
		ballEnglish = col.transform.position;
		// The x term cancels to -englishEffect, and y and z copy the ball's position.
		col.rigidbody.AddForce (new Vector3 (ballEnglish.x - ballEnglish.x - englishEffect, ballEnglish.y, ballEnglish.z));
	}
}
