/*
 * Calls GameManager, GameAchievement, the gift-pack and billing components directly, with no scene
 * loaded, and checks totals, levels, flags and events. Frames advances the loop whenever a
 * component needs its start or an answer one frame later. Several tests build a second manager, or
 * call init again, to show that the state was saved and reads back.
 */
using UnityEngine;
using Xunit;

// The jobs that need no scene.
public class RulesTests : GameTest {

	[Fact]
	public void SkillUpgradeTakesThePriceByItsTypeAndRaisesTheLevel()
	{
		GameManager.TotalCoins = 5000;
		GameManager.TotalGem = 50;
		// For every skill, the index helpers must agree with the skill's own price and price type.
		for (int i = 0; i < GameManager.skillManager.SkillList.Count; i++)
		{
			SkillData skill = GameManager.GetSkillDataWithIndex(i);
			Assert.Equal(skill.priceType, GameManager.GetSkillItemPriceTypeWithIndex(i));
			Assert.Equal(skill.price, GameManager.GetSkillItemPriceWithIndex(i));
		}
		// Skill 0 is typed DIAMOND_BUY, yet buying it takes coins and leaves the gems at 50.
		Assert.Equal(Constant.DIAMOND_BUY, GameManager.GetSkillItemPriceTypeWithIndex(0));
		GameManager.SetSkillIsBuyWithIndex(0);
		Assert.Equal(5000 - GameManager.GetSkillItemPriceWithIndex(0), GameManager.TotalCoins);
		Assert.Equal(50, GameManager.TotalGem);
		Assert.Equal(2, GameManager.GetSkillDataWithIndex(0).level);

		// Skill 4 has the other price type and is paid in gems, with coins untouched.
		Assert.NotEqual(Constant.DIAMOND_BUY, GameManager.GetSkillItemPriceTypeWithIndex(4));
		int coins = GameManager.TotalCoins;
		GameManager.SetSkillIsBuyWithIndex(4);
		Assert.Equal(50 - GameManager.GetSkillItemPriceWithIndex(4), GameManager.TotalGem);
		Assert.Equal(coins, GameManager.TotalCoins);

		// A billing purchase raises the level without charging, and init reloads the saved level
		// of 2.
		GameManager.SetSkillIsBuyWithIndexForBilling(1);
		Assert.Equal(2, GameManager.GetSkillDataWithIndex(1).level);
		Assert.Equal(coins, GameManager.TotalCoins);
		GameManager.skillManager.init();
		Assert.Equal(2, GameManager.GetSkillDataWithIndex(1).level);
	}

	[Fact]
	public void AchievementBonusIsGivenOnce()
	{
		Recorder recorder = Recorder.Listen(Events.ON_ACHIEVEMENT_COMPLETE_EVENT);
		AchievementData data = AchievementManager.dataList[3];
		GameAchievement.GetCoinAndGemsAchievementWithIndex(3);
		// Claiming twice pays the bonus once and sends one event.
		GameAchievement.GetCoinAndGemsAchievementWithIndex(3);
		Assert.Equal(data.boundsGold, GameManager.TotalCoins);
		Assert.Equal(data.boundsGem, GameManager.TotalGem);
		Assert.Single(recorder.got);
		Assert.Equal(3, recorder.got[0].arguments["index"]);

		// Calling this twice sends only one more event, and the coins still equal the first bonus.
		GameAchievement.GameGuideSuccess();
		GameAchievement.GameGuideSuccess();
		Assert.True(AchievementManager.dataList[0].isCreated);
		Assert.Equal(2, recorder.got.Count);
		Assert.Equal(data.boundsGold, GameManager.TotalCoins);
		// Both achievement flags survive a reload.
		AchievementManager.init();
		Assert.True(AchievementManager.dataList[0].isCreated && AchievementManager.dataList[3].isCreated);
	}

	[Fact]
	public void GiftPackBoughtStateIsSavedAndReadBack()
	{
		PrecentPackManager packs = new GameObject().AddComponent<PrecentPackManager>();
		packs.init();
		packs.LoadData();
		// The packs are shown while any one remains unbought; buying Luxury alone keeps them
		// shown.
		Assert.True(packs.GetShow());
		packs.SetBuy((int)PackType.Luxury);
		Assert.True(packs.GetShow());

		// A second manager reads back the saved state; looking the pack up by name finds the same
		// Luxury pack.
		PrecentPackManager again = new GameObject().AddComponent<PrecentPackManager>();
		again.init();
		again.LoadData();
		Assert.False(again.GetItem((int)PackType.Precent).isBuy);
		Assert.True(again.GetItem("豪华大礼包").isBuy);
		again.SetBuy((int)PackType.Precent);
		// Once both packs are bought, they are no longer shown.
		Assert.False(again.GetShow());
	}

