/*
 * Pins down the numbers behind the game rules. The tests set fields or send power-up messages
 * directly, then read back scores, speeds, widths, materials and velocities. Each local helper
 * applies one input and returns what it changed, so each assert pairs an input with its expected
 * result.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

// The rules the jobs rest on, related cases grouped.
public class RuleTests
{
	[Fact]
	public void FinalScoreMultipliesByBallsAndMultiballAndRatesStars()
	{
		Load(1);
		var ball = Get<Ball>("Ball");
		var score = Get<ScoreManagement>("ScoreManagement");
		score.totalScore = 1000;
		score.scorePenaltyForTime = 120;
		// totalScore 1000 less the 120 penalty leaves 880. That is multiplied by livesLeft + 1,
		// but never by less than 1, and doubled with a multiball, so 2 lives with a multiball give
		// 880 × 3 × 2 = 5280. The stars run three for 5280, two for 3520 and 2640, one for 1760
		// and " - " for 880.
		string Rate(int livesLeft, bool multiball)
		{
			ball.livesLeft = livesLeft;
			ball.myMultiBall = multiball ? Obj("multiball") : null;
			score.CalculateFinalScore();
			return score.stars + " " + score.finalScore;
		}
		Assert.Equal("* * * 5280", Rate(2, true));
		Assert.Equal("* * 2640", Rate(2, false));
		Assert.Equal("* * 3520", Rate(1, true));
		Assert.Equal("* 1760", Rate(0, true));
		Assert.Equal("* 1760", Rate(1, false));
		Assert.Equal(" -  880", Rate(0, false));
		Assert.Equal(" -  880", Rate(-1, false));
		// The multi variant doubles even though the last Rate call set myMultiBall to null: 880 ×
		// 2 × 2 = 3520.
		ball.livesLeft = 1;
		score.CalculateFinalScoreMulti();
		Assert.Equal(3520, score.finalScore);
	}

	[Fact]
	public void SpeedPowerUpsMoveBetweenResetFastAndSlowAndWearOff()
	{
		Load(1);
		var ball = Get<Ball>("Ball");
		// Speed has three steps around the normal 5 and 8. Up multiplies both by 1.4 to 7 and
		// 11.2, and down divides by 1.6 to 3.125 and 5. A repeat at either end changes nothing,
		// and one step the other way returns to normal. Fast wears off between 9.9 and 10.1 s
		// after it was last applied.
		void After(string effect, float min, float max)
		{
			Obj("PowerUp1").SendMessage(effect);
			Assert.Equal(min, ball.minSpeed, 3);
			Assert.Equal(max, ball.maxSpeed, 3);
		}
		After("PowerUpSpeedUpBall", 7, 11.2f);
		After("PowerUpSpeedUpBall", 7, 11.2f);
		After("PowerUpSpeedDownBall", 5, 8);
		After("PowerUpSpeedDownBall", 3.125f, 5);
		After("PowerUpSpeedDownBall", 3.125f, 5);
		After("PowerUpSpeedUpBall", 5, 8);
		After("PowerUpSpeedUpBall", 7, 11.2f);
		Assert.Equal("Fast Ball (10 sec)", Text("PowerUpLabel"));
		Do("wait 9.9");
		Assert.Equal(7, ball.minSpeed, 3);
		Do("wait 0.2");
		Assert.Equal(5, ball.minSpeed, 3);
	}

	[Fact]
	public void PaddlesStepThroughThreeSizesAndGoBackToNormal()
	{
		Load(1);
		// Width steps through 1.0, 1.6 and 2.4, with 1.6 as normal, and growing also sets the
		// height to 0.48. Growth wears off to 1.6 after about 10 s. On level 2 the top-paddle
		// messages leave the bottom paddle at 1.6.
		float Width(string effect, string paddle)
		{
			Obj("PowerUp1").SendMessage(effect);
			return Obj(paddle).transform.localScale.x;
		}
		Assert.Equal(2.4f, Width("PowerUpPaddleGrow", "Player"));
		Assert.Equal(2.4f, Width("PowerUpPaddleGrow", "Player"));
		Assert.Equal(0.48f, Obj("Player").transform.localScale.y);
		Assert.Equal(1.6f, Width("PowerUpPaddleShrink", "Player"));
		Assert.Equal(1.0f, Width("PowerUpPaddleShrink", "Player"));
		Assert.Equal(1.0f, Width("PowerUpPaddleShrink", "Player"));
		Assert.Equal(1.6f, Width("PowerUpPaddleGrow", "Player"));
		Assert.Equal(2.4f, Width("PowerUpPaddleGrow", "Player"));
		Do("wait 9.9");
		Assert.Equal(2.4f, Obj("Player").transform.localScale.x);
		Do("wait 0.2");
		Assert.Equal(1.6f, Obj("Player").transform.localScale.x);
		Load(2);
		Assert.Equal(1.0f, Width("PowerUpPaddleShrinkPlayerTop", "PlayerTop"));
		Assert.Equal(1.6f, Width("PowerUpPaddleGrowPlayerTop", "PlayerTop"));
		Assert.Equal(1.6f, Obj("Player").transform.localScale.x);
	}

	[Fact]
	public void BossMaterialFollowsTheShareOfHealthLeftAndOneBossKeepsTheStage()
	{
		Load(2);
		var materials = new List<string>();
		// Health starts at 10. After each hit the material names the share left, rounded up to a
		// step of 20, so 9 of 10 gives Boss100 and 7 of 10 gives Boss80; the last point gives
		// Boss10. Boss2 is still standing, so BossOnStage stays true.
		for (int i = 0; i < 9; i++)
		{
			Do("hit Ball Boss1");
			materials.Add(Get<MeshRenderer>("Boss1").material.name);
		}
		Assert.Equal(new[] { "Boss100", "Boss80", "Boss80", "Boss60", "Boss60", "Boss40", "Boss40", "Boss20", "Boss10" }, materials);
		Assert.Equal("1", Text("BossHealthLabel1"));
		Do("hit Ball Boss1", "wait 0.02");
		Assert.Null(Obj("Boss1"));
		Assert.True(Get<Ball>("Ball").BossOnStage);
	}

	[Fact]
	public void OnlyAStrictlyBetterScoreUnderTheLimitIsSavedAndPosted()
	{
		Load(1, "PlayerName Ann", "stage1 2000");
		Do("wait 3.1");
		int posted = server.scores.Count;
		// With 2000 stored, an equal score is neither saved nor posted, and 2001 is both. 200000
		// shows CHEATER and is neither, so one new post results in all. The coroutine is started
		// by name to run the end of the stage without clearing it.
		string Finish(int finalScore)
		{
			Get<ScoreManagement>("ScoreManagement").finalScore = finalScore;
			Get<ShowStats>("ShowStats").StartCoroutine("showBackButton");
			Do("wait 5");
			return Text("GameStatsLabel");
		}
		Assert.EndsWith("FinalScore: 2000\n", Finish(2000));
		Assert.Equal(2000, PlayerPrefs.GetInt("stage1"));
		Assert.Equal(posted, server.scores.Count);
		Finish(2001);
		Assert.Equal(2001, PlayerPrefs.GetInt("stage1"));
		Assert.Equal("Ann 2001", server.scores[posted]);
		Assert.Contains("CHEATER", Finish(200000));
		Assert.Equal(2001, PlayerPrefs.GetInt("stage1"));
		Assert.Equal(posted + 1, server.scores.Count);
	}

	[Fact]
	public void UnreachableServerIsLoggedAndTheStatsStillFinish()
	{
		Load(1, "PlayerName Ann");
		// Nothing listens on loopback port 1, so the post fails and its error is logged, yet the
		// stats still reach the Back button.
		Get<HighScoreManager>("HighScoreManager").addScoreURL = "http://127.0.0.1:1/addscore?";
		ClearStage();
		Assert.Contains("There was an error posting the high score: ", log.ToString());
		Assert.True(Obj("BackButton").activeSelf);
	}

	[Fact]
	public void WallsPushAwayOnTheWayUpAndMirrorOnTheWayDownWithinTheirLimits()
	{
		Load(1);
		var body = Get<Rigidbody>("Ball");
		// The ball sits at x 3 for each hit. Climbing at 5 or 0, the right wall sets x velocity to
		// -0.02, and falling at 5 it gives +0.02. A climb of 6 or -6 leaves x velocity at 0, and
		// the top wall gives -0.1.
		float Push(string wall, float climb)
		{
			Do("move Ball 3 0");
			body.velocity = new Vector3(0, climb, 0);
			Do("hit Ball " + wall);
			return body.velocity.x;
		}
		Assert.Equal(-0.02f, Push("WallRight", 5), 4);
		Assert.Equal(-0.02f, Push("WallRight", 0), 4);
		Assert.Equal(0.02f, Push("WallRight", -5), 4);
		Assert.Equal(0, Push("WallRight", 6));
		Assert.Equal(0, Push("WallRight", -6));
		Assert.Equal(-0.1f, Push("WallTop", 5), 4);
	}

	[Fact]
	public void PaddleHitSpinsByTheOffsetWithStrongerEdges()
	{
		Load(1);
		Do("wait 3.1");
		var body = Get<Rigidbody>("Ball");
		// The ball is placed at a side offset from the paddle, at y -2. Offsets 0.3 and 0.53 give
		// 0.2 × offset (0.06 and 0.106), while ±0.7 gives 0.4 × offset (±0.28).
		float Spin(string offset)
		{
			Do("move Ball " + offset + " -2");
			body.velocity = new Vector3(0, 5, 0);
			Do("hit Ball Player", "wait 0.05");
			return body.velocity.x;
		}
		Assert.Equal(0.28f, Spin("0.7"), 3);
		Assert.Equal(-0.28f, Spin("-0.7"), 3);
		Assert.Equal(0.06f, Spin("0.3"), 3);
		Assert.Equal(0.106f, Spin("0.53"), 3);
	}

	[Fact]
	public void LinkedDoorTriggerCancelsTheOtherCountdown()
	{
		Load(2);
		// Hitting DoorTrigger2 1.05 s into DoorTrigger1's countdown sets that countdown to -1 and
		// restarts the label at 3. DoorTrap is still open 3.5 s later and shut by 4.1 s.
		Do("hit Ball DoorTrigger1", "wait 1.05", "hit Ball DoorTrigger2");
		Assert.Equal(-1, Get<doorTrigger>("DoorTrigger1").timerCountdown);
		Assert.Equal("3", Text("DoorTimerLabel"));
		Do("wait 3.5");
		Assert.False(Obj("DoorTrap").activeSelf);
		Do("wait 0.6");
		Assert.True(Obj("DoorTrap").activeSelf);
	}

	[Fact]
	public void PaddleStaysBetweenItsBoundariesAndKeepsItsPlaceWhilePaused()
	{
		Load(1);
		var player = Get<Player>("Player");
		// The paddle stays between -xBoundary and xBoundaryRight: mouse x 0 holds it at -1 and 800
		// at 2. While paused, a move back to the middle leaves it at 2.
		player.xBoundary = 1;
		player.xBoundaryRight = 2;
		Do("mouse 0 240", "wait 0.02");
		Assert.Equal(-1, player.transform.position.x);
		Do("mouse 800 240", "wait 0.02");
		Assert.Equal(2, player.transform.position.x);
		Do("key Escape", "wait 0.02", "mouse 400 240", "wait 0.02");
		Assert.Equal(2, player.transform.position.x);
	}
}
