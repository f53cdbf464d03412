/*
 * Starts the game, or loads one menu scene, then clicks buttons by name through Run and checks the
 * screen text and the GameManager statics. Some tests set totals or skill levels before the scene
 * loads, because the scene shows them when it opens. The buying tests flip
 * AndroidJavaObject.AnswerPaid partway through to compare an unpaid phone payment with a paid one.
 */
using UnityEngine;
using Xunit;

// The menu scenes, played through the host.
public class MenuTests : GameTest {

	[Fact]
	public void StartUpGoesThroughTheSplashToTheStartMenu()
	{
		string screen = Host.Start();
		Assert.StartsWith("== StartScene ==", screen);
		foreach (string button in new[] { "StartButton", "MoreGamesButton", "CloseButton", "AboutCompanyButton", "HelpButton" })
			Assert.Contains(button + ": ", screen);
		// The splash must take at least 2 s of game time before the start menu appears.
		Assert.True(Time.time >= 2f);
	}

	[Fact]
	public void StartMenuButtons()
	{
		// The company info is hidden until its button is clicked.
		Assert.DoesNotContain("CompanyInfo", Host.Start());
		Assert.Contains("CompanyInfo: ", Run("click AboutCompanyButton"));
		Assert.Contains("HelpInfo: ", Run("click HelpButton"));
		Assert.Contains("opened URL: ", Run("click MoreGamesButton"));
		Assert.Contains("quit called", Run("click CloseButton"));
		string screen = Run("click StartButton", "wait 1");
		Assert.StartsWith("== StandByScene ==", screen);
		Assert.Contains("model RunnerStandBy(Clone)", screen);
	}

	[Fact]
	public void AchievementSceneShowsTotalsAndRowsAndLeaves()
	{
		Host.Start();
		GameManager.TotalCoins = 123;
		GameManager.TotalGem = 45;
		GameManager.TotalRunStep = 678;
		string screen = Run("load AchievementScene");
		// Coins and gems are padded to 10 digits and run steps to 7, so 678 becomes 0000678.
		Assert.Contains("TotalGoldLabel: 0000000123\nTotalGemLabel: 0000000045\nMaxRunStepLabel: 0000678", screen);
		Assert.Contains("CharacterNameLabel: Runner\nCharacterCNNameLabel: 奔跑者", screen);
		// Splitting on the row prefix gives one more piece than there are rows, so the count is 17
		// rows, numbered 0 to 16.
		Assert.Equal(17, screen.Split("\nAchievementItem").Length - 1);
		Assert.Contains("AchievementItem16: 成就大师", screen);
		Assert.StartsWith("== StandByScene ==", Run("click BackButton", "wait 1"));
		// The guide has not been played yet, so Play leads to TourialScene.
		Assert.StartsWith("== TourialScene ==", Run("load AchievementScene", "click PlayButton", "wait 1"));
	}

	[Fact]
	public void ShopSceneListsItemsAndBuysByPhone()
	{
		string screen = Open("ShopScene");
		Assert.Equal(6, GameManager.shopManager.ItemList.Count);
		foreach (ItemData item in GameManager.shopManager.ItemList)
			Assert.Contains("NameLabel: " + item.Name + "\nGoldLabel: ￥" + item.price + "\n", screen);
		// The payment is not answered as paid, so the first buy fails.
		Assert.Contains("ContentLabel: 购买失败", Run("click BuyButton"));
		AndroidJavaObject.AnswerPaid = true;
		screen = Run("click BuyButton");
		// The item name is wrapped in colour markup, and the gem total rises from 0 to 10.
		Assert.Contains("ContentLabel: 购买[ffff00]水晶x10[-]成功", screen);
		Assert.Contains("TotalGemLabel: 0000000010", screen);
	}

	[Fact]
	public void UpgradeSceneBuysWithCoinsOrOffersToPay()
	{
		Host.Start();
		GameManager.TotalCoins = 2000;
		// Skill index 1 is set to its maximum, so only the other four rows read Level 1/5.
		SkillData full = GameManager.GetSkillDataWithIndex(1);
		full.level = full.maxLevel;
		string screen = Run("load UpgradeScene");
		Assert.Equal(4, screen.Split("LevelLabel: Level 1/5").Length - 1);
		// Rows are numbered from 1, so row 2 is the maxed skill, and clicking it opens no dialog.
		Assert.DoesNotContain("ContentLabel", Run("click SkillItem(Clone) 2"));

		// Row 1 is skill index 0; its price uses up exactly the 2000 coins.
		screen = Run("click SkillItem(Clone) 1");
		Assert.Contains("LevelLabel: Level 2/5", screen);
		Assert.Contains("ContentLabel: 购买成功", screen);
		Assert.Contains("TotalGoldLabel: 0000000000", screen);

		// Coins are now short; OK offers to pay by phone, which fails while unpaid, so the level
		// stays 2.
		Assert.Contains("ContentLabel: 金币不够", Run("click SkillItem(Clone) 1"));
		Assert.Contains("ContentLabel: 购买失败", Run("click OKButton"));
		Assert.Equal(2, GameManager.GetSkillDataWithIndex(0).level);

		// Row 5 is priced in gems; with none in hand, OK leads to the shop.
		Assert.Contains("ContentLabel: 水晶不够", Run("click SkillItem(Clone) 5"));
		Assert.StartsWith("== ShopScene ==", Run("click OKButton", "wait 1"));
	}

	[Fact]
	public void GameOverSceneShowsTheStageAndPlaysAgainOrLeaves()
	{
		Host.Start();
		GameManager.saveStageStep = 321;
		GameManager.saveStageCoin = 45;
		string screen = Run("load GameOverScene");
		Assert.Contains("StageRunStepLabel: 321\nStageGoldLabel: 45", screen);
		// The guide has not been played, so Yes starts TourialScene; once it is marked played, Yes
		// starts GameScene.
		Assert.StartsWith("== TourialScene ==", Run("click YesButton", "wait 1"));
		GameManager.SetIsPlayGuideGame();
		Assert.StartsWith("== GameScene ==", Run("load GameOverScene", "click YesButton", "wait 1"));
		Assert.StartsWith("== StandByScene ==", Run("load GameOverScene", "click NoButton", "wait 1"));
	}

	[Fact]
	public void SecondClickWhileLoadingIsIgnored()
	{
		Open("AchievementScene");
		// Two touches in one frame: both would be due together.
		Host.Find("PlayButton").SendMessage("OnClick");
		Assert.StartsWith("== TourialScene ==", Run("click BackButton", "wait 1"));
		// A fresh load clears the pending change, so Back works again.
		Assert.StartsWith("== StandByScene ==", Run("load UpgradeScene", "click BackButton", "wait 1"));
	}
}
