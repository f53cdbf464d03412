/*
 * Keeps the game's global state in statics: scene names, the shared shop and skill managers,
 * flags, and currency and progress totals stored in PlayerPrefs with no cache. Its static
 * constructor inits both managers, so skill levels are read from PlayerPrefs once, on first use of
 * the class. Buying a skill spends currency through the totals, then raises the SkillData level
 * and its saved copy together.
 */
using UnityEngine;

public static class GameManager {

	public const string START_SCENE_NAME = "StartScene";
	public const string LOADING_SCENE_NAME = "LoadingScene";
	public const string STANDBY_SCENE_NAME = "StandByScene";
	public const string SHOP_SCENE_NAME = "ShopScene";
	public const string GAME_SCENE_NAME = "GameScene";
	public const string TOURIAL_SCENE_NAME = "TourialScene";
	public const string GAMEOVER_SCENE_NAME = "GameOverScene";

	private const string MORE_GAMES_URL = "YOUR_MORE_GAMES_URL";

	public static ShopManager shopManager = new ShopManager();
	public static SkillManager skillManager = new SkillManager();

	public static bool IsLoading = false;
	public static string LoadNextSceneName = string.Empty;

	public static int saveStageStep = 0;
	public static int saveStageCoin = 0;

	public static bool PlayerCanControl = true;
	public static int Tpage = 0;
	public static float CoinMoveSpeed = 0.15f;
	public static bool IsSoundOn = true;

	static GameManager()
	{
		shopManager.init();
		skillManager.init();
	}

	#region totals
	public static int TotalCoins
	{
		get { return PlayerPrefs.GetInt("TotalCoins", 0); }
		set { PlayerPrefs.SetInt("TotalCoins", value); }
	}

	public static int TotalGem
	{
		get { return PlayerPrefs.GetInt("TotalGem", 0); }
		set { PlayerPrefs.SetInt("TotalGem", value); }
	}

	public static int TotalRunStep
	{
		get { return PlayerPrefs.GetInt("TotalRunStep", 0); }
		set { PlayerPrefs.SetInt("TotalRunStep", value); }
	}

	/// <summary>
	/// Read-modify-write of TotalCoins, so a negative num spends: with 3000 saved,
	/// SetTotalGolds(-2000) leaves 1000.
	/// </summary>
	public static void SetTotalGolds(int num)
	{
		TotalCoins += num;
	}

	public static void SetTotalGems(int num)
	{
		TotalGem += num;
	}

	/// <summary>
	/// Pads on the left with zeros: ("42", 5) gives "00042"; text already that long comes back
	/// unchanged.
	/// </summary>
	public static string StringFormatScoreString(string text, int length)
	{
		return text.PadLeft(length, '0');
	}
	#endregion

	#region character
	public static string GetCurrentCharacterName()
	{
		return "Runner";
	}

	public static string GetCurrentCharacterCNName()
	{
		return "奔跑者";
	}

	public static string GetCurrentCharacterStandByPrefab()
	{
		return "RunnerStandBy";
	}

	public static float GetCurrentCharacterFlyTime()
	{
		return 20f;
	}
	#endregion

	#region skills and achievements
	/// <summary>
	/// With five skills in SkillList, an index outside 0 to 4 makes these lookups throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static SkillData GetSkillDataWithIndex(int index)
	{
		return skillManager.GetSkill(index);
	}

	public static int GetSkillItemPriceTypeWithIndex(int index)
	{
		return skillManager.GetSkill(index).priceType;
	}

	public static int GetSkillItemPriceWithIndex(int index)
	{
		return skillManager.GetSkill(index).price;
	}

	/// <summary>
	/// Pays the price in coins for DIAMOND_BUY, in crystals otherwise, and raises the level.
	/// </summary>
	public static void SetSkillIsBuyWithIndex(int index)
	{
		SkillData skill = skillManager.GetSkill(index);
		// Skill 0 (price 2000, DIAMOND_BUY) takes 2000 from TotalCoins; neither this method nor
		// the level step checks funds or maxLevel, so callers must.
		if (skill.priceType == Constant.DIAMOND_BUY)
			SetTotalGolds(-skill.price);
		else
			SetTotalGems(-skill.price);
		SetSkillIsBuyWithIndexForBilling(index);
	}

	/// <summary>
	/// Raises the level of a skill paid by phone.
	/// </summary>
	public static void SetSkillIsBuyWithIndexForBilling(int index)
	{
		SkillData skill = skillManager.GetSkill(index);
		skill.level++;
		// Saves under the key SkillManager.AddSkill reads by list position, so raising index 0
		// from level 1 to 2 stores SkillLevel0 = 2, which survives a restart.
		PlayerPrefs.SetInt("SkillLevel" + index, skill.level);
	}

	public static void SetAchievementCompleteWithIndex(int index)
	{
		AchievementManager.dataList[index].isCreated = true;
		// Sets the in-memory flag and the saved Achievement key together.
		PlayerPrefs.SetInt("Achievement" + index, 1);
	}
	#endregion

	#region scenes
	/// <summary>
	/// Loads the scene at the end of this frame; clicks count again from then on.
	/// </summary>
	public static void LoadSceneWithName(string sceneName, bool isAsync)
	{
		IsLoading = false;
		Application.LoadLevel(sceneName);
	}

	public static void LoadingSceneAfterLoadScene(string sceneName, bool isAsync)
	{
		// The target is kept in a static because statics outlive the change to LOADING_SCENE_NAME.
		LoadNextSceneName = sceneName;
		Application.LoadLevel(LOADING_SCENE_NAME);
	}

	public static void MoreGames()
	{
		Application.OpenURL(MORE_GAMES_URL);
	}

	public static void QuitGame()
	{
		Application.Quit();
	}
	#endregion

	#region play
	public static void PauseGame(bool isPause)
	{
		// A zero timeScale freezes scaled time, so deltaTime-driven motion stops until isPause is
		// false.
		Time.timeScale = isPause ? 0f : 1f;
	}

	public static void PauseGamePlay()
	{
		PlayerCanControl = false;
	}

	public static bool IsPlayGuideGame
	{
		// A missing key reads as 0, so both guide flags start false, and GameManager only ever
		// writes 1.
		get { return PlayerPrefs.GetInt("IsPlayGuideGame", 0) == 1; }
	}

	public static bool IsPlayGuideGameSuccess
	{
		get { return PlayerPrefs.GetInt("IsPlayGuideGameSuccess", 0) == 1; }
	}

	public static void SetIsPlayGuideGame()
	{
		PlayerPrefs.SetInt("IsPlayGuideGame", 1);
	}

	public static void SetIsPlayGuideGameSuccess()
	{
		PlayerPrefs.SetInt("IsPlayGuideGameSuccess", 1);
		GameAchievement.GameGuideSuccess();
	}
	#endregion
}
