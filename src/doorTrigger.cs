using UnityEngine;
using System.Collections;

/// <summary>
/// Door that opens when hit and closes after a visible countdown, cancelling the countdowns of
/// linked triggers.
/// </summary>
public class doorTrigger : MonoBehaviour
{
		public GameObject doorTrap;
		public int doorTimeout;
		public int timerCountdown;
		public UILabel textTimerLabel;
		public GameObject trigger1;
		public GameObject trigger2;
		public GameObject trigger3;
		public GameObject trigger4;
		public Color32 customcolor = new Color (0.2f, 0.3f, 0.4f, 0.5f);

		void Awake ()
		{
				timerCountdown = doorTimeout;
		}

		void OnCollisionEnter (Collision col)
		{
				if (col.gameObject.tag == "Ball") {
						stoptimer ();
						timerCountdown = doorTimeout;
						StartCoroutine ("openDoor");
						TimerDisplay ();
				}
		}

		void resetTimers ()
		{
				if (trigger1) {
						trigger1.GetComponent<doorTrigger> ().stoptimer ();
						// -1 marks a linked countdown as finished.
						trigger1.GetComponent<doorTrigger> ().timerCountdown = -1;
				}
				if (trigger2) {
						trigger2.GetComponent<doorTrigger> ().stoptimer ();
						trigger2.GetComponent<doorTrigger> ().timerCountdown = -1;
				}
				if (trigger3) {
						trigger3.GetComponent<doorTrigger> ().stoptimer ();
						trigger3.GetComponent<doorTrigger> ().timerCountdown = -1;
				}
				if (trigger4) {
						trigger4.GetComponent<doorTrigger> ().stoptimer ();
						trigger4.GetComponent<doorTrigger> ().timerCountdown = -1;
				}
		}

	//called when triggered. disables door (while active) then starts countdown. once countdown hits -1, knows that it has finished counting and resets everything. doing it any other way causes screen numbers to not animate properly and places disabled door in an enabled state when it hits 0.
		private IEnumerator openDoor ()
		{
				timerCountdown = doorTimeout;
				// Runs doorTimeout + 1 times, e.g. 3 shows 2,1,0 then ends at -1 about four
				// seconds later.
				for(int i = timerCountdown; i >= 0; i--){
					// Repeated every second so a linked trigger started meanwhile is stopped
					// again.
					resetTimers ();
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
						if(textTimerLabel){
						textTimerLabel.text = string.Empty;
						}
				}
		}
		
		/// <summary>
		/// Stops by name, which only halts a coroutine started by name.
		/// </summary>
		public void stoptimer(){
			StopCoroutine("openDoor");
		} 
		
		void TimerDisplay ()
		{
				if (textTimerLabel) {
						textTimerLabel.text = timerCountdown.ToString ();
						textTimerLabel.color = customcolor;
				}
		}
}
