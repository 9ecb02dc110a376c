/*
 * Controls one ball in a block-breaking stage, either the main ball or a multiball copy, as chosen
 * by isMultiBall. The main ball runs a launch countdown and loses a life when it leaves the play
 * area vertically. It then resets itself, or ends the game when lives run out; a multiball copy is
 * simply destroyed when it leaves. FixedUpdate keeps speed between minSpeed and maxSpeed and adds
 * english after paddle hits: OnCollisionEnter records the contact position and sets applyEnglish,
 * and the next physics step uses it. When no blocks remain and no boss is present, one ball runs a
 * slow-motion finish that unlocks the next stage, destroys the balls and shows the final score.
 */
using UnityEngine;
using System.Collections;

public class Ball : MonoBehaviour
{

    public GameObject player;
    public float minSpeed;
    public float maxSpeed;
    public float curSpeed;

    public float multiplier;

    public float paddleForceUp;
    /// <summary>
    /// Cached transform from Awake, read every frame for the out-of-bounds check.
    /// </summary>
    private Transform _t;
    private RaycastHit hit;

    /// <summary>
    /// Speed limits that resetBall restores after a lost ball, replacing any changes made to
    /// minSpeed and maxSpeed during play.
    /// </summary>
    public float resetMinSpeed = 5f;

    public float resetMaxSpeed = 5f;

    public Player myPlayer;
    public GameObject myPlayerTop;

    /// <summary>
    /// Set from the paddle's position before each english push; only its y feeds the upward force
    /// component.
    /// </summary>
    public Vector3 ballEnglish;
    /// <summary>
    /// Extra factor on the sideways push when the scaled offset goes past 5.5 in either direction.
    /// </summary>
    public float englishEdgesMultiplier;
    public float englishEffect;
    /// <summary>
    /// Set by a paddle collision and cleared after one english push in FixedUpdate, so each hit
    /// adds force once.
    /// </summary>
    private bool applyEnglish = false;

    public int score;
    public int awarded;

    public Block block;

    private float ballX;
    private float playerX;
    private float differencePosition;

    private float parts;

    private Vector3 ballPos;

    public GameObject wallExplosion;
    public GameObject finalCountdown;
    public GameObject blockExplosion;
    public GameObject ballExplosion;

    public UILabel lives;

    public UILabel gameStatsLabel;
    public UILabel scoreLabel;
    public UILabel nameLabel;

    public GameObject gameEndStats;

    public int livesStart;
    /// <summary>
    /// Spare balls: the game ends only when this drops below zero, so with 2 left the player can
    /// lose three balls.
    /// </summary>
    public int livesLeft;

    /// <summary>
    /// Selects main-ball or multiball-copy behaviour in Start, Update and the end-of-stage logic.
    /// </summary>
    public bool isMultiBall;

    public GameObject myBall;

    public GameObject originalBall;

    public GameObject myMultiBall;

    public GameObject backButton;

    public GameObject inputName;

    public GameObject Boss;

    public GameObject PowerMultiBall;

    /// <summary>
    /// Guards loss detection so a ball leaving the area counts once; another ball clears it to keep
    /// this one from being lost or destroyed during the stage-clear finish.
    /// </summary>
    public bool checkBall = true;

    public AudioClip soundLoseBall;

    public AudioClip soundGameEndExplosion;

    public AudioClip soundHitBrick;

    public AudioClip soundHitWall;

    public AudioClip soundHitPlayer;

    public GameObject myAudioSource;

    public ScoreManagement scoreManagement;

    public ShowStats showStats;

    public int currentStage;

    /// <summary>
    /// One-shot latch so the stage-clear check in Update fires only once per ball.
    /// </summary>
    private bool mytest;

    public bool gameDone;

    /// <summary>
    /// While true, an empty block list does not count as a cleared stage.
    /// </summary>
    public bool BossOnStage = false;

    private ParticleSystem myChild;

    private void Awake()
    {
        _t = transform;
        // Found by name, so in a multiball copy this refers to the main ball rather than to
        // itself.
        originalBall = GameObject.Find("Ball");
        myChild = GetComponentInChildren<ParticleSystem>();
		// May be null on stages without a top paddle; its Unity truthiness gates the upper-bound
		// loss check.
		myPlayerTop = GameObject.Find("PlayerTop");
    }

