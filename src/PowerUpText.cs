/*
 * Shows short power-up messages on this object's label and undoes timed effects. Each coroutine
 * sets the text and clears it after 2 seconds; the timed ones wait 8 more before restoring ball
 * speed limits or paddle width, giving the 10 seconds the message states. Targets are found by
 * object name in Awake.
 */
using UnityEngine;
using System.Collections;

public class PowerUpText : MonoBehaviour
{
	public GameObject myBall;
	public GameObject myPlayer;
	public GameObject myPlayerTop;

	void Awake () 
	{
		gameObject.GetComponent<UILabel>().text = string.Empty;
		
		// GameObject.Find matches active objects by name only; a missing one leaves the field
		// null.
		myBall = GameObject.Find("Ball");
		myPlayer = GameObject.Find("Player");
		myPlayerTop = GameObject.Find("PlayerTop");
	}
	
	IEnumerator GivePoints()
	{ 
		gameObject.GetComponent<UILabel>().text = "+ 250 points";
		
		// WaitForSeconds follows timeScale, so under the 0.0002 pause scale these 2 seconds
		// stretch to 10000 real ones.
		yield return new WaitForSeconds(2); 
		
		gameObject.GetComponent<UILabel>().text = string.Empty;
	}
	
	IEnumerator SpeedUpBall()
	{ 
		gameObject.GetComponent<UILabel>().text = "Fast Ball (10 sec)";
		
		yield return new WaitForSeconds(2); 

		gameObject.GetComponent<UILabel>().text = string.Empty;
		
		yield return new WaitForSeconds(8); 
		
		// This coroutine only restores both limits from their reset values; it never changes them
		// up front.
		myBall.GetComponent<Ball>().minSpeed = myBall.GetComponent<Ball>().resetMinSpeed;
		myBall.GetComponent<Ball>().maxSpeed = myBall.GetComponent<Ball>().resetMaxSpeed;
	}
	
	IEnumerator SpeedDownBall()
	{ 
		gameObject.GetComponent<UILabel>().text = "Slow Ball (10 sec)";
		
		yield return new WaitForSeconds(2); 

		gameObject.GetComponent<UILabel>().text = string.Empty;

		yield return new WaitForSeconds(8); 

		myBall.GetComponent<Ball>().minSpeed = myBall.GetComponent<Ball>().resetMinSpeed;
		myBall.GetComponent<Ball>().maxSpeed = myBall.GetComponent<Ball>().resetMaxSpeed;
	}
	
	IEnumerator PaddleGrow()
	{ 
		gameObject.GetComponent<UILabel>().text = "Paddle grow (10 sec)";
		
		yield return new WaitForSeconds(2); 

		gameObject.GetComponent<UILabel>().text = string.Empty;

		yield return new WaitForSeconds(8); 
		
		// Back to width 1.6, whatever size the paddle had reached.
		myPlayer.GetComponent<Player>().PaddleNormalSize();
	}
	
	IEnumerator PaddleShrink()
	{ 
		gameObject.GetComponent<UILabel>().text = "Paddle shrink (10 sec)";
		
		yield return new WaitForSeconds(2); 
		
		gameObject.GetComponent<UILabel>().text = string.Empty;

		yield return new WaitForSeconds(8); 
		
		myPlayer.GetComponent<Player>().PaddleNormalSize();
	}
	
	IEnumerator PaddleGrowTop()
	{ 
		gameObject.GetComponent<UILabel>().text = "Paddle grow (10 sec)";
		
		yield return new WaitForSeconds(2); 

		gameObject.GetComponent<UILabel>().text = string.Empty;

		yield return new WaitForSeconds(8); 

		// Same timing, acting on the top paddle's Player2 component.
		myPlayerTop.GetComponent<Player2>().PaddleNormalSize();
	}
	
	IEnumerator PaddleShrinkTop()
	{ 
		gameObject.GetComponent<UILabel>().text = "Paddle shrink (10 sec)";
		
		yield return new WaitForSeconds(2); 

		gameObject.GetComponent<UILabel>().text = string.Empty;

		yield return new WaitForSeconds(8); 

		myPlayerTop.GetComponent<Player2>().PaddleNormalSize();
	}
	
	IEnumerator ExtraBall()
	{ 
		// No timed undo follows; only the message is shown.
		gameObject.GetComponent<UILabel>().text = "+ Ball";
		
		yield return new WaitForSeconds(2); 
		
		gameObject.GetComponent<UILabel>().text = string.Empty;
	}
}
