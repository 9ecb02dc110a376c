/*
 * Hides the left door for doorTimeout seconds after a Ball hit.
 */
using UnityEngine;
using System.Collections;

public class leftTrigger : MonoBehaviour
	{
		
		public GameObject doorTrapLeft;
		public int doorTimeout;
		
		void OnCollisionEnter (Collision col)
		{
				if (col.gameObject.tag == "Ball") {
						// Stopping first restarts the wait, so an earlier run cannot reactivate
						// the door too soon.
						StopCoroutine ("openLeftDoor");
						StartCoroutine ("openLeftDoor");
				}
		}
		
		private IEnumerator openLeftDoor ()
		{
				doorTrapLeft.SetActive (false);
				yield return new WaitForSeconds (doorTimeout);
				doorTrapLeft.SetActive (true);
		}
}