    private void Start()
    {
        mytest = true;
        currentStage = Application.loadedLevel;

        if (!isMultiBall)
        {
            StartCoroutine("StartGame");
        }
        else if (isMultiBall)
        {
            // A copy starts at the power-up's position and gets its launch force and multiball
            // material. It is then deactivated with emission off, so it stays hidden until it is
            // activated again.
            gameObject.transform.position = new Vector3(PowerMultiBall.transform.position.x,
             PowerMultiBall.transform.position.y, PowerMultiBall.transform.position.z);
            GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0f, minSpeed, 0f));
            MeshRenderer tmpMaterial = GetComponent<MeshRenderer>();
            tmpMaterial.material = Resources.Load("Materials/multiball") as Material;
            gameObject.SetActive(false);
            myChild.enableEmission = false;
        }
    }

    /// <summary>
    /// Shows a 3-2-1 countdown with the main ball hidden and particles on, then reveals the ball
    /// and pushes it upward with a force of minSpeed; FixedUpdate's clamp then brings its speed
    /// into range.
    /// </summary>
    private IEnumerator StartGame()
    {
        myChild.enableEmission = true;
        originalBall.GetComponent<MeshRenderer>().enabled = false;
        gameEndStats.SetActive(true);
        gameStatsLabel.text = "Game starts in\n3";
        yield return new WaitForSeconds(1f);
        gameStatsLabel.text = "Game starts in\n2";
        yield return new WaitForSeconds(1f);
        gameStatsLabel.text = "Game starts in\n1";
        yield return new WaitForSeconds(1f);
        gameStatsLabel.text = string.Empty;
        gameEndStats.SetActive(false);
        originalBall.GetComponent<MeshRenderer>().enabled = true;
        myChild.enableEmission = false;
        GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0f, minSpeed, 0f));
    }

    private void Update()
    {
        if (!isMultiBall)
        {
            // && binds tighter than ||, so this reads: below -2.76, or above 4.6 when a top paddle
            // exists, and in both cases only while checkBall is set.
            if (checkBall && _t.position.y < -2.76 || myPlayerTop && checkBall && _t.position.y > 4.6) {
                myAudioSource.GetComponent<AudioSource>().clip = soundLoseBall;
                myAudioSource.GetComponent<AudioSource>().Play();
                Instantiate(ballExplosion, myBall.transform.position, Quaternion.identity);
                livesLeft--;
                lives.text = "Balls " + livesLeft;
                // Cleared so the loss is counted once; resetBall sets it again after moving the
                // ball back inside the bounds.
                checkBall = false;
                gameObject.GetComponent<MeshRenderer>().enabled = false;

                // Example: livesLeft 0 before this loss becomes -1 here and ends the game; 1
                // becomes 0 and gives one more ball.
                if (livesLeft < 0)
                {
                    player.SetActive(false);
                    lives.text = "Balls 0";
                    // Destroy takes effect at the end of the frame, so the rest of this block
                    // still runs on this object.
                    Destroy(gameObject);
                    GameObject other = GameObject.Find("multiball");
                    if (other != null)
                    {
                        Instantiate(ballExplosion, other.transform.position, Quaternion.identity);
                        Destroy(other);
                    }

                    livesLeft = 1;
                    scoreManagement.CalculateFinalScore();
                    if (PlayerPrefs.HasKey("PlayerName"))
                    {
                        nameLabel.text = PlayerPrefs.GetString("PlayerName");
                    }
                    else
                    {
                        nameLabel.text = "Anonim";
                    }
                    showStats.StartCoroutine("showBackButton");
                }
                else if (livesLeft >= 0)
                {
                    // A multiball copy still in play is removed with an explosion before the main
                    // ball is reset.
                    myMultiBall = GameObject.Find("multiball");
                    if (ballExplosion != null && myMultiBall != null)
                    {
                        Instantiate(ballExplosion, myMultiBall.transform.position, Quaternion.identity);
                        Destroy(myMultiBall);
                    }
                    lives.text = "Balls " + livesLeft;
                    StartCoroutine("resetBall");
                }
            }
        }
        if (isMultiBall)
        {
            // Same bounds test as the main ball, but a copy has no lives and is just destroyed.
            if (checkBall && _t.position.y < -2.76 || myPlayerTop && checkBall && _t.position.y > 4.6)
            {
                checkBall = false;
                Destroy(gameObject);
            }
        }

        // Both balls see the empty block list. The main ball always runs SlowMotionMain and stops
        // the copy's loss check. A copy runs SlowMotionMulti only when no main ball is found;
        // otherwise it just stops the main ball's loss check.
        if (myPlayer.blocks.Count == 0 && mytest && !BossOnStage)
        {
            mytest = false;
            if (!isMultiBall)
            {
                myMultiBall = GameObject.Find("multiball");
                if (myMultiBall != null){
                    myMultiBall.GetComponent<Ball>().checkBall = false;
                }
                StartCoroutine("SlowMotionMain");
            }
            else
            {
                myBall = GameObject.Find("Ball");
                if (myBall != null){
                    myBall.GetComponent<Ball>().checkBall = false;
                }
                else
                {
                    StartCoroutine("SlowMotionMulti");
                }
            }
        }
    }

    /// <summary>
    /// Moves the ball to its spawn point with the collider off and velocity zero, shows a 3-second
    /// countdown, then re-enables the ball and relaunches it. checkBall is set first, because the
    /// spawn height of -1.45 is inside the bounds, so no second loss is counted while waiting.
    /// </summary>
    private IEnumerator resetBall()
    {
        GetComponent<SphereCollider>().enabled = false;
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        checkBall = true;
        gameObject.transform.position = new Vector3(0f, -1.45f, -5.83f);
        GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
        myChild.enableEmission = true;
        gameEndStats.SetActive(true);
        gameStatsLabel.text = "New ball in\n3";
        yield return new WaitForSeconds(1f);
        gameStatsLabel.text = "New ball in\n2";
        yield return new WaitForSeconds(1f);
        gameStatsLabel.text = "New ball in\n1";
        yield return new WaitForSeconds(1f);
        GetComponent<SphereCollider>().enabled = true;
        gameStatsLabel.text = string.Empty;
        gameEndStats.SetActive(false);
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        // Undoes speed-ups and paddle resizes from the lost ball's run before relaunching.
        minSpeed = resetMinSpeed;
        maxSpeed = resetMaxSpeed;
        myPlayer.PaddleNormalSize();
		if (myPlayerTop){
            myPlayerTop.GetComponent<Player2>().PaddleNormalSize();
		}
        // Velocity is set directly to minSpeed upward, since the ball was at rest and the clamp
        // skips zero speed; the force adds on top.
        GetComponent<Rigidbody>().velocity = new Vector3(0f, minSpeed, 0f);
		gameObject.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0f, minSpeed, 0f));
        myChild.enableEmission = false;
    }

    private void FixedUpdate()
    {
        // Example: speed 12 with maxSpeed 10 divides velocity by 1.2 to give 10; speed 2 with
        // minSpeed 5 divides by 0.4 to give 5. Direction is kept in both cases.
        curSpeed = Vector3.Magnitude(GetComponent<Rigidbody>().velocity);
        if (curSpeed > maxSpeed)
        {
            GetComponent<Rigidbody>().velocity /= (curSpeed / maxSpeed);
        }
        // The curSpeed > 0 test skips a ball at rest, avoiding division by zero and keeping a
        // resetting ball still.
        if (curSpeed < minSpeed && curSpeed > 0)
        {
            GetComponent<Rigidbody>().velocity /= (curSpeed / minSpeed);
        }




        // Sphere-casts upward from the position stored at the paddle hit; if nothing is hit,
        // applyEnglish stays set and the cast is retried next step from the same point.
        if (applyEnglish && Physics.SphereCast(ballPos, .5f, Vector3.up, out hit, 20))
        {
            ballX = hit.point.x;
            playerX = myPlayer.hit.point.x;
            // Offset of the ball's hit from the paddle's own hit point, as Player stores it;
            // positive means to the right.
            differencePosition = ballX - playerX;
            parts = differencePosition * englishEffect;

            ballEnglish = myPlayer.transform.position;
            // Example: englishEffect 10 and offset 0.7 give parts 7, beyond 5.5, so the sideways
            // force is 7 times englishEdgesMultiplier; offset 0.3 gives a plain force of 3. An
            // offset of exactly 0 adds no force.
            if (differencePosition > 0)
            {
                if (parts > 5.5)
                {
                    // The upward part is the paddle's y position plus paddleForceUp.
                    GetComponent<Rigidbody>().AddRelativeForce(new Vector3(differencePosition * englishEffect * englishEdgesMultiplier,
                        ballEnglish.y + paddleForceUp, 0F));
                }
                else if (parts <= 5.5 && parts > 0)
                { 
                GetComponent<Rigidbody>().AddRelativeForce(new Vector3(differencePosition * englishEffect,
                    ballEnglish.y + paddleForceUp, 0F));
                }
                
            }
            else if (differencePosition < 0)
            {
                if (parts < -5.5)
                {
                    GetComponent<Rigidbody>().AddRelativeForce(new Vector3(differencePosition * englishEffect * englishEdgesMultiplier,
                       ballEnglish.y + paddleForceUp, 0F));
                }
                else if (parts < 0 && parts >= -5.5)
                {
                    GetComponent<Rigidbody>().AddRelativeForce(new Vector3(differencePosition * englishEffect,
                         ballEnglish.y + paddleForceUp, 0F));
                }
            }
            applyEnglish = false;
        }
    }