	[Fact]
	public void PayingByPhoneAnswersOnTheNextFrame()
	{
		GameObject app = new GameObject("AppContext");
		app.AddComponent<AppContext>();
		new GameObject("SDKCallBack").AddComponent<SDKCallBack>();
		// Two frames let both components start before any payment.
		Frames(2);
		Recorder recorder = Recorder.Listen(Events.ON_BUY_STATUE_EVENT);

		AppContext.me.Sdk.Pay("水晶x10", 1);
		// The answer is not sent in the same frame as the payment.
		Assert.Empty(recorder.got);
		Frames(1);
		Assert.Equal("水晶x10", recorder.got[0].arguments["itemName"]);
		Assert.Equal("FAILED", recorder.got[0].arguments["statue"]);

		AndroidJavaObject.AnswerPaid = true;
		AppContext.me.Sdk.Pay("加速跑", 1);
		Frames(1);
		Assert.Equal("加速跑", recorder.got[1].arguments["itemName"]);
		Assert.Equal("SUCCESS", recorder.got[1].arguments["statue"]);

		// An unknown item name gives no answer, even after two frames.
		AppContext.me.Sdk.Pay("no such item", 1);
		Frames(2);
		Assert.Equal(2, recorder.got.Count);
	}

	[Fact]
	public void MMBillingStartsThenAnswersWithTheItem()
	{
		// Registers a scene named Splash2, which the receiver loads within three frames after it
		// starts.
		Engine.RegisterScene("Splash2", delegate { new GameObject("Splash"); });
		new GameObject("MMBillingReciver").AddComponent<MMBillingReciver>();
		Frames(3);
		Assert.Equal("Splash2", Application.loadedLevelName);

		Recorder recorder = Recorder.Listen(Events.ON_BUY_STATUE_EVENT);
		MMBillingReciver.Billing("CODE", 7);
		Frames(1);
		// The answer carries the item ID passed in, and FAILED because no payment is answered as
		// paid.
		Assert.Equal(7, recorder.got[0].arguments["itemID"]);
		Assert.Equal("FAILED", recorder.got[0].arguments["statue"]);
	}

	[Fact]
	public void CharacterSelectPlaysItsClipThenIdles()
	{
		GameObject go = new GameObject("Character");
		Animation animation = go.AddComponent<Animation>();
		animation.AddClip("idle", 1f);
		animation.AddClip("select", 1f);
		animation.AddClip("touch", 0.5f);
		PlayerControllerCharacterSelect character = go.AddComponent<PlayerControllerCharacterSelect>();
		character.index = 1;
		character.IdleAnimationName = "idle";
		character.SelectAnimationName = "select";
		character.TouchFootAnimationName = "touch";
		Frames(2);

		// A change to another character index leaves this one idle.
		Events other = new Events(Events.CHANGE_CHARACTER_EVENT);
		other.arguments.Add("CharacterIndex", 2);
		EventManager.instance.dispatchEvent(other);
		Frames(1);
		Assert.Equal("idle", animation.playing);

		Events change = new Events(Events.CHANGE_CHARACTER_EVENT);
		change.arguments.Add("CharacterIndex", 1);
		EventManager.instance.dispatchEvent(change);
		Frames(1);
		Assert.Equal("select", animation.playing);
		// Thirty frames later the 1-second select clip has ended and idle is back.
		Frames(30);
		Assert.Equal("idle", animation.playing);

		Events buy = new Events(Events.BUY_CHARACTER_EVENT);
		buy.arguments.Add("CharacterIndex", 1);
		EventManager.instance.dispatchEvent(buy);
		Frames(1);
		Assert.Equal("touch", animation.playing);
		// Fifteen frames later the 0.5 s touch clip has ended.
		Frames(15);
		Assert.Equal("idle", animation.playing);
	}

	[Fact]
	public void EventManagerSkipsDestroyedListeners()
	{
		Recorder gone = Recorder.Listen(Events.PLAYER_DEAD_EVENT);
		Recorder kept = Recorder.Listen(Events.PLAYER_DEAD_EVENT);
		// The listener is destroyed before dispatch, so only the kept one receives the event.
		Object.Destroy(gone.gameObject);
		EventManager.instance.dispatchEvent(new Events(Events.PLAYER_DEAD_EVENT));
		Assert.Single(kept.got);
		Assert.Empty(gone.got);
	}
}
