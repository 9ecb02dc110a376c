/*
 * Opens a door on Ball contact and counts down on a HUD text, one number per second, before
 * closing the door again.
 */
using UnityEngine;
using System.Collections;

public class rightTrigger : MonoBehaviour
{
		public GameObject doorTrap;
		public int doorTimeout;
		public int timerCountdown;
		public HUDText myTextTimer;

		void Awake ()
		{
				timerCountdown = doorTimeout;
		}

		void OnCollisionEnter (Collision col)
		{
				if (col.gameObject.tag == "Ball") {
						StopCoroutine ("openDoor");
						StartCoroutine ("openDoor");
				}
		}

		private IEnumerator openDoor ()
		{
				timerCountdown = doorTimeout;
				TimerDisplay ();
				// With doorTimeout 3, this shows 3, 2, 1, 0 and ends at -1 after four seconds, so
				// the door stays off for doorTimeout + 1 seconds.
				for(int i = timerCountdown; i >= 0; i--){
					doorTrap.SetActive (false);
					yield return new WaitForSeconds (1);
					timerCountdown--;
					if (timerCountdown >= 0) {
						TimerDisplay ();
					}
				}
				if (timerCountdown < 0) {
						doorTrap.SetActive (true);
						timerCountdown = doorTimeout;
						StopCoroutine ("openDoor");
				}
		}

		void TimerDisplay ()
		{
				if (myTextTimer) {
						myTextTimer.Add (timerCountdown.ToString (), Color.white, 0.01f);
				}
		}
}
