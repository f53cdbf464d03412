/*
 * Builds each scene's object tree in code and registers it with Engine under the scene name, so
 * loading that name runs its builder. Small helpers do the building. Obj makes a named object
 * under an optional parent. Label adds a UILabel, and Button adds a UIButtonMessage that sends a
 * function name to a target on click. Prefab marks templates for Engine. Each scene's receiver
 * then has its public fields pointed at these objects, the way a scene file would wire them. Run
 * builds both the game and the guide scene, and only the guide adds its pages.
 */
using System.Collections.Generic;
using UnityEngine;

// The scenes as Unity's scene files would hold them: objects, components and wired public fields,
// prefabs with blank art and box colliders.
public static class Scenes {

	/// <summary>
	/// Names of the scenes this file owns. The other scene names come from GameManager's constants.
	/// </summary>
	public const string FIRST_SCENE_NAME = "FirstScene";
	public const string SPLASH_SCENE_NAME = "Splash2";
	public const string SCREEN_SCENE_NAME = "ScreenScene";
	public const string ACHIEVEMENT_SCENE_NAME = "AchievementScene";
	public const string UPGRADE_SCENE_NAME = "UpgradeScene";

	/// <summary>
	/// Sprite names put into the run's atlas. Every sprite built in Run uses one of these names.
	/// </summary>
	private static readonly string[] atlasSprites = {
		"SpeedUp", "coinx2", "Attract", "yellowRing", "blueRing", "UI_GemFrame", "UI_RedGem", "UI_BlueGem",
		"UI_YellowGem", "UI_JumpButton", "UI_FlyButton", "UI_FlyBar", "UI_FlyBarFlash", "UI_Waring",
	};

	/// <summary>
	/// Host.Start calls this after Engine.Reset and before loading the first scene.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(FIRST_SCENE_NAME, First);
		Engine.RegisterScene(SPLASH_SCENE_NAME, Splash);
		// The screen scene holds only its receiver object.
		Engine.RegisterScene(SCREEN_SCENE_NAME, delegate { Obj("ScreenSceneGUIReciver", null).AddComponent<ScreenSceneGUIReciver>(); });
		Engine.RegisterScene(GameManager.START_SCENE_NAME, Start);
		Engine.RegisterScene(GameManager.LOADING_SCENE_NAME, Loading);
		Engine.RegisterScene(GameManager.STANDBY_SCENE_NAME, delegate { Obj("StandBySceneManager", null).AddComponent<StandBySceneManager>(); });
		Engine.RegisterScene(ACHIEVEMENT_SCENE_NAME, Achievement);
		Engine.RegisterScene(GameManager.SHOP_SCENE_NAME, Shop);
		Engine.RegisterScene(UPGRADE_SCENE_NAME, Upgrade);
		Engine.RegisterScene(GameManager.GAMEOVER_SCENE_NAME, GameOver);
		// The game and the guide share one builder. Passing true adds the guide pages.
		Engine.RegisterScene(GameManager.GAME_SCENE_NAME, delegate { Run(false); });
		Engine.RegisterScene(GameManager.TOURIAL_SCENE_NAME, delegate { Run(true); });

