/*
 * Plays the game scene through the host and checks the results. Each test drives the scene with
 * text commands such as load, wait, press, release and click. It then asserts on the returned
 * screen text and on live objects such as the player's transform. Open, or Host.Start plus a load,
 * must come before any Run. Put spawns item prefabs next to the player, so a test can trigger a
 * pickup or hazard at a known moment. Recorder.Listen captures events so tests can count speed
 * changes.
 */
using UnityEngine;
using Xunit;

// The run (the game scene), played through the host.
public class RunTests : GameTest {

	/// <summary>
	/// Looked up by name on every access, so it follows the current scene after a reload. X and Y
	/// read through it.
	/// </summary>
	static Transform Player => GameObject.Find("Player").transform;
	static float X => Player.position.x;
	static float Y => Player.position.y;
	/// <summary>
	/// GameObject.Find skips inactive objects, so reading Bar while the fly bar is hidden throws.
	/// </summary>
	static float Bar => GameObject.Find("FlyBarSprite").transform.localScale.x;

	// Puts RandMap's item i at the player's position plus (dx, dy).
	static GameObject Put(int i, float dx = 0.3f, float dy = 0.3f)
	{
		// The tests depend on fixed indices into this list, such as 0 for a coin and 10 for a
		// MoGu. Reordering ItemPrefabList breaks them.
		GameObject prefab = GameObject.Find("RandMap").GetComponent<RandMap>().ItemPrefabList[i];
		// The default offset of (0.3, 0.3) puts the item just ahead of and above the player, so
		// the next short wait picks it up.
		return (GameObject)Object.Instantiate(prefab, Player.position + new Vector3(dx, dy, 0), Quaternion.identity);
	}

	[Fact]
	public void RunGoesOverNewCardsShowsTheBestStepAndSpeedsUp()
	{
		// A fixed seed makes the generated cards repeat, including the asserted -0.5..5.7 span.
		Random.seed = 1;
		Host.Start();
		// A best step of 10 appears as the seven-digit label 0000010.
		GameManager.TotalRunStep = 10;
		string screen = Run("load GameScene", "wait 1");
		// Listening starts after the load, so only speed changes made during the run are counted.
		Recorder speed = Recorder.Listen(Events.CHANGE_LEVEL_RUN_SPEED_EVENT);
		Assert.Contains("MaxRunStepLabel: 0000010\n", screen);
		Assert.Contains("cards: -0.5..5.7 ", screen);
		Assert.True(X > 1.5f);

		// The presses give a jump and a double jump, then a held press flies for 6.5 s. By the
		// time the player lands, the first card group is gone and the best-step label shows the
		// current whole x.
		screen = Run("press JumpButton", "release JumpButton", "press JumpButton", "release JumpButton", "press JumpButton", "wait 6.5", "release JumpButton", "wait 0.8");
		Assert.Contains("grounded", screen);
		Assert.Contains("MaxRunStepLabel: " + ((int)X).ToString("0000000") + "\n", screen);
		Assert.Null(GameObject.Find("cardGroup_0"));
		Transform cards = GameObject.Find("CardContainer").transform;
		Assert.True(cards.GetChild(cards.childCount - 1).GetChild(0).position.x > X);
		Assert.Single(speed.got);
		Assert.Equal(0.1f, speed.got[0].arguments["RunSpeedLevel"]);
		float x = X;
		Run("wait 0.3");
		// Covering more than 0.93 units in 0.3 s shows that the raised speed level has taken
		// effect.
		Assert.True(X - x > 0.93f);
	}

	[Fact]
	public void JumpDoubleJumpThenFlyWhileTheBarLastsAndRefillAfterLanding()
	{
		Open("GameScene");
		Run("press JumpButton", "release JumpButton");
		Assert.True(Y > 0.8f);
		float y = Y;
		Run("wait 0.5");
		Assert.True(Y < y);
		y = Y;
		// After the double jump the button shows the fly sprite, so the next press flies instead
		// of jumping.
		Assert.Contains("[JumpButtonSprite: UI_FlyButton", Run("press JumpButton", "release JumpButton"));
		Assert.True(Y > y);

		Run("press JumpButton", "wait 1");
		y = Y;
		float w = Bar;
		Assert.True(w < 200);
		// While the button is held, height rises and the bar shrinks.
		Run("wait 1");
		Assert.True(Y > y && Bar < w);
		// By now the bar is used up: it is hidden, the button reverts and the player is grounded.
		// The bar only reappears between one and two seconds later.
		string screen = Run("wait 5.5");
		Assert.DoesNotContain("FlyBarSprite", screen);
		Assert.Contains("[JumpButtonSprite: UI_JumpButton", screen);
		Assert.Contains("grounded", screen);
		Assert.DoesNotContain("FlyBarSprite", Run("wait 1"));
		Assert.Contains("FlyBarSprite", Run("wait 1"));
	}

