// The levels, built in code as the engine would load them from scenes: the objects, names, tags,
// layers, components and wiring that the scripts look up.
using UnityEngine;

/// <summary>
/// The registration order fixes level indexes, and each build runs on every load, making fresh
/// objects. Inactive objects are wired by direct reference because GameObject.Find only returns
/// active ones.
/// </summary>
public static class Levels
{
	// Where the high-score server listens; each level's HighScoreManager is pointed at it.
	public static string serverPrefix = "http://127.0.0.1:8089/";

	public static void Register()
	{
		// Program loads index 0, this menu, at start.
		Engine.AddLevel("MainMenu", MainMenu);
		Engine.AddLevel("Stage1", () => Stage(false));
		Engine.AddLevel("Stage2", () => Stage(true));
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects. Deactivating a parent hides
	/// every child through activeInHierarchy.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// This sets world position and x/y scale, keeping z scale. The default z of -5.83 matches the
	/// paddles' zPosition.
	/// </summary>
	static GameObject At(this GameObject o, float x, float y, float width = 1, float height = 1, float z = -5.83f)
	{
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(width, height, o.transform.localScale.z);
		return o;
	}

	/// <summary>
	/// A disabled collider makes the object refuse enter, exit and hit commands until it is
	/// switched on.
	/// </summary>
	static GameObject Box(this GameObject o, bool enabled = true)
	{
		o.AddComponent<BoxCollider>().enabled = enabled;
		return o;
	}

	static UILabel Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<UILabel>();

	static HighScoreManager HighScores()
	{
		var manager = Obj("HighScoreManager").AddComponent<HighScoreManager>();
		// The trailing "?" lets HighScoreManager append "name=X&score=300" directly.
		manager.addScoreURL = serverPrefix + "addscore?";
		manager.highscoreURL = serverPrefix + "scores";
		return manager;
	}

	static void MainMenu()
	{
		// Among the panels only StartPanel starts active. The rest stay hidden until a script or
		// an "open" command shows them.
		var startPanel = Obj("StartPanel");
		var mainPanel = Obj("MainPanel", active: false);
		var helpButton = Obj("HelpButton", mainPanel);
		var musicToggle = Obj("MusicToggle", mainPanel);
		var soundToggle = Obj("SoundFXToggle", mainPanel);
		var helpPanel = Obj("HelpPanel", active: false);
		var helpBack = Obj("HelpBack", helpPanel);
		var stageSelectPanel = Obj("StageSelectPanel", active: false);
		var stageSelectPanelButtons = Obj("StageSelectPanelButtons", active: false);
		var highScoresPanel = Obj("HighScoresPanel", active: false);
		// Back holds the panels directly because they are inactive and so invisible to
		// GameObject.Find.
		var back = Obj("Back", highScoresPanel).AddComponent<Back>();
		back.stageSelectPanel = stageSelectPanel;
		back.stageSelectPanelButtons = stageSelectPanelButtons;
		back.highScoresPanel = highScoresPanel;
		back.highScore = HighScores();

		var help = helpButton.AddComponent<Help>();
		help.helpPanel = helpPanel;
		help.mainPanel = mainPanel;
		var helpback = helpBack.AddComponent<Helpback>();
		helpback.helpPanel = helpPanel;
		helpback.mainPanel = mainPanel;
		// The toggle is added before its script, so a click's SendMessage reaches the toggle first
		// and flips value before the script's OnClick, if it has one, runs.
		var musicCheck = musicToggle.AddComponent<UIToggle>();
		musicToggle.AddComponent<musicEnable>().music = musicCheck;
		var soundFXCheck = soundToggle.AddComponent<UIToggle>();
		soundToggle.AddComponent<soundEnable>().soundfx = soundFXCheck;

		var startup = Obj("Startup").AddComponent<startup>();
		startup.startPanel = startPanel;
		startup.mainPanel = mainPanel;
		startup.musicCheck = musicCheck;
		startup.soundFXCheck = soundFXCheck;
		var menuMusic = Obj("MenuMusic");
		menuMusic.AddComponent<AudioSource>();
		menuMusic.AddComponent<menumusic>();
		Obj("Admob").AddComponent<Admob>();
	}

	/// <summary>
	/// The part up to the bosses branch is shared. Stage1 then adds two more bricks, a top wall, a
	/// trigger and a spinner, and Stage2 instead adds a top paddle, two bosses, door traps and
	/// camera areas.
	/// </summary>
	static void Stage(bool bosses)
	{
		// The MainCamera tag is what Camera.main looks for. The camera sits at y 1, z -10, in
		// front of the play field.
		var camera = Obj("Main Camera", tag: "MainCamera").At(0, 1, z: -10);
		camera.AddComponent<Camera>();
		// The 20 by 20 box is centred on the camera's x and y and spans y -9 to 11, covering the
		// view, which reaches y -4 to 6 at orthographic size 5.
		var touchscreen = Obj("Touchscreen", tag: "touchscreen").At(0, 1, 20, 20, 0).Box();
		touchscreen.layer = 10;
		// y -2.5 is the same value Paddle gives Player as yPosition below.
		var playerObject = Obj("Player", tag: "Player").At(0, -2.5f, 1.6f, 0.32f).Box();
		var ballObject = Obj("Ball", tag: "Ball").At(0, -1.45f, 0.3f, 0.3f);
		// At keeps the z scale of 1, so this line makes the ball uniformly 0.3.
		ballObject.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		ballObject.AddComponent<SphereCollider>();
		ballObject.AddComponent<Rigidbody>();
		ballObject.AddComponent<MeshRenderer>();
		ballObject.AddComponent<ParticleSystem>();
		var createMultiball = Obj("CreateMultiball", tag: "Create Multiball").At(1.5f, 0.5f, 0.6f, 0.3f).Box();
		var blocks = Obj("Blocks");
		// PowerUp1 is the template Block clones on a last hit. It stays live in the scene itself
		// with its body and script.
		var powerUp = Obj("PowerUp1").At(-2.8f, 4, 0.3f, 0.3f).Box();
		powerUp.AddComponent<Rigidbody>();
		powerUp.AddComponent<powerup1>();
		var blue = new Material("Blue");
		// Block1 has 1 hit and 100 points, and its chance of 100 drops a power-up on every break.
		Brick("Block1", blocks, -1, 1, 100, 100, blue, powerUp);
		foreach (var (name, x) in new[] { ("WallLeft", -3.2f), ("WallRight", 3.2f) })
		{
			// Each wall is 12 tall at y 0, so it spans y -6 to 6, the same as its upLimit and
			// downLimit.
			var walls = Obj(name, tag: "Walls").At(x, 0, 0.2f, 12).Box().AddComponent<Walls>();
			walls.englishEffect = 5;
			walls.upLimit = 6;
			walls.downLimit = -6;
		}
		var lives = Label("BallsLabel");
		var scoreLabel = Label("ScoreLabel");
		var stageLabel = Label("StageLabel");
		Label("PowerUpLabel").gameObject.AddComponent<PowerUpText>();

		// GameEndStats starts hidden, and Ball and ShowStats receive its labels and buttons
		// directly.
		var gameEndStats = Obj("GameEndStats", active: false);
		var gameStatsLabel = Label("GameStatsLabel", gameEndStats);
		var nameLabel = Label("NameLabel", gameEndStats);
		var replay = Obj("Replay", gameEndStats).AddComponent<replaystage>();
		// Back and Next are inactive themselves as well as under the hidden panel, so showing
		// GameEndStats alone leaves them hidden.
		var backButton = Obj("BackButton", gameEndStats, false);
		backButton.AddComponent<BackToMenu>();
		var nextButton = Obj("NextButton", gameEndStats, false);
		var gameStats = Obj("GameStats", active: false);
		var confirmPanelReplay = Obj("ConfirmPanelReplay", active: false);
		replay.ConfirmPanelReplay = confirmPanelReplay;
		replay.GameEndedPanel = gameEndStats;
		// The replay confirm uses the same yesrestart script as the pause menu's YesRestart.
		var yesReplay = Obj("YesReplay", confirmPanelReplay).AddComponent<yesrestart>();
		var noReplay = Obj("NoReplay", confirmPanelReplay).AddComponent<noreplay>();
		noReplay.ConfirmPanelReplay = confirmPanelReplay;
		noReplay.GameEndedPanel = gameEndStats;

		var pauseMenuPanel = Obj("PauseMenuPanel", active: false);
		var continueGame = Obj("Continue", pauseMenuPanel).AddComponent<ContinueGame>();
		var restartButton = Obj("Restart", pauseMenuPanel).AddComponent<restart>();
		var endGame = Obj("EndGame", pauseMenuPanel).AddComponent<Endgame>();
		var confirmPanel = Obj("ConfirmPanel", active: false);
		var yes = Obj("Yes", confirmPanel).AddComponent<yes>();
		var no = Obj("No", confirmPanel).AddComponent<No>();
		var confirmPanelRestart = Obj("ConfirmPanelRestart", active: false);
		var yesRestart = Obj("YesRestart", confirmPanelRestart).AddComponent<yesrestart>();
		var noRestart = Obj("NoRestart", confirmPanelRestart).AddComponent<norestart>();
		// These chained assignments give all four scripts the one pause panel.
		restartButton.PauseMenuPanel = noRestart.PauseMenuPanel = endGame.PauseMenuPanel = no.PauseMenuPanel = pauseMenuPanel;
		restartButton.ConfirmPanelRestart = noRestart.ConfirmPanelRestart = confirmPanelRestart;
		endGame.ConfirmPanel = no.ConfirmPanelEnd = confirmPanel;

		var music = Obj("Music").AddComponent<AudioSource>();
		var soundFX = Obj("SoundFX").AddComponent<AudioSource>();
		var sound = Obj("Sound");
		var check = sound.AddComponent<checkForSound>();
		check.music = music;
		check.soundFx = soundFX;
		var checkDuringGame = sound.AddComponent<soundCheckDuringGame>();
		checkDuringGame.checkMyMusic = music;
		checkDuringGame.checkMySoundFX = soundFX;

		// These components are added after the objects above exist. Block's Awake, run at the next
		// frame, finds Player and ScoreManagement by name because both are active then.
		var player = playerObject.AddComponent<Player>();
		var ball = ballObject.AddComponent<Ball>();
		var scoreManagement = Obj("ScoreManagement").AddComponent<ScoreManagement>();
		var showStats = Obj("ShowStats").AddComponent<ShowStats>();
		// Player gets y -2.5 here, and Stage2 gives PlayerTop 4.2 below.
		Paddle(player, -2.5f, ball, pauseMenuPanel);
		continueGame.player = yes.player = yesRestart.player = yesReplay.player = player;

		ball.player = playerObject;
		// The starting limits are also stored as the reset values.
		ball.minSpeed = ball.resetMinSpeed = 5;
		ball.maxSpeed = ball.resetMaxSpeed = 8;
		ball.multiplier = 0.1f;
		ball.paddleForceUp = 50;
		ball.myPlayer = player;
		ball.englishEffect = 10;
		ball.englishEdgesMultiplier = 2;
		// The explosion and countdown objects start inactive.
		ball.wallExplosion = Obj("WallExplosion", active: false);
		ball.blockExplosion = Obj("BlockExplosion", active: false);
		ball.ballExplosion = Obj("BallExplosion", active: false);
		ball.finalCountdown = Obj("FinalCountdown", active: false);
		ball.lives = lives;
		ball.gameStatsLabel = gameStatsLabel;
		ball.nameLabel = nameLabel;
		ball.gameEndStats = gameEndStats;
		ball.livesStart = 3;
		ball.myBall = ballObject;
		ball.PowerMultiBall = createMultiball;
		ball.soundLoseBall = new AudioClip("LoseBall");
		ball.soundGameEndExplosion = new AudioClip("GameEndExplosion");
		ball.soundHitBrick = new AudioClip("HitBrick");
		ball.soundHitWall = new AudioClip("HitWall");
		ball.soundHitPlayer = new AudioClip("HitPlayer");
		// Ball gets the SoundFX object rather than its AudioSource.
		ball.myAudioSource = soundFX.gameObject;
		ball.scoreManagement = scoreManagement;
		ball.showStats = showStats;

		scoreManagement.mainBall = ball;
		scoreManagement.penaltypoints = 5;
		scoreManagement.powerUpScoreValue = 250;
		// The stage builds its own HighScoreManager, separate from the menu's, since loading a
		// level removes every object.
		scoreManagement.highScores = HighScores();
		scoreManagement.currentStage = stageLabel;
		scoreManagement.score = scoreLabel;

		showStats.backButton = backButton;
		showStats.nextButton = nextButton;
		showStats.gameStats = gameStats;
		showStats.gameEndStats = gameEndStats;
		showStats.scoreManagement = scoreManagement;
		showStats.gameStatsLabel = gameStatsLabel;

		// Stage1 returns here, so everything below exists only in Stage2.
		if (!bosses)
		{
			Brick("Block2", blocks, 0, 2, 200, 0, blue, powerUp);
			Brick("Block3", blocks, 1, 1, 100, 0, blue, powerUp);
			Obj("WallTop", tag: "Walls").At(0, 4.5f, 6.4f, 0.2f).Box().AddComponent<WallTop>().englishEffect = 5;
			// TriggerAllBlue gets the Blocks parent, whose child bricks it can turn blue through
			// Block.ConvertAllToBlue.
			Obj("AllBlueTrigger").At(0, 3.5f, 6, 0.2f).Box().AddComponent<TriggerAllBlue>().allBlocks = blocks;
			var spinner = Obj("Spinner").AddComponent<rotateObject>();
			spinner.degreesPerSecond = 90;
			spinner.RotateRight = true;
			return;
		}

		// PlayerTop sits at y 4.2, where Stage1 has its top wall at 4.5.
		var playerTopObject = Obj("PlayerTop", tag: "PlayerTop").At(0, 4.2f, 1.6f, 0.32f).Box();
		var playerTop = playerTopObject.AddComponent<Player2>();
		Paddle(playerTop, 4.2f, ball, pauseMenuPanel);
		continueGame.playerTop = playerTop;

		// Both bosses stand at y 3, at x -1 and 1, and Ball is told only of Boss1.
		var boss1 = Obj("Boss1", tag: "Boss").At(-1, 3, 0.8f, 0.8f).Box();
		var boss2 = Obj("Boss2", tag: "Boss").At(1, 3, 0.8f, 0.8f).Box();
		ball.BossOnStage = true;
		ball.Boss = boss1;
		// Boss1 has 10 health and turns left at 45 degrees a second. Boss2 has 5 and does not
		// rotate. Each is given the other.
		var rotatingBoss = Boss(boss1, 10, ball, Label("BossHealthLabel1"), boss2);
		rotatingBoss.rotateBoss = true;
		rotatingBoss.RotateLeft = true;
		rotatingBoss.degreesPerSecond = 45;
		Boss(boss2, 5, ball, Label("BossHealthLabel2"), boss1);

		var doorTrap = Obj("DoorTrap");
		var doorTimer = Label("DoorTimerLabel");
		// The door triggers are not placed, so each stays at the origin with unit scale.
		var door1 = Obj("DoorTrigger1").Box().AddComponent<doorTrigger>();
		var door2 = Obj("DoorTrigger2").Box().AddComponent<doorTrigger>();
		door1.doorTrap = door2.doorTrap = doorTrap;
		door1.doorTimeout = door2.doorTimeout = 3;
		door1.textTimerLabel = door2.textTimerLabel = doorTimer;
		// Each door trigger refers to the other as trigger1.
		door1.trigger1 = door2.gameObject;
		door2.trigger1 = door1.gameObject;
		var left = Obj("LeftTrigger").Box().AddComponent<leftTrigger>();
		left.doorTrapLeft = Obj("DoorTrapLeft");
		left.doorTimeout = 2;
		var right = Obj("RightTrigger").Box().AddComponent<rightTrigger>();
		right.doorTrap = Obj("DoorTrapRight");
		right.doorTimeout = 3;
		right.myTextTimer = Obj("TimerHUD").AddComponent<HUDText>();

		// cameraMove sits on the ball object, so it receives the ball's trigger messages.
		var cameraMove = ballObject.AddComponent<cameraMove>();
		cameraMove.myPlayer = player;
		cameraMove.myCamera = camera;
		// Only the first camera area starts with its collider on. The other three refuse contact
		// commands until a script enables them.
		cameraMove.CamArea2from1 = Obj("CamArea2from1", tag: "a1").Box();
		cameraMove.CamArea1from2 = Obj("CamArea1from2", tag: "a2").Box(false);
		cameraMove.CamArea3from2 = Obj("CamArea3from2", tag: "a3").Box(false);
		cameraMove.CamArea2from3 = Obj("CamArea2from3", tag: "a4").Box(false);
		cameraMove.smoothTime = 0.3f;
		Obj("LeftBorder", tag: "leftBorder").Box();
		Obj("RightBorder", tag: "rightBorder").Box();
	}

	static void Brick(string name, GameObject blocks, float x, int hits, int points, int powerUpChance, Material blue, GameObject powerUp)
	{
		// Every brick sits at y 2 under Blocks with the Block tag. Block1, Block2 and Block3 take
		// x -1, 0 and 1.
		var brick = Obj(name, blocks, tag: "Block").At(x, 2, 0.9f, 0.3f).Box();
		brick.AddComponent<MeshRenderer>();
		var block = brick.AddComponent<Block>();
		block.hits = hits;
		block.points = points;
		block.powerUpChance = powerUpChance;
		block.blue = blue;
		block.powerUp = powerUp;
	}

	/// <summary>
	/// The paddle is dynamic because Player and Player2 are set through the same member names. A
	/// missing member throws only at run time.
	/// </summary>
	static void Paddle(dynamic paddle, float y, Ball ball, GameObject pauseMenuPanel)
	{
		paddle.yPosition = y;
		paddle.zPosition = -5.83f;
		paddle.xBoundary = 2.5f;
		paddle.xBoundaryRight = 2.5f;
		paddle.ball = ball;
		paddle.originalBall = ball.gameObject;
		paddle.PauseMenuPanel = pauseMenuPanel;
	}

	/// <summary>
	/// Each boss gets its own six Material instances, one for each of its health-named fields.
	/// </summary>
	static BossBox1 Boss(GameObject o, int health, Ball ball, UILabel label, GameObject other)
	{
		o.AddComponent<MeshRenderer>();
		var boss = o.AddComponent<BossBox1>();
		boss.bossHealth = health;
		boss.myBall = ball;
		boss.bossHealthLabel = label;
		boss.otherBoss = other;
		boss.Boss100 = new Material("Boss100");
		boss.Boss80 = new Material("Boss80");
		boss.Boss60 = new Material("Boss60");
		boss.Boss40 = new Material("Boss40");
		boss.Boss20 = new Material("Boss20");
		boss.Boss10 = new Material("Boss10");
		return boss;
	}
}
