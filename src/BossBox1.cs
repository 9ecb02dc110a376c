/*
 * Boss block that loses one point per Ball hit, shows the count on a label, and swaps its material
 * as health drops through fixed fractions of its starting value. It can also spin every frame. At
 * zero it clears the label and destroys itself, and once the linked other boss is also gone, it
 * tells the Ball that no boss remains.
 */
using UnityEngine;

public class BossBox1 : MonoBehaviour
{
		public int health;
		public int bossHealth;
		public Ball myBall;
		public UILabel bossHealthLabel;
		public GameObject otherBoss;
		public int otherBossHP;
		
		//rotation variables
		public bool rotateBoss;
		public float degreesPerSecond;
		public bool RotateLeft;
		public bool RotateRight;
		private Vector3 rotationOrientation;

		public Material Boss100;
		public Material Boss80;
		public Material Boss60;
		public Material Boss40;
		public Material Boss20;
		public Material Boss10;

		void Awake()
		{
				bossHealthLabel.text = bossHealth.ToString ();
				// bossHealth stays fixed as the starting value, while health is the live counter
				// compared against its fractions.
				health = bossHealth;

				if (rotateBoss) {
						// RotateLeft wins if both flags are set; if neither is set, the boss
						// defaults to left, spinning about the forward axis.
						if (RotateLeft) {
								RotateRight = false;
								rotationOrientation = Vector3.forward;
						} else if (RotateRight) {
								RotateLeft = false;
								rotationOrientation = Vector3.back;
						} else {
								RotateRight = false;
								RotateLeft = true;
								rotationOrientation = Vector3.forward;
						}
				}
		}

		void Update(){
				if (rotateBoss) {
						transform.Rotate (rotationOrientation * degreesPerSecond * Time.deltaTime, Space.Self);
				}
		}

		void OnCollisionEnter(Collision col)
		{
				if (col.gameObject.CompareTag ("Ball")) {
						health--;
						bossHealthLabel.text = health.ToString ();

						// With bossHealth 10, health 9 keeps Boss100 (9 >= 9), 8 gives Boss80 (8
						// <= 8 and 8 >= 7), and 1 gives Boss10.
						if (health <= bossHealth && health >= (bossHealth * 0.8 + 1)) {
								MeshRenderer mymat = GetComponent<MeshRenderer> ();
								mymat.material = Boss100;
						}
						if (health <= (bossHealth * 0.8) && health >= (bossHealth * 0.6 + 1)) {
								MeshRenderer mymat = GetComponent<MeshRenderer> ();
								mymat.material = Boss80;
						}
						if (health <= (bossHealth * 0.6) && health >= (bossHealth * 0.4 + 1)) {
								MeshRenderer mymat = GetComponent<MeshRenderer> ();
								mymat.material = Boss60;
						}
						if (health <= (bossHealth * 0.4) && health >= (bossHealth * 0.2 + 1)) {
								MeshRenderer mymat = GetComponent<MeshRenderer> ();
								mymat.material = Boss40;
						}
						if (health <= (bossHealth * 0.2) && health >= (bossHealth * 0.1 + 1)) {
								MeshRenderer mymat = GetComponent<MeshRenderer> ();
								mymat.material = Boss20;
						}
						if (health <= (bossHealth * 0.1) && health >= 1) {
								MeshRenderer mymat = GetComponent<MeshRenderer> ();
								mymat.material = Boss10;
						}
						if (health < 1) {
								bossHealthLabel.text = string.Empty;
								// Destroy applies at the end of the frame, so the checks below
								// still run.
								Destroy (gameObject);
						}
						if (otherBoss) {
								otherBossHP = otherBoss.GetComponent<BossBox1> ().health;
						}
						//check if bosses are on stage
						if (otherBoss == null && health < 1) {
								myBall.BossOnStage = false;
						} else
								return;
				}
		}
}
