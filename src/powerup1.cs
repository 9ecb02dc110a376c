/*
 * Falling pickup that, on touching the bottom or top paddle, rolls a random effect and applies it
 * to the ball, a paddle or the score. It then starts the matching message coroutine on PowerUpText
 * and destroys itself. Scene objects are looked up by name in Awake, so they must exist under
 * those exact names when the pickup spawns. Copies not named PowerUp1 get a launch push, and any
 * pickup that leaves the vertical band is destroyed in Update.
 */
using UnityEngine;

public class powerup1 : MonoBehaviour {
	public GameObject scoreManagement;
	public GameObject myBall;
	public GameObject myPlayer;
	public GameObject myPlayerTop;
	public GameObject powerUpText;
	public int mypowerresult;

	void Awake() {
		scoreManagement = GameObject.Find("ScoreManagement");
		powerUpText = GameObject.Find ("PowerUpLabel");
		myBall = GameObject.Find ("Ball");
		myPlayer = GameObject.Find ("Player");
		myPlayerTop = GameObject.Find ("PlayerTop");

		// Random.Range with ints excludes the upper bound, so this is 0 or 1. That picks down or
		// up when a top paddle exists; otherwise the push is always down.
		int powerdirection = Random.Range(0,2);
		if (gameObject.name != "PowerUp1") {
			if (myPlayerTop) {
				if (powerdirection == 0) {
					GetComponent<Rigidbody> ().AddRelativeForce (new Vector3 (0, -150, 0));
				} else if (powerdirection == 1) {
					GetComponent<Rigidbody> ().AddRelativeForce (new Vector3 (0, 150, 0));
				} 
			} else {
				GetComponent<Rigidbody> ().AddRelativeForce (new Vector3 (0, -150, 0));
			}
		}
	}