		// The stand-by character prefab is registered under Config's folder prefix plus the
		// current character's prefab name, as read at registration. It has a single idle clip.
		GameObject standBy = Obj(GameManager.GetCurrentCharacterStandByPrefab(), null);
		standBy.AddComponent<Animation>().AddClip("idle", 1f);
		standBy.AddComponent<PlayerControllerStandBy>();
		Engine.RegisterPrefab(Config.CharacterResourceURL + GameManager.GetCurrentCharacterStandByPrefab(), Prefab(standBy));
	}

	#region building blocks
	/// <summary>
	/// The parent is optional, and null leaves the object at the scene root.
	/// </summary>
	static GameObject Obj(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Returns its argument, so a builder call can be wrapped inline.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		Engine.MarkPrefab(go);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// A button is a label plus a click-triggered UIButtonMessage that sends function to target.
	/// </summary>
	static GameObject Button(string name, GameObject parent, string text, GameObject target, string function)
	{
		GameObject go = Label(name, parent, text).gameObject;
		ButtonMessage(go, target, function, UIButtonMessage.Trigger.OnClick);
		return go;
	}

	static void ButtonMessage(GameObject go, GameObject target, string function, UIButtonMessage.Trigger trigger)
	{
		UIButtonMessage button = go.AddComponent<UIButtonMessage>();
		button.target = target;
		button.functionName = function;
		button.trigger = trigger;
	}

	static UISprite Sprite(string name, GameObject parent, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = Obj(name, parent).AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// The OK and Cancel buttons send OnOKClick and OnCancelClick back to the box's own object.
	/// OKButtonLabel is read from the OK button after that button is made.
	/// </summary>
	static GameObject MessageBox(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		UIMessageBox box = go.AddComponent<UIMessageBox>();
		box.ContentLabel = Label("ContentLabel", go, string.Empty);
		box.OKButton = Button("OKButton", go, "确定", go, "OnOKClick");
		box.OKButtonLabel = box.OKButton.GetComponent<UILabel>();
		box.CancelButtonLabel = Button("CancelButton", go, "取消", go, "OnCancelClick").GetComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// A root-level template with name and description labels, assigned to AchievementTipPrefab in
	/// both the shop and the run scenes.
	/// </summary>
	static GameObject AchievementTip()
	{
		GameObject go = Obj("AchievementTip", null);
		UIAchievementTip tip = go.AddComponent<UIAchievementTip>();
		tip.NameLabel = Label("AchievementNameLabel", go, string.Empty);
		tip.DescriptionLabel = Label("AchievementDescriptionLabel", go, string.Empty);
		return Prefab(go);
	}

	/// <summary>
	/// Both buttons send the same buttonClick message to gui, the scene's receiver object.
	/// </summary>
	static void BackAndPlayButtons(GameObject gui)
	{
		Button("BackButton", gui, "返回", gui, "buttonClick");
		Button("PlayButton", gui, "开始游戏", gui, "buttonClick");
	}

	// A shop row: the shop scene's has a buy button, the upgrade scene's is a button itself.
	static GameObject ShopItem(string name, bool hasBuyButton)
	{
		// The row is built at the root, not under the receiver's container, and is marked as a
		// prefab.
		GameObject go = Obj(name, null);
		UISkillShopItem item = go.AddComponent<UISkillShopItem>();
		item.NameLabel = Label("NameLabel", go, string.Empty);
		item.GoldLabel = Label("GoldLabel", go, string.Empty);
		item.InfoLabel = Label("InfoLabel", go, string.Empty);
		item.LevelLabel = Label("LevelLabel", go, string.Empty);
		item.SmallIco = Obj("SmallIco", go).AddComponent<UISprite>();
		item.GoldIco = Obj("GoldIco", go);
		// The shop row's buy button messages the row itself. The upgrade row gets a bare
		// UIButtonMessage with no target or function set here.
		if (hasBuyButton)
			Button("BuyButton", go, "购买", go, "OnBuyButtonClick");
		else
			go.AddComponent<UIButtonMessage>();
		return Prefab(go);
	}
	#endregion

	#region menu scenes
	static void First()
	{
		// AppContext lives on this object, with SDKCallBack as its child.
		GameObject app = Obj("AppContext", null);
		app.AddComponent<AppContext>();
		Obj("SDKCallBack", app).AddComponent<SDKCallBack>();
	}

	static void Splash()
	{
		// The splash moves on to the screen scene.
		Obj("SplashScreen", null).AddComponent<SplashScreen>().NextScene = SCREEN_SCENE_NAME;
	}

	static void Start()
	{
		GameObject gui = Obj("StartSceneGUIReciver", null);
		StartSceneGUIReciver reciver = gui.AddComponent<StartSceneGUIReciver>();
		Button("StartButton", gui, "开始游戏", gui, "buttonClick");
		Button("MoreGamesButton", gui, "更多游戏", gui, "buttonClick");
		Button("CloseButton", gui, "退出", gui, "buttonClick");
		Button("AboutCompanyButton", gui, "关于我们", gui, "buttonClick");
		Button("HelpButton", gui, "帮助", gui, "buttonClick");
		// The company and help texts start hidden, and the receiver holds references to both.
		reciver.CompanyInfo = Label("CompanyInfo", gui, "本游戏由本公司开发").gameObject;
		reciver.CompanyInfo.SetActive(false);
		reciver.HelpInfo = Label("HelpInfo", gui, "按跳跃按钮跳跃，空中再按二段跳，第三次按住飞行").gameObject;
		reciver.HelpInfo.SetActive(false);
	}

	static void Loading()
	{
		Obj("LoadingSceneGUIReciver", null).AddComponent<LoadingSceneGUIReciver>();
		Label("LoadingLabel", null, "Loading...");
	}

	static void Achievement()
	{
		GameObject gui = Obj("AchievementSceneGUIReciver", null);
		AchievementSceneGUIReciver reciver = gui.AddComponent<AchievementSceneGUIReciver>();
		reciver.CharacterNameLabel = Label("CharacterNameLabel", gui, string.Empty);
		reciver.CharacterCNNameLabel = Label("CharacterCNNameLabel", gui, string.Empty);
		reciver.TotalGoldLabel = Label("TotalGoldLabel", gui, string.Empty);
		reciver.TotalGemLabel = Label("TotalGemLabel", gui, string.Empty);
		reciver.MaxRunStepLabel = Label("MaxRunStepLabel", gui, string.Empty);
		// The list object serves as both the achievement GUI's host and its Container.
		GameObject list = Obj("AchievementList", gui);
		reciver.achievementGUI = list.AddComponent<UIAchievementGUI>();
		reciver.achievementGUI.Container = list;
		BackAndPlayButtons(gui);
		// The scene manager sits on a separate root object, added after the receiver is wired.
		Obj("AchievementSceneManager", null).AddComponent<AchievementSceneManager>();
	}

	static void Shop()
	{
		GameObject gui = Obj("ShopSceneGUIReciver", null);
		ShopSceneGUIReciver reciver = gui.AddComponent<ShopSceneGUIReciver>();
		reciver.TotalGoldLabel = Label("TotalGoldLabel", gui, string.Empty);
		reciver.TotalGemLabel = Label("TotalGemLabel", gui, string.Empty);
		reciver.ShopItemContainer = Obj("ShopItemContainer", gui);
		// Shop rows carry a buy button, unlike the upgrade scene's rows.
		reciver.ShopItemPrefab = ShopItem("ShopItem", true);
		reciver.MessageBoxGUI = MessageBox("MessageBox", gui);
		reciver.LoadingGUI = Label("LoadingGUI", gui, "Loading...").gameObject;
		reciver.AchievementTipPrefab = AchievementTip();
		BackAndPlayButtons(gui);
	}

	static void Upgrade()
	{
		GameObject gui = Obj("UpgradeSceneGUIReciver", null);
		UpgradeSceneGUIReciver reciver = gui.AddComponent<UpgradeSceneGUIReciver>();
		reciver.TotalGoldLabel = Label("TotalGoldLabel", gui, string.Empty);
		reciver.TotalGemLabel = Label("TotalGemLabel", gui, string.Empty);
		reciver.SkillItemContainer = Obj("SkillItemContainer", gui);
		reciver.SkillItemPrefab = ShopItem("SkillItem", false);
		reciver.MessageBoxGUI = MessageBox("MessageBox", gui);
		// No other scene built here sets soundOnOffButton.
		reciver.soundOnOffButton = Obj("SoundButton", gui).AddComponent<UICheckbox>();
		BackAndPlayButtons(gui);
	}

	static void GameOver()
	{
		GameObject gui = Obj("GameOverSceneGUIReciver", null);
		GameOverSceneGUIReciver reciver = gui.AddComponent<GameOverSceneGUIReciver>();
		reciver.StageRunStepLabel = Label("StageRunStepLabel", gui, string.Empty);
		reciver.StageGoldLabel = Label("StageGoldLabel", gui, string.Empty);
		Button("YesButton", gui, "再来一次", gui, "buttonClick");
		Button("NoButton", gui, "返回", gui, "buttonClick");
	}
	#endregion

	#region the run (game and guide scenes)
	static void Run(bool isGuide)
	{
		// Every atlas sprite is a 40 by 40 rectangle at the origin. The art is blank, and only the
		// names matter to lookups.
		UIAtlas atlas = Obj("Atlas", null).AddComponent<UIAtlas>();
		foreach (string name in atlasSprites)
		{
			UIAtlas.Sprite sprite = new UIAtlas.Sprite();
			sprite.name = name;
			sprite.outer = new Rect(0, 0, 40, 40);
			atlas.spriteList.Add(sprite);
		}

		GameObject player = Obj("Player", null);
		// GameCenter finds this object by the name "Player".
		player.tag = "Player";
		// Starts half a unit up, facing +x (90 degrees about y), the axis along which GameCenter
		// counts steps.
		player.transform.position = new Vector3(0, 0.5f, 0);
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		CharacterController controller = player.AddComponent<CharacterController>();
		// The box is 0.6 tall and centered 0.3 up, so it spans from the object's origin to 0.6
		// above it.
		controller.center = new Vector3(0, 0.3f, 0);
		controller.size = new Vector3(0.3f, 0.6f, 0.3f);
		Animation animation = player.AddComponent<Animation>();
		animation.AddClip("run", 0.8f);
		animation.AddClip("run2", 0.6f);
		animation.AddClip("quickRun", 0.6f);
		animation.AddClip("jump", 0.6f);
		animation.AddClip("rush", 0.5f);
		animation.AddClip("fall", 0.5f);
		PlayerController playerController = player.AddComponent<PlayerController>();
		playerController.RushPrefab = Prefab(Obj("RushEffect", null));
		// The fly effect is a hidden child of the player, while the rush effect is a root-level
		// prefab.
		playerController.FlyPrefab = Obj("FlyEffect", player);
		playerController.FlyPrefab.SetActive(false);
		GameObject mainCamera = Obj("Main Camera", null);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.transform.position = new Vector3(2, 1.5f, -5);
		// Parenting the camera to the player keeps it at a fixed offset from the player as the
		// player moves.
		mainCamera.transform.parent = player.transform;

		// Host.Ground finds these two roots by name and prints their children.
		Obj("CardContainer", null);
		Obj("ItemContainer", null);
		RandMap map = Obj("RandMap", null).AddComponent<RandMap>();
		map.CardListName = new List<string> { "card1", "card2", "card3" };
		map.backgroundList = new List<GameObject>();
		map.cardPrefab = Card();
		map.ItemPrefabList = ItemPrefabs();

		GameObject root = Obj("UI Root", null);
		Camera uiCamera = Obj("UICamera", root).AddComponent<Camera>();
		uiCamera.orthographicSize = 1;
		GameObject gui = Obj("GameSceneGUIReciver", root);
		GameSceneGUIReciver reciver = gui.AddComponent<GameSceneGUIReciver>();
		reciver.PauseScreenGUI = Label("PauseScreen", gui, "暂停中").gameObject;
		reciver.MessageBoxGUI = MessageBox("MessageBox", gui);
		GameObject jump = Obj("JumpButton", gui);
		// The jump button sends BtnPress on press and BtnRelease on release, so Host's press and
		// release commands drive it separately.
		ButtonMessage(jump, gui, "BtnPress", UIButtonMessage.Trigger.OnPress);
		ButtonMessage(jump, gui, "BtnRelease", UIButtonMessage.Trigger.OnRelease);
		reciver.JumpButtonSprite = Sprite("JumpButtonSprite", jump, atlas, "UI_JumpButton");
		reciver.MaxRunStepLabel = Label("MaxRunStepLabel", gui, string.Empty);
		reciver.ShopGUIContainer = Obj("ShopContainer", gui);
		reciver.ShopGUI = GameShop();
		reciver.PrideGUI = MessageBox("PrideBox", gui);
		reciver.PrideGUI.GetComponent<UIMessageBox>().SetContent("购买正版激活，获得5000金币和10水晶");
		reciver.PrideGUI.GetComponent<UIMessageBox>().SetOKButtonLabel("购买");
		// The box is built with its content and OK label already set, then hidden. The PrideButton
		// sends ShowPrideGUI to the receiver.
		reciver.PrideGUI.SetActive(false);
		reciver.AchievementTipPrefab = AchievementTip();
		Button("PauseButton", gui, "暂停", gui, "buttonClick");
		// The shop button reuses the BtnPress message, sent on press.
		ButtonMessage(Label("openGameShopBtn", gui, "商店").gameObject, gui, "BtnPress", UIButtonMessage.Trigger.OnPress);
		Button("PrideButton", gui, "正版激活", gui, "ShowPrideGUI");
		if (isGuide)
		{
			// Three guide pages, Tpage1 to Tpage3. Each has a normal text and a hidden fly text,
			// and they are added to TpageList in this order.
			string[] texts = { "松开跳跃按钮跳跃", "在空中再按跳跃按钮二段跳", "引导结束，松开跳跃按钮返回" };
			for (int i = 0; i < texts.Length; i++)
			{
				GameObject page = Obj("Tpage" + (i + 1), gui);
				UITpage tpage = page.AddComponent<UITpage>();
				tpage.NormalPage = Label("PageText", page, texts[i]).gameObject;
				tpage.FlyPage = Label("FlyPageText", page, "按住跳跃按钮飞行").gameObject;
				tpage.FlyPage.SetActive(false);
				reciver.TpageList.Add(page);
			}
		}

		GUIFlyBar flyBar = Obj("FlyBar", gui).AddComponent<GUIFlyBar>();
		flyBar.flyBar = Sprite("FlyBarSprite", flyBar.gameObject, atlas, "UI_FlyBar");
		// Scaled 200 wide and 20 tall, which Host prints as w=200.
		flyBar.flyBar.transform.localScale = new Vector3(200, 20, 1);
		flyBar.FlyBarFlashSprite = Sprite("FlyBarFlash", flyBar.gameObject, atlas, "UI_FlyBarFlash");
		flyBar.FlyBarFlashSprite.gameObject.AddComponent<TweenColor>();

		GUIGemBar gemBar = Obj("GemBar", gui).AddComponent<GUIGemBar>();
		gemBar.atlas = atlas;
		gemBar.Container = Obj("GemBarContainer", gui);

		GUITipBar tipBar = Obj("TipBar", gui).AddComponent<GUITipBar>();
		tipBar.Contariner = Obj("TipContainer", gui);
		// The tip and ring templates are made at the root and marked as prefabs.
		tipBar.TipPrefab = Prefab(Sprite("Tip", null, atlas, "SpeedUp").gameObject);
		tipBar.RingPrefab = Prefab(Sprite("Ring", null, atlas, "yellowRing").gameObject);
		tipBar.NGUICamera = uiCamera;

		WaringTipManager waring = Obj("WaringTips", gui).AddComponent<WaringTipManager>();
		GameObject waringTip = Sprite("WaringTip", null, atlas, "UI_Waring").gameObject;
		waringTip.AddComponent<WaringTipItem>();
		waring.WartingTipPre = Prefab(waringTip);
		waring.Container = Obj("WaringTipContainer", gui);
		waring.NGUICamera = uiCamera;

		// GameLogic is built last, once the labels and receiver it is wired to exist.
		GameCenter gameCenter = Obj("GameLogic", null).AddComponent<GameCenter>();
		gameCenter.coinLabel = Label("CoinLabel", gui, string.Empty);
		gameCenter.gemLabel = Label("GemLabel", gui, string.Empty);
		gameCenter.sceneGUI = reciver;
	}

	static GameObject Card()
	{
		GameObject card = Obj("Card", null);
		MapCardItem item = card.AddComponent<MapCardItem>();
		item.atlas = card.AddComponent<MeshAtlas>();
		GameObject wall = Obj("Wall", card);
		wall.tag = "Wall";
		BoxCollider box = wall.AddComponent<BoxCollider>();
		// A one-unit-square slab 0.2 thick, spanning from -0.2 up to 0, so its top face is level
		// with the card's origin.
		box.size = new Vector3(1f, 0.2f, 1f);
		box.center = new Vector3(0, -0.1f, 0);
		return Prefab(card);
	}

	static T Item<T>(List<GameObject> list, string name, float height) where T : Item
	{
		GameObject go = Obj(name, null);
		BoxCollider box = go.AddComponent<BoxCollider>();
		// Trigger colliders, so items register overlaps instead of blocking the player.
		box.isTrigger = true;
		// Every item is 0.3 wide and 1 deep. The height varies: 2.5 for the book, 0.3 for the
		// rest.
		box.size = new Vector3(0.3f, height, 1f);
		T item = go.AddComponent<T>();
		item.ItemName = name;
		list.Add(Prefab(go));
		return item;
	}

	static void Gem(List<GameObject> list, string name, int id, int gemToCoin, int coin)
	{
		ItemGem gem = Item<ItemGem>(list, name, 0.3f);
		gem.GemID = id;
		gem.GemToCoinNum = gemToCoin;
		gem.PresentCoinValue = coin;
	}

	// RandMap's 13 items, in the order it reads them.
	static List<GameObject> ItemPrefabs()
	{
		// Positions matter: coins at 0 and 1, gems at 2 to 4, power-ups at 5 to 9, mushrooms at 10
		// and 11, and the book at 12.
		List<GameObject> list = new List<GameObject>();
		Item<ItemCoin>(list, "CoinGold", 0.3f).Coin = 1;
		Item<ItemCoin>(list, "CoinBlue", 0.3f).Coin = 5;
		// The red gem (id 0) gives 5 coins on pickup and 50 when it fills the bar. Blue gives
		// double those amounts and yellow four times.
		Gem(list, "redGem", 0, 50, 5);
		Gem(list, "blueGem", 1, 100, 10);
		Gem(list, "yellowGem", 2, 200, 20);
		Item<ItemDoubleCoin>(list, "DoubleCoin", 0.3f);
		Item<ItemAttract>(list, "Attract", 0.3f);
		Item<ItemSpeed>(list, "SpeedUp", 0.3f).ChangeSpeed = 2.5f;
		Item<ItemRush>(list, "Rush", 0.3f);
		Item<ItemFlyRecover>(list, "FlyRecover", 0.3f);
		for (int i = 1; i <= 2; i++)
		{
			// Mushrooms get only a MoGu component, with no collider or Item component.
			GameObject mogu = Obj("MoGu" + i, null);
			mogu.AddComponent<MoGu>();
			list.Add(Prefab(mogu));
		}
		Item<ItemBook>(list, "Book", 2.5f);
		return list;
	}

	static GameObject GameShop()
	{
		GameObject go = Obj("GameShop", null);
		UIGameShop shop = go.AddComponent<UIGameShop>();
		shop.ItemContainer = Obj("ShopItems", go);
		Button("CloseShopButton", go, "关闭", go, "OnCloseClick");
		return Prefab(go);
	}
	#endregion
}
