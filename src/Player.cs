/*
 * Drives the bottom paddle: each frame it toggles pause on Escape, follows the mouse in the editor
 * or touches on device by raycasting, then clamps x. Start places it, collects Block-tagged
 * objects and spawns a copy of originalBall marked as the multi ball, which triggerMultiBall later
 * activates and pushes. Pause lives in isPause plus the global Time settings, which the menu
 * buttons and Player2 also write.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour
{
	public float zPosition; 
	public float yPosition;
	public float xBoundary = 0;
	public float xBoundaryRight = 0;
	public float speed = 5.0f;
	public Ball ball;
	
	public RaycastHit hit;	

	private Transform _t;
	
	public List<GameObject> blocks;
	public GameObject multiBall;
	public GameObject originalBall;
	public GameObject PauseMenuPanel;

	public bool isPause;
	public bool moveMyCamera = false;

	void Awake()
	{
		_t = transform;
		blocks = new List<GameObject>();
		// With livesStart 3 the label reads Balls 2; Player2.Awake repeats the same assignment.
		ball.livesLeft = ball.livesStart - 1;
		ball.lives.text = "Balls " + ball.livesLeft;
	}
	
	void Start()
	{
		_t.position = new Vector3(0f, yPosition, zPosition);
		 
		blocks.AddRange (GameObject.FindGameObjectsWithTag("Block"));
				
		multiBall = Instantiate(originalBall, new Vector3(0f,-1.45f,-5.83f), Quaternion.identity) as GameObject;
				
		multiBall.name = "multiball";
					
		multiBall = GameObject.Find("multiball");
				
		multiBall.GetComponent<Ball>().isMultiBall = true;
	}
	
	void Update()
	{
		// Pause slows time to 0.0002 rather than 0 and sets fixedDeltaTime to 0.01 scaled by the
		// same factor (0.000002), keeping physics steps per real second the same; with both
		// paddles pausing in one frame it is still scaled once. The else-if stops one key release
		// from pausing and resuming in the same frame.
		if(Input.GetKeyUp(KeyCode.Escape) && !isPause && !ball.gameDone)
		{
			isPause = true;
			Time.timeScale = 0.0002f;
			Time.fixedDeltaTime = 0.01F * Time.timeScale;
			PauseMenuPanel.SetActive(true);
		}
		else if(Input.GetKeyUp(KeyCode.Escape) && isPause && !ball.gameDone)
		{
			isPause = false;
			Time.timeScale = 1.0F;
			Time.fixedDeltaTime = 0.01F;
			Time.maximumDeltaTime = 1/3.0F;
			PauseMenuPanel.SetActive(false);
		}

		if(Application.isEditor)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// The mask 1 << 10 hits only layer 10, up to 100 units away; while paused the paddle
			// keeps its x.
			if(Physics.Raycast(ray, out hit, 100.0F, 1 << 10))
			{
				if(!isPause)
					_t.position = new Vector3(hit.point.x, yPosition, zPosition);
				else
					_t.position = new Vector3(transform.position.x, yPosition, zPosition);
			}
		}
		else
		{
			foreach(Touch touch in Input.touches)
			{ 
				// The ray starts at the touch's x on the screen's bottom edge, so only horizontal
				// finger position matters; with several touches the last hit wins.
				Ray ray = Camera.main.ScreenPointToRay(new Vector3( touch.position.x, 0 ,0));
				
    	     	if (Physics.Raycast(ray, out hit, 100.0F, 1 << 10) == true && hit.collider.tag == "touchscreen")
				{
					if( touch.phase != TouchPhase.Ended )
					{
						_t.position = new Vector3(hit.point.x, yPosition, zPosition);
					}
				}
			}
		}
		
		// Left limit is -xBoundary, right limit xBoundaryRight: with both 3, x -4 becomes -3; both
		// default to 0, pinning the paddle at centre.
		if(_t.position.x < -xBoundary)
			_t.position = new Vector3(-xBoundary, yPosition, zPosition);
		else if( _t.position.x > xBoundaryRight )
			_t.position = new Vector3(xBoundaryRight, yPosition, zPosition);
	}
	
	/// <summary>
	/// Losing focus pauses both paddles like Escape does, but regaining focus does not resume.
	/// </summary>
	void OnApplicationFocus( bool focus )
	{
		if(!focus && !isPause && !ball.gameDone)
		{
			isPause = true;
			if(ball.myPlayerTop)
				ball.myPlayerTop.GetComponent<Player2>().isPause = true;
			Time.timeScale = 0.0002f;
			// Multiplies the current step: from 0.01 it becomes 0.000002, matching the Escape
			// path.
			Time.fixedDeltaTime *= Time.timeScale;
			PauseMenuPanel.SetActive(true);
		}
	}

	void OnCollisionEnter(Collision col)
	{
		Vector3 fwd = transform.TransformDirection(Vector3.up);

		Vector3 position = transform.position;

  		Physics.Raycast(position, fwd, out hit);
	}
	
	/// <summary>
	/// Steps 1.0 to 1.6 to 2.4 and stays at 2.4; height stays 0.2 of width, and any other width is
	/// left unchanged.
	/// </summary>
	public void PaddleGrow()
	{
		if( transform.localScale.x == 1.6f )
		{
			transform.localScale = new Vector3( 2.4f, 0.48f, transform.localScale.z );
		}
		else if( transform.localScale.x == 2.4f )
		{
			transform.localScale = new Vector3( 2.4f, 0.48f, transform.localScale.z );
		}
		else if( transform.localScale.x == 1.0f )
		{
			transform.localScale = new Vector3( 1.6f, 0.32f, transform.localScale.z );
		}
	}
	
	/// <summary>
	/// Steps 2.4 to 1.6 to 1.0 and stays at 1.0, again only for those exact widths.
	/// </summary>
	public void PaddleShrink()
	{
		if( transform.localScale.x == 1.6f )
		{
			transform.localScale = new Vector3( 1.0f, 0.2f, transform.localScale.z );
		}
		else if( transform.localScale.x == 2.4f )
		{
			transform.localScale = new Vector3( 1.6f, 0.32f, transform.localScale.z );
		}
		else if( transform.localScale.x == 1.0f )
		{
			transform.localScale = new Vector3( 1.0f, 0.2f, transform.localScale.z );
		}
	}
	
	/// <summary>
	/// Returns to 1.6 wide regardless of the current width.
	/// </summary>
	public void PaddleNormalSize()
	{
		transform.localScale = new Vector3( 1.6f, 0.32f, transform.localScale.z );
	}
	
	public void triggerMultiBall()
	{
		multiBall.SetActive(true);
		
		multiBall.GetComponent<MeshRenderer>().enabled = true;
				
		// Push is applied in the ball's local frame: 2 sideways and ball.minSpeed along local y.
		multiBall.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(2, ball.minSpeed, 0));
	}

	void OnTriggerStay(Collider col)
	{
		// moveMyCamera stays true while overlapping a left or right border trigger and clears on
		// exit.
		if (col.gameObject.tag == "leftBorder" || col.gameObject.tag == "rightBorder") 
		{
			moveMyCamera = true;
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "leftBorder" || col.gameObject.tag == "rightBorder") 
		{
			moveMyCamera = false;
		}
	}
}