	[Fact]
	public void FallingToMinus4Point5KillsAndAsksToRevive()
	{
		Open("GameScene");
		float y = Y;
		// The loop steps one frame at a time, capped at 150 frames. y keeps the previous frame's
		// height, so the checks show death comes exactly when Y crosses -4.5 and no prompt appears
		// before it.
		for (int i = 0; i < 150 && !PlayerController.Instance.isDead; i++)
		{
			Assert.DoesNotContain("ContentLabel", Host.Screen());
			y = Y;
			Frames(1);
		}
		Assert.True(y > -4.5f && Y <= -4.5f && X > 5.7f);
		Assert.Contains("ContentLabel: 要使用2粒水晶复活吗?\nOKButton: 复活\nCancelButton: 放弃", Host.Screen());
	}

	[Fact]
	public void ReviveTakesTwoCrystalsElseTheShopAndGivingUpEndsTheRun()
	{
		Random.seed = 1;
		Open("GameScene");
		// Two gems pay for exactly one revive.
		GameManager.TotalGem = 2;
		GameManager.TotalCoins = 100;
		GameManager.TotalRunStep = 3;
		Put(1, 2, -0.2f);
		Run("wait 4");
		float x = X;
		// With two gems, OK revives the player, leaves the gem count at 0 and lets the run
		// continue.
		string screen = Run("click OKButton");
		Assert.False(PlayerController.Instance.isDead);
		Assert.True(X > x);
		Assert.Contains("GemLabel: 0000000000", screen);
		Assert.Equal(0, GameManager.TotalGem);

		Run("wait 1.5");
		Assert.False(PlayerController.Instance.isDead);
		// After a revive the player rushes: more than 10 units forward, at least 1.6 high, with
		// RushSE playing.
		Assert.True(X > x + 10 && Y >= 1.6f && AudioController.Playing.Contains("RushSE"));
		for (int i = 0; i < 60 && !PlayerController.Instance.isDead; i++)
			Run("wait 0.5");
		// With no gems left, OK opens the shop instead. Closing the shop brings back the revive
		// prompt.
		screen = Run("click OKButton");
		Assert.Contains("ShopItem5: ", screen);
		Assert.DoesNotContain("ContentLabel", screen);
		Assert.Contains("ContentLabel: 要使用2粒水晶复活吗?", Run("click CloseShopButton"));
		// steps is the whole x at death. Giving up reports it and the stage coins, adds the coins
		// to the 100 set earlier, and makes steps the new best.
		int steps = (int)X;
		int coins = int.Parse(GameObject.Find("CoinLabel").GetComponent<UILabel>().text);
		Assert.True(coins >= 5);
		screen = Run("click CancelButton", "wait 0.2");
		Assert.Contains("== GameOverScene ==\nStageRunStepLabel: " + steps + "\nStageGoldLabel: " + coins + "\n", screen);
		Assert.Equal(100 + coins, GameManager.TotalCoins);
		Assert.Equal(steps, GameManager.TotalRunStep);

		// steps is above 10 after the rush, so a death at 8 leaves the best unchanged.
		Assert.Contains("StageRunStepLabel: 8\n", Run("load GameScene", "wait 4", "click CancelButton", "wait 0.2"));
		Assert.Equal(steps, GameManager.TotalRunStep);
	}

	[Fact]
	public void CoinsDoubleCoinAndGemsAddToTheStageCoins()
	{
		Open("GameScene");
		Run("wait 0.5");
		Put(0);
		string screen = Run("wait 0.2");
		Assert.Contains("CoinLabel: 1\n", screen);
		Assert.Contains("[Ring(Clone): yellowRing", screen);
		Put(5);
		// Double coin is active, so the next pickup of item 1 adds 10 instead of 5, taking the
		// label from 1 to 11.
		Assert.Contains("[Tip(Clone): coinx2", Run("wait 0.2"));
		Put(1);
		Assert.Contains("CoinLabel: 11\n", Run("wait 0.2"));

		Put(2);
		Run("wait 0.2");
		Put(2);
		screen = Run("wait 0.2");
		Assert.Contains("CoinLabel: 21\n", screen);
		Assert.Contains("[Sprite: UI_GemFrame w=61] x3", screen);
		Assert.Contains("[Sprite (UI_RedGem): UI_RedGem w=38] x2", screen);
		// The third gem completes the three frames, clears the gem sprites and raises coins from
		// 21 to 76.
		Put(2);
		screen = Run("wait 0.2");
		Assert.Contains("CoinLabel: 76\n", screen);
		Assert.DoesNotContain("Gem w=", screen);
	}

