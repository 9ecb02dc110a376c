/*
 * Drives the top paddle the same way as Player: Escape pausing, mouse or touch following by
 * raycast onto layer 10, and clamping x. Unlike Player it spawns no extra ball, and any
 * Ball-tagged object that hits it has its vertical velocity doubled. It writes the same global
 * Time settings and lives label as Player.
 */
using UnityEngine;

public class Player2 : MonoBehaviour
{
	public float zPosition; 
	public float yPosition;
	public float xBoundary = 0;
	public float xBoundaryRight = 0;
	public float speed = 5.0f;
	public Ball ball;
	
	public RaycastHit hit;	
	private Transform _t;

	public GameObject multiBall;
	public GameObject originalBall;
	public GameObject PauseMenuPanel;

	public bool isPause;
	public bool moveMyCamera = false;

	void Awake()
	{
		_t = transform;
		// Repeats Player's lives setup; both write the same value to the shared ball.
		ball.livesLeft = ball.livesStart - 1;
		ball.lives.text = "Balls " + ball.livesLeft;
	}
	
	void Start()
	{
		_t.position = new Vector3(0f, yPosition, zPosition);
	}
	
	void Update()
	{
		// Same pause scheme as Player: timeScale 0.0002 with fixedDeltaTime set to 0.01 scaled by
		// it, so the two paddles pausing together scale it once, and 0.01 restored on resume.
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
			
			// Only layer 10 within 100 units counts; a paused paddle keeps its x.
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
				// Only the touch's x is used, cast from the screen's bottom edge.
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
		
		// Clamped to -xBoundary..xBoundaryRight; zero defaults pin it at x 0.
		if(_t.position.x < -xBoundary)
			_t.position = new Vector3(-xBoundary, yPosition, zPosition);
		else if( _t.position.x > xBoundaryRight )
			_t.position = new Vector3(xBoundaryRight, yPosition, zPosition);
	}
	
	void OnCollisionEnter(Collision col)
	{
		Vector3 fwd = transform.TransformDirection(Vector3.up);
		
		Vector3 position = transform.position;
		
		Physics.Raycast(position, fwd, out hit);
		
		// Doubling only y: velocity (1, -3, 0) becomes (1, -6, 0).
		if(col.gameObject.tag == "Ball")
		{
			Vector3 velocity = col.gameObject.GetComponent<Rigidbody>().velocity;
			velocity.y *= 2;
			col.gameObject.GetComponent<Rigidbody>().velocity = velocity;
		}
	}
	
	/// <summary>
	/// Same width steps as Player: 1.0, 1.6, 2.4, capped at both ends, height 0.2 of width.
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
	/// Called by PowerUpText when a top paddle resize expires.
	/// </summary>
	public void PaddleNormalSize()
	{
		transform.localScale = new Vector3( 1.6f, 0.32f, transform.localScale.z );
	}
}
