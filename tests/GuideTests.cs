/*
 * Drives TourialScene with scripted input strings through Run and checks the screen text it
 * returns, the events caught by Recorder and the GameManager statics. Each test opens the scene
 * first. The screen text begins with "== SceneName ==", and "(paused)" marks a guide page holding
 * the game. PlayToPage3 replays one full pass through pages 1 and 2, so it is shared by the tests
 * that must reach page 3.
 */
using UnityEngine;
using Xunit;

// The guide (TourialScene), played through the host.
public class GuideTests : GameTest {

	/// <summary>
	/// Press and release of the jump button are the only player input the guide tests use.
	/// </summary>
	const string P = "press JumpButton", R = "release JumpButton";

	// Page 1's jump, page 2's jump, double jump and flight, then waits on page 3.
	static string PlayToPage3()
	{
		// The 0.5 s wait between the last press and release holds the jump long enough to fly; in
		// all, the waits add up to 8.7 s.
		return Run("wait 2.5", P, R, "wait 2.5", P, R, "wait 0.6", P, R, "wait 0.6", P, "wait 0.5", R, "wait 2");
	}

	static float PlayerX()
	{
		return GameObject.Find("Player").transform.position.x;
	}

	[Fact]
	public void ABookPausesOnItsPageUntilTheJumpIsReleased()
	{
		Open("TourialScene");
		// Right after opening, a press is answered with "no active object" instead of a screen.
		Assert.StartsWith("no active object", Run(P));
		Recorder closed = Recorder.Listen(Events.ON_GUIDE_CLOSE_EVENT);
		// Once 2.5 s have passed, a press opens page 1 and pauses the game, but the guide is not
		// closed until the release.
		string screen = Run("wait 2.5", P);
		Assert.StartsWith("== TourialScene (paused) ==", screen);
		Assert.Contains("PageText: 松开跳跃按钮跳跃", screen);
		Assert.Contains("[JumpButtonSprite:", screen);
		Assert.Empty(closed.got);
		// The position is taken while paused, so any later gain can only come from play after the
		// release.
		float x = PlayerX();
		screen = Run(R, "wait 0.5");
		Assert.Single(closed.got);
		Assert.StartsWith("== TourialScene ==", screen);
		Assert.DoesNotContain("PageText", screen);
		Assert.DoesNotContain("JumpButtonSprite", screen);
		// More than half a unit covered in 0.5 s shows the game is running again.
		Assert.True(PlayerX() > x + 0.5f);
	}

	[Fact]
	public void Page2LeadsThroughJumpDoubleJumpAndFlight()
	{
		Open("TourialScene");
		string screen = Run("wait 2.5", P, R, "wait 2.5");
		Assert.StartsWith("== TourialScene (paused) ==", screen);
		Assert.Contains("PageText: 在空中再按跳跃按钮二段跳", screen);
		// The page closes during the jump; 0.5 s in, it comes back to ask for the double jump.
		Assert.DoesNotContain("PageText", Run(P, R, "wait 0.3"));
		screen = Run("wait 0.2");
		Assert.StartsWith("== TourialScene (paused) ==", screen);
		Assert.Contains("PageText: 在空中再按跳跃按钮二段跳", screen);
		screen = Run(P, R, "wait 0.6");
		Assert.StartsWith("== TourialScene (paused) ==", screen);
		Assert.Contains("FlyPageText: 按住跳跃按钮飞行", screen);
		// The leading newline makes the check match only a line that starts with PageText, so the
		// FlyPageText line does not count.
		Assert.DoesNotContain("\nPageText", screen);
		screen = Run(P);
		Assert.StartsWith("== TourialScene ==", screen);
		Assert.DoesNotContain("PageText", screen);
		// The fly bar width must be three digits starting with 1 (100 to 199) after 0.4 s of
		// holding.
		Assert.Matches(@"FlyBarSprite: UI_FlyBar w=1\d\d\]", Run("wait 0.4"));
	}

	[Fact]
	public void ClosingPage3EndsTheGuideRewardingTheFirstTimeOnly()
	{
		Open("TourialScene");
		Recorder done = Recorder.Listen(Events.ON_ACHIEVEMENT_COMPLETE_EVENT);
		Assert.Contains("PageText: 引导结束", PlayToPage3());
		Assert.Contains("AchievementNameLabel: 新手上路", Run(P, R));
		// Assert.Single returns the only event, and its index 0 is the guide's achievement.
		Assert.Equal(0, Assert.Single(done.got).arguments["index"]);
		Assert.Equal(1000, GameManager.TotalCoins);
		Assert.True(GameManager.IsPlayGuideGame && GameManager.IsPlayGuideGameSuccess);
		Assert.StartsWith("== StandByScene ==", Run("wait 1"));

		// A second pass shows no achievement and leaves the 1000 coins unchanged.
		Run("load TourialScene");
		PlayToPage3();
		Assert.DoesNotContain("AchievementNameLabel", Run(P, R));
		Assert.StartsWith("== StandByScene ==", Run("wait 1"));
		Assert.Equal(1000, GameManager.TotalCoins);
		// With the guide already done, Play in the achievement scene starts GameScene, not the
		// guide as in MenuTests.
		Assert.StartsWith("== GameScene ==", Run("load AchievementScene", "click PlayButton", "wait 1"));
	}

	[Fact]
	public void DyingInTheGuideOffersARetryOrGivingUp()
	{
		Open("TourialScene");
		// The release comes without a press; 2 s later the retry dialog is on screen.
		string screen = Run("wait 2.5", R, "wait 2");
		Assert.Contains("ContentLabel: 你太差劲了", screen);
		Assert.Contains("OKButton: 重来", screen);
		Assert.Contains("CancelButton: 放弃", screen);
		Assert.StartsWith("== TourialScene ==", Run("click OKButton", "wait 0.5"));
		// After a retry the player is back near the start, below x = 1.
		Assert.True(PlayerX() < 1);
		// The second death is closed with Cancel, which leads to StandByScene.
		Assert.StartsWith("== StandByScene ==", Run("wait 2.5", R, "wait 2", "click CancelButton", "wait 0.5"));
	}

	[Fact]
	public void PrideBoxGivesThePrizeOnlyWhenPaid()
	{
		Open("TourialScene");
		Assert.Contains("ContentLabel: 购买正版激活", Run("click PrideButton"));
		string screen = Run("click OKButton");
		Assert.Contains("ContentLabel: 购买失败", screen);
		Assert.Contains("CancelButton: 取消", screen);
		// A failed payment leaves only a Cancel button.
		Assert.DoesNotContain("OKButton", screen);
		Assert.StartsWith("== StandByScene ==", Run("click CancelButton", "wait 0.5"));
		// The sum is zero, so neither coins nor gems were granted.
		Assert.Equal(0, GameManager.TotalCoins + GameManager.TotalGem);

		// From here on, phone payments in this test are answered as paid.
		AndroidJavaObject.AnswerPaid = true;
		screen = Run("load TourialScene", "click PrideButton", "click OKButton");
		Assert.Contains("ContentLabel: 获得5000金币和10水晶", screen);
		Assert.Contains("CancelButton: 确定", screen);
		// Confirming the prize leaves the guide on its pause screen.
		Assert.Contains("PauseScreen: 暂停中", Run("click CancelButton"));
		Assert.Equal(5000, GameManager.TotalCoins);
		Assert.Equal(10, GameManager.TotalGem);
	}
}
