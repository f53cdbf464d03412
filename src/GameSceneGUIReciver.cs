/*
 * Runs the in-game HUD: pause screen, message box, shop, purchase results, achievement tips,
 * revival prompts and the tutorial guide pages. Start caches the GameCenter component and
 * registers six event handlers, which OnDestroy removes together. Message boxes are set up through
 * a Hashtable whose keys ShowMsgBox reads, with callbacks passed as System.Action values. Tutorial
 * progress is shared through GameManager.Tpage, a 1-based index into TpageList, and the jumpTwice
 * counter, which OnGuideCloseSignal advances and the jump button handlers read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneGUIReciver : BasicSceneGUIReciver {

	public GameObject PauseScreenGUI;
	public GameObject MessageBoxGUI;

	public UISprite JumpButtonSprite;
	public UILabel MaxRunStepLabel;

	public GameObject ShopGUIContainer;
	public GameObject ShopGUI;
	public GameObject PrideGUI;

	public GameObject AchievementTipPrefab;

	/// <summary>
	/// Holds the tip currently shown, so a new achievement replaces it instead of stacking.
	/// </summary>
	private GameObject achievementTip;

	private GameCenter gameCenter;

	public List<GameObject> TpageList = new List<GameObject> ();

	/// <summary>
	/// Starts at 1. OnGuideCloseSignal raises it only while Tpage is 2, and BtnPress and BtnRelease
	/// test it against 3.
	/// </summary>
	private int jumpTwice  = 1;

	public GameSceneGUIReciver()
	{}

	void OnDestroy()
	{
		EventManager.instance.removeAllEventListeners (this.gameObject);
	}

	void OnGAchievementCompleteSignal(Events evt)
	{
		// index selects the entry in AchievementManager.dataList whose name and description fill
		// the tip.
		int index = (int)evt.arguments ["index"];
		
		if (achievementTip != null) 
		{
			GameObject.Destroy (achievementTip);
			achievementTip = null;
		}

		
		AudioController.Play ("BuyCharacterSE");
		achievementTip = (GameObject)GameObject.Instantiate (AchievementTipPrefab);
		UIAchievementTip tip = achievementTip.GetComponent<UIAchievementTip> ();
		tip.SetData (AchievementManager.dataList[index].name, AchievementManager.dataList[index].description);

	}
	
	public void onBuyCompleteSignal(Events evt)
	{
		string itemName = (string)evt.arguments ["itemName"];
		string statue = (string)evt.arguments ["statue"];


		// The activation item has its own branch. SUCCESS offers only a button that runs
		// getPrideHandler. FAILED or NONE offers a retry or CancelGetPride. CANCELLED goes
		// straight to CancelGetPride. PrideGUI is hidden after any of these.
		if (itemName == "正版激活") 
		{
			if (statue == "SUCCESS")
			{
				//购买宝石和金币成功
				this.MessageBoxGUI.SetActive (true);
				
				Hashtable ha = new Hashtable();
				ha.Add ("showOk", false);
				ha.Add ("cancelLabel", "确定");
				ha.Add ("conten", "获得5000金币和10水晶");
				ha.Add ("MsgOk", null);
				ha.Add ("MsgCancel", new System.Action(getPrideHandler));
				this.ShowMsgBox (ha);
				
				
			}
			else if (statue == "FAILED" || statue == "NONE")
			{
				//购买宝石和金币失败
				
				this.MessageBoxGUI.SetActive (true);
				
				Hashtable ha = new Hashtable();
				ha.Add ("showOk", false);
				ha.Add ("okLabel", "再次购买");
				ha.Add ("cancelLabel", "取消");
				ha.Add ("conten", "购买失败");
				ha.Add ("MsgOk", new System.Action(buyPrideAgainHandler));
				ha.Add ("MsgCancel", new System.Action(CancelGetPride));
				this.ShowMsgBox (ha);
				
			}
			else if (statue == "CANCELLED")
			{
				CancelGetPride();
			}
			
			
			PrideGUI.SetActive (false);
			
			
		}
		else
		{
			
			if (statue == "SUCCESS")
			{
				
				//购买TOP物品成功 && DOUBLE
				
				this.MessageBoxGUI.SetActive (true);
				
				// There is no okLabel key here. Hashtable returns null for a missing key, so
				// ShowMsgBox passes a null label.
				Hashtable ha = new Hashtable();
				ha.Add ("showOk", false);
				ha.Add ("cancelLabel", "确定");
				ha.Add ("conten", "购买成功\n获得[ffff00]" + itemName + "[-]");
				ha.Add ("MsgOk", null);
				ha.Add ("MsgCancel", null);
				this.ShowMsgBox (ha);

				
				// The item's prideGem and prideGold go to GameManager, and the gem label is then
				// redrawn from TotalGem.
				ItemData item = GameManager.shopManager.GetItem(itemName);

				GameManager.SetTotalGems(item.prideGem);
				GameManager.SetTotalGolds(item.prideGold);

				gameCenter.gemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString(),10);

				
			}
			else if (statue == "FAILED" || statue == "NONE")
			{
				//购买TOP物品失败 && DOUBLE
				
				this.MessageBoxGUI.SetActive (true);
				
				Hashtable ha = new Hashtable();
				ha.Add ("showOk", false);
				ha.Add ("cancelLabel", "确定");
				ha.Add ("conten", "支付失败");
				ha.Add ("MsgOk", null);
				ha.Add ("MsgCancel", null);
				this.ShowMsgBox (ha);
			}
		}

		
	}

	private void buyPrideAgainHandler()
	{
		this.HideMsgBox ();
		
		this.ShowPrideGUI ();
	}
	
	/// <summary>
	/// The success box calls this from its cancel button: it grants the reward through GameCenter
	/// and reopens the pause screen.
	/// </summary>
	private void getPrideHandler()
	{
		gameCenter.GetPride ();

		this.PauseScreenGUI.SetActive (true);		
	}

	public void SetMaxRunStepContent(string content)
	{
		MaxRunStepLabel.text = content;
	}

	void Destroy()
	{
		EventManager.instance.removeAllEventListeners (this.gameObject);
	}

	//显示商城
	public void ShowShop()
	{
		//加载商城UI------------------------------------------------
		GameManager.PauseGamePlay ();

		AudioController.Stop ("RushSE");
		GameObject go = (GameObject)GameObject.Instantiate (ShopGUI);
		go.transform.parent = ShopGUIContainer.transform;
		// The shop's local scale and position are reset after reparenting so it sits at the
		// container's origin at unit scale.
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		UIGameShop uigameshop = go.GetComponent<UIGameShop> ();

		uigameshop.onClose += OnGameShopClose;
		uigameshop.onItemClick += OnGameShopItemClick;
		
		uigameshop.AddItems (GameManager.shopManager.ItemList);
	
	}

	//关闭商城
	//弹出复活提示语句--------------------------------------------
	public void OnGameShopClose()
	{
		if (!PlayerController.Instance.isDead) {
			PauseScreenGUI.SetActive(true);
		} else {
			this.ShowRevialMsg();
		}
	}

	//购买商城物品
	public void OnGameShopItemClick(int itemID)
	{
		
		ItemData data = GameManager.shopManager.GetItem(itemID);
		
		AppContext.me.Sdk.Pay (data.Name, 1);

	}

	//显示正版激活界面
	public void ShowPrideGUI()
	{
		Hashtable ha = new Hashtable ();
		ha.Add ("MsgOk", new System.Action (GetPride));
		ha.Add ("MsgCancel", new System.Action (CancelGetPride));
		this.ShowPrideBox (ha);

	}

	//购买激活正版
	private void GetPride()
	{
		AppContext.me.Sdk.Pay ("正版激活", 1);
	}
	
	//取消购买激活正版
	private void CancelGetPride()
	{
		GameManager.PauseGame (false);
		
		AudioController.Stop ("RushSE");
		
		this.DelayLoadStandByScene ();
	}

	/// <summary>
	/// Caches GameCenter, shows the stored best run step, and hides the pause screen, message box
	/// and every guide page. PrideGUI is hidden outside the tutorial, and in the tutorial the jump
	/// button's parent is hidden until OnGuideSignal shows it.
	/// </summary>
	void Start()
	{
		gameCenter = GameObject.Find ("GameLogic").GetComponent<GameCenter> ();

		MaxRunStepLabel.text = GameManager.StringFormatScoreString (GameManager.TotalRunStep.ToString (), 7);
		this.PauseScreenGUI.SetActive (false);
		this.MessageBoxGUI.SetActive (false);

		if (Application.loadedLevelName != GameManager.TOURIAL_SCENE_NAME) 
		{
			this.PrideGUI.SetActive (false);		
		}

		EventManager.instance.addEventListener (Events.OM_CHANGE_JUMP_BUTTON_EVETN, this.gameObject, "OnChangeJumpButtonSignal");
		EventManager.instance.addEventListener (Events.PLAYER_DEAD_EVENT, this.gameObject, "OnPlayerDeadSignal");
		EventManager.instance.addEventListener (Events.ON_BUY_STATUE_EVENT, this.gameObject, "onBuyCompleteSignal");

		EventManager.instance.addEventListener (Events.ON_GUIDE_EVENT, this.gameObject, "OnGuideSignal");
		EventManager.instance.addEventListener (Events.ON_GUIDE_CLOSE_EVENT, this.gameObject, "OnGuideCloseSignal");

		EventManager.instance.addEventListener (Events.ON_ACHIEVEMENT_COMPLETE_EVENT, this.gameObject, "OnGAchievementCompleteSignal");

		
		for (int i = 0; i < TpageList.Count; i++) {
			TpageList[i].SetActive(false);		
		}
		
		if (Application.loadedLevelName == GameManager.TOURIAL_SCENE_NAME) {
			
			this.JumpButtonSprite.transform.parent.gameObject.SetActive(false);
		}


	}

	/// <summary>
	/// Hides the current page and the jump button. On page 2 the guide reopens after 0.5 s while
	/// jumpTwice is 1 or 2: closes take it to 2, then 3, and the reopen at 3 shows the fly page.
	/// Any page above 2 ends the tutorial. It grants 1000 coins only if the guide was not already
	/// finished, records completion, unpauses and loads the standby scene.
	/// </summary>
	private void OnGuideCloseSignal(Events evt)
	{
		this.TpageList[GameManager.Tpage-1].SetActive (false);
		this.JumpButtonSprite.transform.parent.gameObject.SetActive (false);
		
		//如果是二段跳页并且没有点击jumpButton两次
		//自动弹出下一个引导页
		if (GameManager.Tpage == 2 && jumpTwice <= 2) 
		{
			jumpTwice ++;
			this.Invoke("AutoShowJumpTwiceGuide", 0.5f);
		}

		//最后一页引导页结束返回主场景
		if (GameManager.Tpage > 2) 
		{
			


			if (!GameManager.IsPlayGuideGameSuccess) {
				GameManager.TotalCoins += 1000;
			}

			GameManager.SetIsPlayGuideGame ();
			GameManager.SetIsPlayGuideGameSuccess ();
			GameManager.PauseGame (false);


			this.DelayLoadStandByScene ();
		}
	}

	/// <summary>
	/// page is 1-based, so page 1 shows TpageList[0].
	/// </summary>
	private void OnGuideSignal(Events evt)
	{
		this.JumpButtonSprite.transform.parent.gameObject.SetActive (true);
		GameManager.Tpage = (int)evt.arguments ["page"];

		this.TpageList[GameManager.Tpage-1].SetActive (true);

		GameManager.PauseGame (true);
	}

	/// <summary>
	/// Reopens the page that OnGuideCloseSignal just closed and pauses again. At jumpTwice 3 it
	/// switches that page to its fly view first.
	/// </summary>
	private void AutoShowJumpTwiceGuide()
	{
		this.JumpButtonSprite.transform.parent.gameObject.SetActive (true);

		this.TpageList[GameManager.Tpage-1].SetActive (true);

		//jumpTwice定义为 1=》引导一段跳 2=》二段跳进行时段，有点击过，3=》全屏点击飞行状态
		if (jumpTwice == 3) 
		{
			UITpage page = this.TpageList[GameManager.Tpage-1].GetComponent<UITpage> ();
			page.ChangeFlyPage();
			GameManager.PauseGame (true);
		}
		else
		{

			GameManager.PauseGame (true);
		}
	}

	/// <summary>
	/// In the tutorial at jumpTwice 3, pressing jump unpauses and hides the fly guide before the
	/// usual down event is dispatched. openGameShopBtn opens the shop.
	/// </summary>
	private void BtnPress(GameObject sender)
	{
		if (sender.name == "JumpButton") 
		{

			//判断如果是二段跳页并且点击过两次jumpButton
			//关闭飞行引导页，开始飞行播放
			if (Application.loadedLevelName == GameManager.TOURIAL_SCENE_NAME && jumpTwice == 3 ) 
			{
				GameManager.PauseGame (false);
				UITpage page = this.TpageList[GameManager.Tpage-1].GetComponent<UITpage> ();
				page.HideObject();
			}

			AudioController.Play("JumpSE");
			
			Events evt = new Events (Events.GUI_BUTTON_DOWN_CLICK_EVNET);
			
			EventManager.instance.dispatchEvent (evt);
			
		} 
		else if (sender.name == "openGameShopBtn")
		{
			Debug.Log("openGameShop");
			this.ShowShop();
		
		}
	}
	
	/// <summary>
	/// In the tutorial, releasing jump unpauses unless jumpTwice is 3, where the press already
	/// unpaused. The up event is always dispatched for JumpButton.
	/// </summary>
	private void BtnRelease(GameObject sender)
	{
		if (sender.name == "JumpButton") 
		{
	
			//判断如果是二段跳页，在没有点击两次的情况下引导停止
			if ( Application.loadedLevelName == GameManager.TOURIAL_SCENE_NAME && jumpTwice != 3)
			{
				GameManager.PauseGame (false);
			}
			
			Events evt = new Events (Events.GUI_BUTTON_UP_CLICK_EVNET);
			
			EventManager.instance.dispatchEvent (evt);
			
		}
	}
	
	/// <summary>
	/// PauseButton shows the pause screen and announces the pause. CloseButton goes to the revival
	/// prompt.
	/// </summary>
	private void buttonClick(GameObject sender)
	{
		//点击游戏暂停
		if (sender.name == "PauseButton") 
		{
			this.PauseScreenGUI.SetActive(true);
			
			Events evt = new Events (Events.ON_GAME_PAUSE_EVENT);

			EventManager.instance.dispatchEvent(evt);

		} 
		
		//关闭商城
		//弹出复活提示语句
		else if (sender.name == "CloseButton") 
		{
			this.ShowRevialMsg();
		}
		
		
	}
	
	private void OnChangeJumpButtonSignal(Events evt)
	{
		// Only "Fly" switches to the fly sprite; any other type restores the jump sprite.
		string type = (string)evt.arguments ["Type"];
		
		if (type == "Fly") 
		{
			this.JumpButtonSprite.spriteName = "UI_FlyButton";
		}
		else
		{
			this.JumpButtonSprite.spriteName = "UI_JumpButton";
		}
		
		
	}
	
	public void OnPlayerDeadSignal(Events evt)
	{
		// Tutorial deaths offer a restart or quitting to standby instead of revival.
		if (Application.loadedLevelName == GameManager.TOURIAL_SCENE_NAME) {
			
			this.ShowGuideGameRevialMsg();
		}
		else
		{

			this.ShowRevialMsg();
		}
	}

	/// <summary>
	/// OK dispatches ON_REVIVAL_EVENT and cancel dispatches ON_CANCEL_REVIVAL_EVENT. Nothing here
	/// deducts crystals.
	/// </summary>
	public void ShowRevialMsg()
	{
		Hashtable ha = new Hashtable ();
		ha.Add ("showOk", true);
		ha.Add ("okLabel", "复活");
		ha.Add ("cancelLabel", "放弃");
		ha.Add ("conten", "要使用2粒水晶复活吗?");
		ha.Add ("MsgOk", new System.Action(MsgOk));
		ha.Add ("MsgCancel", new System.Action(MsgCancel));
		this.ShowMsgBox (ha);		
	}
	private void ShowGuideGameRevialMsg()
	{
		Hashtable ha = new Hashtable ();
		ha.Add ("showOk", true);
		ha.Add ("okLabel", "重来");
		ha.Add ("cancelLabel", "放弃");
		ha.Add ("conten", "你太差劲了");
		ha.Add ("MsgOk", new System.Action(ResetGame));
		ha.Add ("MsgCancel", new System.Action(GuideCancel));
		this.ShowMsgBox (ha);		
	}


	/// <summary>
	/// Unpauses before reloading the game scene.
	/// </summary>
	private void ResetGame()
	{

		GameManager.PauseGame (false);
		this.DelayLoadGameScene ();
	}

	private void GuideCancel()
	{
		GameManager.PauseGame (false);
		this.DelayLoadStandByScene ();
	}

	private void MsgOk()
	{
		Events evt = new Events (Events.ON_REVIVAL_EVENT);
		
		EventManager.instance.dispatchEvent (evt);
	}
	
	private void MsgCancel()
	{
		Events evt = new Events (Events.ON_CANCEL_REVIVAL_EVENT);
		
		EventManager.instance.dispatchEvent (evt);
	}
	
	
	/// <summary>
	/// showOk must be present, since unboxing a null to bool throws. Other missing keys yield null
	/// labels or callbacks, and a value of the wrong type throws InvalidCastException.
	/// </summary>
	public void ShowMsgBox(Hashtable ha)
	{
		UIMessageBox box = MessageBoxGUI.GetComponent<UIMessageBox> ();
		box.HideAndShowOKButton ((bool)ha ["showOk"]);
		box.SetOKButtonLabel ((string)ha ["okLabel"]);
		box.SetCancelButtonLabel ((string)ha ["cancelLabel"]);
		box.SetContent ((string)ha ["conten"]);
		box.MsgFuncion ((System.Action)ha ["MsgOk"], (System.Action)ha ["MsgCancel"]);
		MessageBoxGUI.SetActive (true);
	}
	
	/// <summary>
	/// Only the MsgOk and MsgCancel keys are read; the box keeps its own labels and text.
	/// </summary>
	public void ShowPrideBox(Hashtable ha)
	{
		UIMessageBox box = PrideGUI.GetComponent<UIMessageBox> ();
		box.MsgFuncion ((System.Action)ha ["MsgOk"], (System.Action)ha ["MsgCancel"]);
		PrideGUI.SetActive (true);
	}
	
	public void HideMsgBox()
	{
		MessageBoxGUI.SetActive (false);
	}


}
