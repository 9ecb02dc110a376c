using UnityEngine;

public class Walls : MonoBehaviour
{
	public Vector3 ballEnglish;
	public float englishEffect;
	public float upLimit;
	public float downLimit;

	private void OnCollisionEnter (Collision col)
	{
		// The upward range is 0 up to, but not including, upLimit.
		if (col.rigidbody.velocity.y < upLimit && col.rigidbody.velocity.y >= 0) { //[0 to upLimit]
			ballEnglish = col.transform.position;
			// For example, a ball 2 units from the wall's centre with englishEffect 5 gets an x
			// push of 10.
			ballEnglish.x = (col.transform.position.x - transform.position.x) * englishEffect; // Multiplying the difference between the wall and the ball by a constant will yield a constant angle
			col.rigidbody.AddForce (new Vector3 (ballEnglish.x, ballEnglish.y, ballEnglish.z));
		} else if (col.rigidbody.velocity.y < 0 && col.rigidbody.velocity.y > downLimit) { // ]0 to downLimit]
			ballEnglish = col.transform.position;
			ballEnglish.x = (col.transform.position.x - transform.position.x) * englishEffect;
			col.rigidbody.AddForce (new Vector3 (-ballEnglish.x, ballEnglish.y, ballEnglish.z));
		}
	}
}