	void Update() {
		// Anything below -3.5 or above 4.83 on y is removed.
		if (transform.position.y < -3.5 || transform.position.y > 4.83) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter(Collider collider){
				if (collider.gameObject.CompareTag ("Player")) {
						// The roll runs from 1 to 100. Values 1 to 50 give points (50%), and speed
						// up, slow down, paddle grow, paddle shrink and extra ball get 10% each.
						int powerUpChanceFriendly = Random.Range (1, 101);
						//powerup add score
						if (powerUpChanceFriendly <= 50) {
								PowerUpGivePoints ();
						}
						//speedUpBall
						if (powerUpChanceFriendly >= 51 && powerUpChanceFriendly <= 60) {
								PowerUpSpeedUpBall ();
						}
						//speedDownBall
						if (powerUpChanceFriendly >= 61 && powerUpChanceFriendly <= 70) {
								PowerUpSpeedDownBall ();
						}
						//paddlegrow
						if (powerUpChanceFriendly >= 71 && powerUpChanceFriendly <= 80) {
								PowerUpPaddleGrow ();
						}
						//paddleshrink
						if (powerUpChanceFriendly >= 81 && powerUpChanceFriendly <= 90) {
								PowerUpPaddleShrink ();
						}
						//extraball
						if (powerUpChanceFriendly >= 91 && powerUpChanceFriendly <= 100) {
								PowerUpExtraBall ();
						}
				} else if (collider.gameObject.CompareTag ("PlayerTop")) {
						//random chance for powerups
						int powerUpChanceTop = Random.Range (1, 101);
						//powerup add score
						if (powerUpChanceTop <= 50) {
								PowerUpGivePoints ();
						}
						//speedUpBall
						if (powerUpChanceTop >= 51 && powerUpChanceTop <= 60) {
								PowerUpSpeedUpBall ();
						}
						//speedDownBall
						if (powerUpChanceTop >= 61 && powerUpChanceTop <= 70) {
								PowerUpSpeedDownBall ();
						}
						//paddlegrow
						if (powerUpChanceTop >= 71 && powerUpChanceTop <= 80) {
								PowerUpPaddleGrowPlayerTop ();
						}
						//paddleshrink
						if (powerUpChanceTop >= 81 && powerUpChanceTop <= 90) {
								PowerUpPaddleShrinkPlayerTop ();
						}
						//extraball
						if (powerUpChanceTop >= 91 && powerUpChanceTop <= 100) {
								PowerUpExtraBall ();
						}
				}
		}
	void PowerUpGivePoints(){
		scoreManagement.GetComponent<ScoreManagement>().CreditPowerUpScore();
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("GivePoints");
		Destroy (gameObject);
	}
	void PowerUpSpeedUpBall(){
		// Speed has three states keyed on minSpeed: normal, times 1.4, or divided by 1.6. From
		// normal this speeds up, and from slowed it returns to the reset values. When already
		// fast, the speed is left alone and only the message replays. With resetMinSpeed 10,
		// normal 10 becomes 14 and slowed 6.25 becomes 10.
		if(myBall.GetComponent<Ball>().minSpeed == myBall.GetComponent<Ball>().resetMinSpeed){
		myBall.GetComponent<Ball>().minSpeed*=1.4f;
		myBall.GetComponent<Ball>().maxSpeed*=1.4f;
		}else if(myBall.GetComponent<Ball>().minSpeed == myBall.GetComponent<Ball>().resetMinSpeed/1.6f){
			myBall.GetComponent<Ball>().minSpeed = myBall.GetComponent<Ball>().resetMinSpeed;
			myBall.GetComponent<Ball>().maxSpeed = myBall.GetComponent<Ball>().resetMaxSpeed;
		}
		// Stopping before starting restarts the message instead of running two copies.
		powerUpText.GetComponent<PowerUpText> ().StopCoroutine ("SpeedUpBall");
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("SpeedUpBall");
		Destroy (gameObject);
	}
	void PowerUpSpeedDownBall(){
		if(myBall.GetComponent<Ball>().minSpeed == myBall.GetComponent<Ball>().resetMinSpeed){
		// Mirrors the speed-up states: normal 10 becomes 6.25, fast 14 returns to 10, and slowed
		// stays where it is.
		myBall.GetComponent<Ball>().minSpeed/=1.6f;
		myBall.GetComponent<Ball>().maxSpeed/=1.6f;
		}else if(myBall.GetComponent<Ball>().minSpeed == myBall.GetComponent<Ball>().resetMinSpeed*1.4f){
			myBall.GetComponent<Ball>().minSpeed = myBall.GetComponent<Ball>().resetMinSpeed;
			myBall.GetComponent<Ball>().maxSpeed = myBall.GetComponent<Ball>().resetMaxSpeed;
		}
		powerUpText.GetComponent<PowerUpText> ().StopCoroutine ("SpeedDownBall");
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("SpeedDownBall");
		Destroy (gameObject);
	}
	void PowerUpPaddleGrow(){
		myPlayer.GetComponent<Player>().PaddleGrow();
		powerUpText.GetComponent<PowerUpText> ().StopCoroutine ("PaddleGrow");
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("PaddleGrow");
		Destroy (gameObject);
	}
	void PowerUpPaddleGrowPlayerTop(){
		myPlayerTop.GetComponent<Player2>().PaddleGrow();
		powerUpText.GetComponent<PowerUpText> ().StopCoroutine ("PaddleGrowTop");
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("PaddleGrowTop");
		Destroy (gameObject);
	}
	void PowerUpPaddleShrinkPlayerTop(){
		myPlayerTop.GetComponent<Player2>().PaddleShrink();
		powerUpText.GetComponent<PowerUpText> ().StopCoroutine ("PaddleShrinkTop");
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("PaddleShrinkTop");
		Destroy (gameObject);
	}
	void PowerUpPaddleShrink(){
		myPlayer.GetComponent<Player>().PaddleShrink();
		powerUpText.GetComponent<PowerUpText> ().StopCoroutine ("PaddleShrink");
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("PaddleShrink");
		Destroy (gameObject);
	}
	void PowerUpExtraBall(){
		myBall.GetComponent<Ball>().livesLeft+=1;
		// The lives label is also rewritten here as "Balls " followed by the new count.
		myBall.GetComponent<Ball>().lives.text="Balls " + myBall.GetComponent<Ball>().livesLeft;
		powerUpText.GetComponent<PowerUpText> ().StartCoroutine ("ExtraBall");
		Destroy (gameObject);
	}
}
