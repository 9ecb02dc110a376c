/*
 * Runs the example game end to end. Each test loads a level through Play.Load, often with saved
 * settings given as pref commands. It then steers the level with Do commands such as wait, click,
 * hit, enter, move, key and touch, and checks panels, labels, components and PlayerPrefs by object
 * name. Level 0 holds the menu panels and levels 1 and 2 the stages. Load clears PlayerPrefs,
 * resets Time and reloads the level, so every reload starts alike. Static lists such as
 * AdMobAndroid.requests still carry over unless cleared.
 */
using UnityEngine;
using Xunit;
using static Play;

// One test a job, each through the example's levels and commands.
public class JobTests
{
	[Fact]
	public void FirstLaunchStoresSoundOnAndReturningPlayerSkipsTheStartPanel()
	{
		// Load empties PlayerPrefs first, so this is a first launch with nothing saved.
		Load(0);
		Assert.True(Obj("StartPanel").activeSelf);
		Assert.False(Obj("MainPanel").activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Assert.Equal(1, PlayerPrefs.GetInt("soundfx"));
		// A saved PlayerName is what makes the player a returning one. The toggles show the
		// reverse of the stored setting, so music 0 reads as a ticked MusicToggle and soundfx 1 as
		// an unticked SoundFXToggle.
		Load(0, "PlayerName Ann", "music 0", "soundfx 1");
		Assert.False(Obj("StartPanel").activeSelf);
		Assert.True(Obj("MainPanel").activeSelf);
		Assert.True(Get<UIToggle>("MusicToggle").value);
		Assert.False(Get<UIToggle>("SoundFXToggle").value);
	}

	[Fact]
	public void SettingsTogglesFlipTheSavedSettingAndTheToggle()
	{
		Load(0, "PlayerName Ann", "music 1", "soundfx 0");
		// Each click flips the stored 0 or 1 and the toggle with it: music goes from 1 to 0 with
		// its toggle ticked, and soundfx from 0 to 1 with its toggle cleared.
		Do("wait 0.02", "click MusicToggle", "click SoundFXToggle");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.True(Get<UIToggle>("MusicToggle").value);
		Assert.Equal(1, PlayerPrefs.GetInt("soundfx"));
		Assert.False(Get<UIToggle>("SoundFXToggle").value);
	}

	[Fact]
	public void AudioFollowsTheSettings()
	{
		Load(0, "PlayerName Ann", "music 0", "soundfx 1");
		Assert.True(Get<AudioSource>("MenuMusic").mute);
		// The pref is changed with no click, yet the mute follows within one 0.02 s wait, so the
		// audio follows the setting while the level runs.
		Do("pref music 1", "wait 0.02");
		Assert.False(Get<AudioSource>("MenuMusic").mute);
		// Level 1 has its own Music and SoundFX sources, each muted while its setting is 0.
		Load(1, "music 1", "soundfx 0");
		Assert.False(Get<AudioSource>("Music").mute);
		Assert.True(Get<AudioSource>("SoundFX").mute);
		Do("pref soundfx 1", "pref music 0", "wait 0.02");
		Assert.False(Get<AudioSource>("SoundFX").mute);
		Assert.True(Get<AudioSource>("Music").mute);
	}

	[Fact]
	public void HelpSwapsWithTheMainPanelAndBack()
	{
		Load(0, "PlayerName Ann");
		Do("click HelpButton");
		Assert.True(Obj("HelpPanel").activeSelf);
		Assert.False(Obj("MainPanel").activeSelf);
		Do("click HelpBack");
		Assert.False(Obj("HelpPanel").activeSelf);
		Assert.True(Obj("MainPanel").activeSelf);
	}

	[Fact]
	public void BackFromHighScoresShowsStageSelectAndClearsTheListAddress()
	{
		Load(0, "PlayerName Ann");
		Do("open HighScoresPanel", "click Back");
		Assert.True(Obj("StageSelectPanel").activeSelf);
		Assert.True(Obj("StageSelectPanelButtons").activeSelf);
		Assert.False(Obj("HighScoresPanel").activeSelf);
		// Leaving the list also empties the address string held by HighScoreManager.
		Assert.Equal("", Get<HighScoreManager>("HighScoreManager").highscoreURL);
	}

	[Fact]
	public void MenuAsksForABannerAndKeepsTheScreenAwake()
	{
		// requests is static and outlives earlier loads, so it is emptied first. sleepTimeout is
		// set to 0 so that the check below can only pass if loading the menu changed it.
		AdMobAndroid.requests.Clear();
		Screen.sleepTimeout = 0;
		Load(0);
		Assert.Equal(new[] { "init YOUR_ADMOB_PUBLISHER_ID", "createBanner smartBanner at BottomCenter" }, AdMobAndroid.requests);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void StageCountsDownThenLaunchesTheBallUp()
	{
		Load(1);
		// The countdown starts at 3 and reads 1 two seconds later. The ball stays hidden until the
		// count ends, then leaves straight up at 5.
		Assert.Equal("Game starts in\n3", Text("GameStatsLabel"));
		Assert.False(Get<MeshRenderer>("Ball").enabled);
		Do("wait 2");
		Assert.Equal("Game starts in\n1", Text("GameStatsLabel"));
		Do("wait 1.1");
		Assert.False(Obj("GameEndStats").activeSelf);
		Assert.True(Get<MeshRenderer>("Ball").enabled);
		Assert.Equal(5, Get<Rigidbody>("Ball").velocity.y, 3);
	}

	[Fact]
	public void PaddlesFollowTheMouseAndTouches()
	{
		Load(2);
		// The screen is 800 wide, so mouse x 460 is 60 pixels right of the middle and puts both
		// paddles at 1.25 while the bottom one keeps y -2.5. The touch at 340 then gives -1.25
		// even though the mouse still sits at 460.
		Do("mouse 460 100", "wait 0.02");
		Assert.Equal(1.25f, Obj("Player").transform.position.x, 3);
		Assert.Equal(1.25f, Obj("PlayerTop").transform.position.x, 3);
		Assert.Equal(-2.5f, Obj("Player").transform.position.y, 3);
		Do("touch 340 400", "wait 0.02");
		Assert.Equal(-1.25f, Obj("Player").transform.position.x, 3);
		Assert.Equal(-1.25f, Obj("PlayerTop").transform.position.x, 3);
	}

	[Fact]
	public void BallSpeedIsClampedAndTheTopPaddleDoublesItsClimb()
	{
		Load(2);
		Do("wait 3.1");
		var body = Get<Rigidbody>("Ball");
		// A velocity of 20 is cut to the limit of 8 within 0.05 s, and a hit on the top paddle
		// turns a climb of 3 into 6.
		body.velocity = new Vector3(0, 20, 0);
		Do("wait 0.05");
		Assert.Equal(8, body.velocity.magnitude, 3);
		body.velocity = new Vector3(0, 3, 0);
		Do("hit Ball PlayerTop");
		Assert.Equal(6, body.velocity.y, 3);
	}

	[Fact]
	public void BlocksBreakScoreSpeedUpAndDropPowerUps()
	{
		Load(1);
		// Block1 breaks at one hit for 100 points. Block2 needs two hits, and its second brings
		// the score to 300. Each hit multiplies the ball's speed by 1.1, so 5 becomes 5.5 and then
		// 6.05. A broken block leaves Player.blocks, and by then a PowerUp1 clone is falling.
		Do("wait 3.1", "hit Ball Block1", "hit Ball Block2", "wait 0.05");
		Assert.Equal("Score: 100", Text("ScoreLabel"));
		Assert.True(Get<Rigidbody>("PowerUp1(Clone)").velocity.y < 0);
		Assert.Equal(5 * 1.1f * 1.1f, Get<Rigidbody>("Ball").velocity.y, 3);
		Assert.Null(Obj("Block1"));
		Assert.Equal(new[] { "Block2", "Block3" }, Get<Player>("Player").blocks.ConvertAll(b => b.name));
		Do("hit Ball Block2", "wait 0.02");
		Assert.Equal("Score: 300", Text("ScoreLabel"));
		Assert.Null(Obj("Block2"));
	}

	[Fact]
	public void PowerUpsTakeEffectAndShowTheirMessage()
	{
		Load(1);
		// Touching the paddle uses up the power-up and shows a message. The reload gives a fresh
		// stage, so each effect can then be sent to the power-up by name.
		Do("wait 0.1", "enter PowerUp1 Player", "wait 0.02");
		Assert.Null(Obj("PowerUp1"));
		Assert.NotEqual("", Text("PowerUpLabel"));
		Load(1);
		Obj("PowerUp1").SendMessage("PowerUpGivePoints");
		// The stage starts with 2 balls, so the extra ball shows 3, and the power-up label empties
		// again about two seconds later.
		Assert.Equal("Score: 250", Text("ScoreLabel"));
		Assert.Equal("+ 250 points", Text("PowerUpLabel"));
		Obj("PowerUp1").SendMessage("PowerUpExtraBall");
		Assert.Equal("Balls 3", Text("BallsLabel"));
		Assert.Equal("+ Ball", Text("PowerUpLabel"));
		Do("wait 2.1");
		Assert.Equal("", Text("PowerUpLabel"));
	}

	[Fact]
	public void MultiballJoinsFromThePowerBlockAndLeavesWithoutALife()
	{
		Load(1);
		// The CreateMultiball block disappears on a hit and brings in a second ball with the
		// multiball material at speed 5. When that ball drops below, it is destroyed without
		// costing a ball.
		Do("wait 3.1", "hit Ball CreateMultiball", "wait 0.1");
		Assert.Null(Obj("CreateMultiball"));
		var multiball = Obj("multiball");
		Assert.True(multiball.activeSelf);
		Assert.Equal("multiball", multiball.GetComponent<MeshRenderer>().material.name);
		Assert.Equal(5, multiball.GetComponent<Rigidbody>().velocity.magnitude, 3);
		Do("move multiball 0 -3", "wait 0.05");
		Assert.Null(Obj("multiball"));
		Assert.Equal("Balls 2", Text("BallsLabel"));
	}

	[Fact]
	public void LostBallsRespawnUntilTheLastEndsTheGame()
	{
		Load(1);
		// Moving the ball 3 units down loses it. One ball goes, and a 3-second countdown starts
		// with the LoseBall clip and the collider off; then the ball relaunches upward. The loss
		// that comes at Balls 0 ends the game: the paddle is hidden, the ball destroyed, the name
		// label falls back to Anonim since no PlayerName was saved, and the Back button shows 5 s
		// later.
		Do("wait 3.1", "move Ball 0 -3", "wait 0.05");
		Assert.Equal("Balls 1", Text("BallsLabel"));
		Assert.Equal("New ball in\n3", Text("GameStatsLabel"));
		Assert.False(Get<SphereCollider>("Ball").enabled);
		Assert.Equal("LoseBall", Get<AudioSource>("SoundFX").clip.name);
		Do("wait 3.1");
		Assert.True(Get<SphereCollider>("Ball").enabled);
		Assert.True(Get<Rigidbody>("Ball").velocity.y > 0);
		Do("move Ball 0 -3", "wait 3.2", "move Ball 0 -3", "wait 0.05");
		Assert.Equal("Balls 0", Text("BallsLabel"));
		Assert.False(Obj("Player").activeSelf);
		Assert.Null(Obj("Ball"));
		Assert.Equal("Anonim", Text("NameLabel"));
		Do("wait 5");
		Assert.True(Obj("BackButton").activeSelf);
	}

	[Fact]
	public void ClearedStageSlowsDownThenUnlocksTheNextAndShowsTheStats()
	{
		Load(1);
		// Block1 once, Block2 twice and Block3 once clear stage 1 for 100 + 200 + 100 = 400
		// points. Clearing drops timeScale to 0.1 and hides the paddle. Nine seconds later time
		// runs normally and stage 2 is unlocked. With 2 balls left and no multiball, the score is
		// (400 - penalty) × 3 with two stars.
		Do("wait 3.1", "hit Ball Block1", "hit Ball Block2", "hit Ball Block2", "hit Ball Block3", "wait 0.1");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.False(Obj("Player").activeSelf);
		Do("wait 9");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockStage2"));
		var score = Get<ScoreManagement>("ScoreManagement");
		Assert.Equal((400 - score.scorePenaltyForTime) * 3, score.finalScore);
		Assert.Equal(score.finalScore, PlayerPrefs.GetInt("stage1"));
		Assert.EndsWith("FinalScore: " + score.finalScore + "\n* *", Text("GameStatsLabel"));
		Assert.True(Obj("BackButton").activeSelf);
		Assert.True(Obj("NextButton").activeSelf);
		// With the multiball in play at the clear, fixedDeltaTime drops to 0.02 × 0.1 = 0.002,
		// exactly one Award line is logged and three stars show.
		Load(1);
		Do("wait 3.1", "hit Ball CreateMultiball", "wait 0.1");
		Do("hit Ball Block1", "hit Ball Block2", "hit Ball Block2", "hit Ball Block3", "wait 0.1");
		Assert.Equal(0.002f, Time.fixedDeltaTime, 6);
		Do("wait 9");
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("Award"));
		Assert.EndsWith("\n* * *", Text("GameStatsLabel"));
	}

	[Fact]
	public void NewBestScoreIsPostedOnline()
	{
		// A name with a space reaches the local high-score server intact, and the server logs what
		// it stored.
		Load(1, "PlayerName Ann Lee");
		ClearStage();
		int finalScore = Get<ScoreManagement>("ScoreManagement").finalScore;
		Assert.Contains("Ann Lee " + finalScore, server.scores);
		Assert.Contains("high-score server: stored Ann Lee " + finalScore, log.ToString());
	}

	[Fact]
	public void TimePenaltyGrowsEachSecondButNotWhilePaused()
	{
		Load(1);
		// Load's 0.02 s plus 3.5 s give a penalty of 15, and five paused seconds leave it there.
		Do("wait 3.5");
		Assert.Equal(15, Get<ScoreManagement>("ScoreManagement").scorePenaltyForTime);
		Do("key Escape", "wait 5");
		Assert.Equal(15, Get<ScoreManagement>("ScoreManagement").scorePenaltyForTime);
	}

	[Fact]
	public void PauseByEscapeOrFocusLossAndResume()
	{
		Load(1);
		// Pausing sets timeScale to 0.0002, and resuming restores 1 with fixedDeltaTime 0.01.
		// Losing focus pauses the same way, and Continue resumes. On level 2 the paused
		// fixedDeltaTime is 0.000002, which is 0.01 × 0.0002, and Escape also resumes after a
		// pause from lost focus.
		Do("key Escape", "wait 0.1");
		Assert.Equal(0.0002f, Time.timeScale);
		Assert.True(Obj("PauseMenuPanel").activeSelf);
		Do("key Escape", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0.01f, Time.fixedDeltaTime);
		Assert.False(Obj("PauseMenuPanel").activeSelf);
		Do("focus false");
		Assert.Equal(0.0002f, Time.timeScale);
		Do("click Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Player>("Player").isPause);
		Assert.False(Obj("PauseMenuPanel").activeSelf);
		Load(2);
		Do("key Escape", "wait 0.1");
		Assert.Equal(0.000002f, Time.fixedDeltaTime, 9);
		Do("key Escape", "wait 0.1", "focus false", "key Escape", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Get<Player2>("PlayerTop").isPause);
		Assert.False(Obj("PauseMenuPanel").activeSelf);
	}

	[Fact]
	public void QuitAndRestartAskFirst()
	{
		Load(1);
		// Each confirmation panel replaces the panel it came from, and No brings that panel back.
		// Yes on restart reloads level 1 and Yes on quit loads the menu, both with timeScale back
		// at 1.
		Do("key Escape", "wait 0.1", "click EndGame");
		Assert.True(Obj("ConfirmPanel").activeSelf);
		Assert.False(Obj("PauseMenuPanel").activeSelf);
		Do("click No", "click Restart");
		Assert.False(Obj("PauseMenuPanel").activeSelf);
		Assert.True(Obj("ConfirmPanelRestart").activeSelf);
		Do("click NoRestart");
		Assert.True(Obj("PauseMenuPanel").activeSelf);
		Assert.False(Obj("ConfirmPanelRestart").activeSelf);
		Do("click Restart", "click YesRestart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Obj("PauseMenuPanel").activeSelf);
		Do("wait 0.02", "key Escape", "wait 0.1", "click EndGame", "click Yes");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EndPanelOffersReplayAndTheMenu()
	{
		Load(1);
		// Replay asks first in the same way. BackButton has to be opened before it can be clicked,
		// and it leads to the menu.
		Do("open GameEndStats", "click Replay");
		Assert.False(Obj("GameEndStats").activeSelf);
		Assert.True(Obj("ConfirmPanelReplay").activeSelf);
		Do("click NoReplay");
		Assert.True(Obj("GameEndStats").activeSelf);
		Assert.False(Obj("ConfirmPanelReplay").activeSelf);
		Do("click Replay", "click YesReplay");
		Assert.Equal(1, Application.loadedLevel);
		Assert.False(Obj("ConfirmPanelReplay").activeSelf);
		Do("open GameEndStats", "open BackButton", "click BackButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void DoorsOpenOnAHitAndCloseAfterTheirCountdown()
	{
		Load(2);
		// Each trigger hit opens its own door, and 1.05 s in the label reads 2. Hitting
		// LeftTrigger again then does not keep its door open, since it shuts between 2.55 and 3.15
		// s. By 4.65 s all three doors are shut, the label is empty and TimerHUD has received 3,
		// 2, 1 and 0 in turn.
		Do("hit Ball DoorTrigger1", "hit Ball LeftTrigger", "hit Ball RightTrigger", "wait 1.05");
		Assert.False(Obj("DoorTrap").activeSelf);
		Assert.False(Obj("DoorTrapLeft").activeSelf);
		Assert.False(Obj("DoorTrapRight").activeSelf);
		Assert.Equal("2", Text("DoorTimerLabel"));
		Do("hit Ball LeftTrigger", "wait 1.5");
		Assert.False(Obj("DoorTrapLeft").activeSelf);
		Do("wait 0.6");
		Assert.True(Obj("DoorTrapLeft").activeSelf);
		Do("wait 1.5");
		Assert.True(Obj("DoorTrap").activeSelf);
		Assert.Equal("", Text("DoorTimerLabel"));
		Assert.True(Obj("DoorTrapRight").activeSelf);
		Assert.Equal(new[] { "3", "2", "1", "0" }, Get<HUDText>("TimerHUD").entries);
	}

	[Fact]
	public void CameraPansInsideAnAreaAndThePaddleFlagsTheBorders()
	{
		Load(2);
		// Inside CamArea2from1 the camera moves to about x 2.86 within 2 s. Leaving the area
		// switches it off and switches on the areas leading back to 1 and on to 3. The paddle's
		// moveMyCamera is set on entering LeftBorder and cleared on leaving it.
		Do("enter Ball CamArea2from1", "wait 2");
		Assert.Equal(2.86f, Obj("Main Camera").transform.position.x, 1);
		Do("exit Ball CamArea2from1");
		Assert.False(Get<BoxCollider>("CamArea2from1").enabled);
		Assert.True(Get<BoxCollider>("CamArea1from2").enabled);
		Assert.True(Get<BoxCollider>("CamArea3from2").enabled);
		Do("enter Player LeftBorder", "wait 0.02");
		Assert.True(Get<Player>("Player").moveMyCamera);
		Do("exit Player LeftBorder");
		Assert.False(Get<Player>("Player").moveMyCamera);
	}

	[Fact]
	public void SpinnerAndBossRotate()
	{
		Load(1);
		// eulerAngles come back in 0 to 360, so the Spinner's turn after one second reads as 270.
		Do("wait 1");
		Assert.Equal(270, Obj("Spinner").transform.eulerAngles.z, 2.0);
		Load(2);
		Do("wait 1");
		Assert.Equal(45, Obj("Boss1").transform.eulerAngles.z, 1.0);
	}

	[Fact]
	public void BossesFallToBallHitsAndTheLastLetsTheStageEnd()
	{
		Load(2);
		// Boss2 falls to 5 hits and Boss1 to 10. BossOnStage stays true while a boss is left, and
		// once it is false a single Block1 hit clears level 2.
		for (int i = 0; i < 5; i++)
			Do("hit Ball Boss2");
		Do("wait 0.02");
		Assert.Null(Obj("Boss2"));
		Assert.Equal("", Text("BossHealthLabel2"));
		Assert.True(Get<Ball>("Ball").BossOnStage);
		for (int i = 0; i < 10; i++)
			Do("hit Ball Boss1");
		Assert.False(Get<Ball>("Ball").BossOnStage);
		Do("hit Ball Block1", "wait 0.1");
		Assert.Equal(0.1f, Time.timeScale);
	}

	[Fact]
	public void AllBlueTriggerMakesEveryBlockOneHitAndBlue()
	{
		Load(1);
		// Entering uses up the trigger, and Block2, which otherwise needs two hits, drops to one
		// and turns Blue.
		Do("enter Ball AllBlueTrigger", "wait 0.02");
		Assert.Null(Obj("AllBlueTrigger"));
		var block = Get<Block>("Block2");
		Assert.Equal(1, block.hits);
		Assert.Equal("Blue", Get<MeshRenderer>("Block2").material.name);
	}
}