/// <summary>
/// Waits 1.5 seconds of scaled time, then shows the back button.
/// </summary>
IEnumerator showBack()
    {
        yield return new WaitForSeconds(1.5f);
        backButton.SetActive(true);
    }

    /// <summary>
    /// Writes 1 under UnlockStage plus the next scene index, so scene 3 stores UnlockStage4; the
    /// key ends at 1 whether or not it existed.
    /// </summary>
    public void StageUnlock()
    {
        int currentStage = Application.loadedLevel;

        int nextStage = currentStage + 1;

        if (!PlayerPrefs.HasKey("UnlockStage" + nextStage)) {
            PlayerPrefs.SetInt("UnlockStage" + nextStage, 1);
        }else {
            PlayerPrefs.SetInt("UnlockStage" + nextStage, 1);
        }
    }

    /// <summary>
    /// Ends play for the main ball: hides both paddles, sets gameDone, slows time and spawns the
    /// countdown effect. After the wait, if the block list is still empty, it unlocks the next
    /// stage, explodes the remaining balls, computes the final score, starts the back-button
    /// display and shows the saved name or Anonim.
    /// </summary>
    private IEnumerator SlowMotionMain()
    {
        myAudioSource.GetComponent<AudioSource>().clip = soundLoseBall;
        myAudioSource.GetComponent<AudioSource>().Play();
        if (myPlayerTop){
            myPlayerTop.SetActive(false);
        }
        player.SetActive(false);
        gameDone = true;
        
        Time.timeScale = 0.1f;
        // Scaling the physics step by the same factor keeps the number of physics steps per game
        // second unchanged, so motion stays smooth while slowed.
        Time.fixedDeltaTime *= Time.timeScale;
        if (finalCountdown != null)
        {
            Instantiate(finalCountdown, transform.position, Quaternion.identity);
        }
        // WaitForSeconds uses scaled time, so at 0.1 this lasts about 4 real seconds.
        yield return new WaitForSeconds(0.4f);
        Time.timeScale = 1f;
        // Sets the physics step to 0.01 and caps a frame's delta at about a third of a second.
        Time.fixedDeltaTime = 0.01f;
        Time.maximumDeltaTime = 0.3333333f;
        // if no more blocks left it means that player win
        if (myPlayer.blocks.Count < 1)
        {
            myAudioSource.GetComponent<AudioSource>().clip = soundGameEndExplosion;
            myAudioSource.GetComponent<AudioSource>().Play();
            StageUnlock();
            if (ballExplosion != null)
            {
                //destroy balls and instantiate explosion fx
                myMultiBall = GameObject.Find("multiball");
                if (myMultiBall != null)
                {
                    Instantiate(ballExplosion, myMultiBall.transform.position, Quaternion.identity);
                    Destroy(myMultiBall);

                    Instantiate(ballExplosion, originalBall.transform.position, Quaternion.identity);
                    // originalBall may be this object; the destroy takes effect at frame end, so
                    // the lines below still run.
                    Destroy(originalBall);

                    scoreManagement.CalculateFinalScore();
                    showStats.StartCoroutine("showBackButton");
                    if (PlayerPrefs.HasKey("PlayerName"))
                    {
                        nameLabel.text = PlayerPrefs.GetString("PlayerName");
                    }
                    else
                    {
                        nameLabel.text = "Anonim";
                    }
                }
                else
                {
                    StageUnlock();
                    Instantiate(ballExplosion, originalBall.transform.position, Quaternion.identity);
                    Destroy(originalBall);

                    scoreManagement.CalculateFinalScore();
                    showStats.StartCoroutine("showBackButton");
                    if (PlayerPrefs.HasKey("PlayerName"))
                    {
                        nameLabel.text = PlayerPrefs.GetString("PlayerName");
                    }
                    else
                    {
                        nameLabel.text = "Anonim";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same slow-motion finish, run by a multiball copy when no main ball exists; it acts only if a
    /// multiball object is found, and it uses the multi-ball final score.
    /// </summary>
    private IEnumerator SlowMotionMulti()
    {
        myAudioSource.GetComponent<AudioSource>().clip = soundLoseBall;
        myAudioSource.GetComponent<AudioSource>().Play();
        if (myPlayerTop){
            myPlayerTop.SetActive(false);
        }
        player.SetActive(false);
        gameDone = true;

        Time.timeScale = 0.1f;
        Time.fixedDeltaTime *= Time.timeScale;
        if (finalCountdown != null)
        {
			Instantiate(finalCountdown, transform.position, Quaternion.identity);
        }
        yield return new WaitForSeconds(0.4f);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.01f;
        Time.maximumDeltaTime = 0.3333333f;
     
        if (myPlayer.blocks.Count < 1)
        {
            StageUnlock();
            if (ballExplosion != null)
            {
                //destroy balls and instantiate explosion fx
                myMultiBall = GameObject.Find("multiball");
                if (myMultiBall != null)
                {
                    Instantiate(ballExplosion, myMultiBall.transform.position, Quaternion.identity);
                    Destroy(myMultiBall);

                    Instantiate(ballExplosion, originalBall.transform.position, Quaternion.identity);
                    Destroy(originalBall);

                    scoreManagement.CalculateFinalScoreMulti();
                    showStats.StartCoroutine("showBackButton");
                    if (PlayerPrefs.HasKey("PlayerName"))
                    {
                        nameLabel.text = PlayerPrefs.GetString("PlayerName");
                    }
                    else
                    {
                        nameLabel.text = "Anonim";
                    }
                }
            }
        }
    }

    /// <summary>
    /// One shared AudioSource plays every sound, so each hit's clip replaces one still playing.
    /// </summary>
    private void OnCollisionEnter(Collision col)

    {
        if (col.gameObject.CompareTag("Player") || col.gameObject.CompareTag("PlayerTop"))
        {
            // Position and flag are passed to the next FixedUpdate, which applies english from
            // this point.
            ballPos = transform.position;
            applyEnglish = true;
            myAudioSource.GetComponent<AudioSource>().clip = soundHitPlayer;
            myAudioSource.GetComponent<AudioSource>().Play();

            if (wallExplosion != null)
            {
                Instantiate(wallExplosion, transform.position, Quaternion.identity);
            }
        }

        if (col.gameObject.CompareTag("Walls"))
        {
            myAudioSource.GetComponent<AudioSource>().clip = soundHitWall;
            myAudioSource.GetComponent<AudioSource>().Play();
            if (wallExplosion != null)
            {
                Instantiate(wallExplosion, transform.position, Quaternion.identity);
            }
        }

        if (col.gameObject.CompareTag("Block"))
        {
            myAudioSource.GetComponent<AudioSource>().clip = soundHitBrick;
            myAudioSource.GetComponent<AudioSource>().Play();
            if (blockExplosion != null)
            {
                Instantiate(blockExplosion, transform.position, Quaternion.identity);
            }
        }

        if (col.gameObject.CompareTag("Create Multiball"))
        {
            // The power-up object is destroyed on contact and Player is told to start a multiball.
            Destroy(col.gameObject);
            myPlayer.triggerMultiBall();
        }
    }

    /// <summary>
    /// Adds velocity times multiplier, so 0.1 turns speed 5 into 5.5; FixedUpdate still caps the
    /// result at maxSpeed.
    /// </summary>
    public void IncreaseBallSpeed()
    {
        GetComponent<Rigidbody>().velocity += GetComponent<Rigidbody>().velocity * multiplier;
    }
}