	[Fact]
	public void AttractPullsACoinAndSpeedUpRunsFasterForItsTime()
	{
		Open("GameScene");
		Run("wait 0.5");
		Recorder speed = Recorder.Listen(Events.GET_PLAYER_SPEED_STATUS_EVENT);
		Put(6);
		// This coin is out of reach and only counts if Attract pulls it in. The next coin is aimed
		// at the player directly.
		Put(0, 2, 1.5f);
		Put(0, 2.5f, 1.5f).GetComponent<ItemCoin>().target = Player;
		string screen = Run("wait 0.5");
		Assert.Contains("[Tip(Clone): Attract", screen);
		Assert.Contains("CoinLabel: 2\n", screen);

		Put(7);
		Assert.Contains("[Tip(Clone): SpeedUp", Run("wait 0.2"));
		float x = X;
		Run("wait 0.3");
		Assert.True(X - x > 1.5f);
		// About ten seconds after pickup, the speed status event has fired once with true and then
		// once with false.
		Run("wait 9");
		Assert.Single(speed.got);
		Assert.True((bool)speed.got[0].arguments["isSpeedUP"]);
		Run("wait 1");
		Assert.False((bool)speed.got[1].arguments["isSpeedUP"]);
	}

	[Fact]
	public void FlyRecoverRefillsTheBarAndRushGoesItsSteps()
	{
		Open("GameScene");
		Run("press JumpButton", "release JumpButton", "press JumpButton", "release JumpButton", "press JumpButton", "wait 2");
		float w = Bar;
		// This fly-recover item sits in the flying player's path and widens the bar by more than
		// 30.
		Put(9, 0, 0.8f);
		Run("wait 0.3");
		Assert.True(Bar > w + 30);

		Run("release JumpButton", "wait 2");
		Put(8);
		int from = (int)X;
		string screen = Run("wait 0.2");
		Assert.Contains("playing rush", screen);
		Assert.Contains("RushSE", AudioController.Playing);
		// The loop runs frame by frame until RushSE stops, capped at 300 frames. By then the rush
		// has carried the player 70 to 72 units.
		for (int i = 0; i < 300 && AudioController.Playing.Contains("RushSE"); i++)
			Frames(1);
		Assert.InRange(X - from, 70, 72);
		Assert.DoesNotContain("playing rush", Run("wait 1.5"));
	}

	[Fact]
	public void GameShopBuysCrystalsByPhoneAndClosesToThePauseScreen()
	{
		Open("GameScene");
		string screen = Run("wait 0.5", "click openGameShopBtn");
		for (int i = 0; i < 6; i++)
			Assert.Contains("ShopItem" + i + ": " + GameManager.shopManager.ItemList[i].Name, screen);
		// Payment fails until AnswerPaid is set. After that, ShopItem0 adds 10 gems. CancelButton
		// closes each result dialog.
		Assert.Contains("ContentLabel: 支付失败", Run("click ShopItem0"));
		AndroidJavaObject.AnswerPaid = true;
		Assert.Contains("GemLabel: 0000000010", Run("click CancelButton", "click ShopItem0"));
		screen = Run("click CancelButton", "click CloseShopButton");
		Assert.Contains("PauseScreen: 暂停中", screen);
		Assert.DoesNotContain("ShopItem0", screen);
	}

	[Fact]
	public void PauseButtonShowsThePauseScreenAndStopsTheRun()
	{
		Open("GameScene");
		Assert.DoesNotContain("PauseScreen", Run("wait 0.5"));
		string screen = Run("click PauseButton");
		Assert.StartsWith("== GameScene (paused) ==", screen);
		Assert.Contains("PauseScreen: 暂停中", screen);
		float x = X;
		Assert.True(x > 0.5f);
		Run("wait 1");
		// While paused, a one-second wait leaves X unchanged.
		Assert.Equal(x, X);
	}

	[Fact]
	public void MoGuGetsAWarningMarkerThatFollowsItsHeight()
	{
		Open("GameScene");
		Run("wait 0.5");
		GameObject mogu = Put(10, 4, 0);
		Assert.Contains("[MoGu1(Clone)_tip: UI_Waring", Run("wait 0.1"));
		Transform tip = mogu.GetComponent<MoGu>().WaringItem.transform;
		Assert.Equal("MoGu1(Clone)_tip", tip.name);
		float y = tip.position.y;
		// Raising the MoGu by 2 lifts its warning marker by more than 0.5 within one frame.
		mogu.transform.position += new Vector3(0, 2, 0);
		Frames(1);
		Assert.True(tip.position.y > y + 0.5f);
	}
}
