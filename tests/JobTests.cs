using UnityEngine;
using Xunit;
using static Play;

public class JobTests
{
	[Fact]
	public void BlocksBreakScoreSpeedUpAndDropPowerUps()
	{
		Load(1);
		Do("wait 3.1", "hit Ball Block1", "wait 0.05");
		Assert.Equal("Score: 100", Text("ScoreLabel"));
		Assert.True(Get<Rigidbody>("PowerUp1(Clone)").velocity.y < 0);
		Assert.Equal(5.5f, Get<Rigidbody>("Ball").velocity.y, 3);
		Assert.Null(Obj("Block1"));
	}
}
