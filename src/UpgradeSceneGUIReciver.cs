/*
 * Runs the skill upgrade shop. Start hides the message box, creates one item per skill in a
 * horizontal row, shows the gold and gem totals and subscribes to ON_BUY_STATUE_EVENT. A click on
 * an item reaches buySkillHandler. That method stores the item and its skill, then buys directly
 * with in-game currency or opens the message box. The box offers either a paid purchase
 * (BillBuySkill) or a trip to the shop. A purchase status arriving later is handled by
 * onBuyCompleteSignal, which applies the result to whichever item was stored by the most recent
 * click. ShowMsgBox is the one place that configures and shows the box.
 */
using UnityEngine;
using System.Collections;
using System;

public class UpgradeSceneGUIReciver : BasicSceneGUIReciver
{
	public GameObject SkillItemContainer ;
	public GameObject SkillItemPrefab;
	public UILabel TotalGoldLabel ;
	public UILabel TotalGemLabel ;
	public GameObject MessageBoxGUI ;
	
	/// <summary>
	/// buySkillHandler sets this and beBuySkillItem on every click, and BillBuySkill and
	/// onBuyCompleteSignal read them. They stay null until the first click.
	/// </summary>
	private SkillData beBuySkillData ;
	private UISkillShopItem beBuySkillItem ;
	
	public int ItemW = 285 ;
	
	
	void Awake()
	{
		// Syncs the inherited sound toggle with GameManager.IsSoundOn during Awake, so it is
		// already correct before any Start runs.
		init();
	}
	
	void init() {
		if(soundOnOffButton != null) {
			soundOnOffButton.isChecked = GameManager.IsSoundOn;
		}
	}
	
	
	// Use this for initialization
	void Start () {
	
		MessageBoxGUI.SetActive(false);
		
		AddSkilShopItems();
		
		TotalGoldLabel.text = GameManager.StringFormatScoreString(GameManager.TotalCoins.ToString() , 10);
		TotalGemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString() , 10);
		
		// The handler is registered by its method name with this gameObject, so renaming
		// onBuyCompleteSignal breaks the subscription.
		EventManager.instance.addEventListener(Events.ON_BUY_STATUE_EVENT , gameObject , "onBuyCompleteSignal");
	}
	
	public void onBuyCompleteSignal( Events evt  )
	{
		string itemName = (string)evt.arguments["itemName"];
		string statue = (string)evt.arguments["statue"];
		// Only the statuses SUCCESS, FAILED and NONE open a box; any other status is ignored.
		if( statue == "SUCCESS" )
		{
			MessageBoxGUI.SetActive(true);
			System.Collections.Hashtable parMa = new System.Collections.Hashtable();
			parMa.Add("showOk" , false );
			parMa.Add("cancelLabel" , "确定");
			parMa.Add("conten" , "购买成功");
			parMa.Add("MsgOk" , null );
			parMa.Add("MsgCancel" , null );
			ShowMsgBox(parMa);
			AudioController.Play("BuyCharacterSE");
			// Marks the stored item's skill as bought and refreshes that item from the skill list.
			// This relies on beBuySkillItem being set by an earlier click.
			GameManager.SetSkillIsBuyWithIndexForBilling( beBuySkillItem.index );
			beBuySkillItem.ResetData(GameManager.skillManager.SkillList[beBuySkillItem.index]);
		}else if(statue == "FAILED" || statue == "NONE" ) {
			MessageBoxGUI.SetActive(true);
			System.Collections.Hashtable parMa = new System.Collections.Hashtable();
			parMa.Add("showOk" , false );
			parMa.Add("cancelLabel" , "确定");
			parMa.Add("conten" , "购买失败");
			parMa.Add("MsgOk" , null );
			parMa.Add("MsgCancel" , null );
			ShowMsgBox(parMa);
		}
	}
	
	public void buttonClick( UnityEngine.GameObject sender) {	
		
		// Ignores the click while a load is in progress. The flag is set even when the sender
		// matches neither button name.
		if(GameManager.IsLoading) {
            return;
        }
        GameManager.IsLoading = true;
		
		if(sender.name == "BackButton" ) {
			AudioController.Play("MenuSE");
			DelayLoadStandByScene();
		}else if(sender.name == "PlayButton" ) {
			AudioController.Play("MenuSE");
			DelayLoadGameScene();
		}
	}
	
	private void AddSkilShopItems() {
		
		for(int i = 0 ;i < GameManager.skillManager.SkillList.Count ; i ++) {
			GameObject go = (GameObject)GameObject.Instantiate( SkillItemPrefab , Vector3.zero , Quaternion.identity ) ;
			go.transform.parent = SkillItemContainer.transform ;
			// Items are 285 units apart along x at y -25; for example, the third skill (i = 2)
			// sits at x 570.
			go.transform.localPosition = new Vector3( i * 285 , -25 , 0 ) ;
			go.transform.localScale = Vector3.one ;
			
			UISkillShopItem skItem = go.GetComponent<UISkillShopItem>() ;
			skItem.index = i ;
			skItem.SetName(GameManager.skillManager.SkillList[i].Name);
			skItem.SetGold(GameManager.skillManager.SkillList[i].price.ToString());
			skItem.SetInfo(GameManager.skillManager.SkillList[i].description);
			skItem.SetLevel("Level " + GameManager.skillManager.SkillList[i].level + "/" + GameManager.skillManager.SkillList[i].maxLevel);
			skItem.SetSmallIco(GameManager.skillManager.SkillList[i].smallIco);
			
			skItem.ResetData(GameManager.skillManager.SkillList[i]);
			
			UIButtonMessage skButton = go.GetComponent<UIButtonMessage>() ;
			skButton.target = gameObject ;
			// UIButtonMessage calls the handler by name, so buySkillHandler can stay private.
			skButton.functionName = "buySkillHandler";
		}
		
	}
	
	

	public void BillBuySkill() {
			MessageBoxGUI.SetActive(false);
			// Hides the box and starts a payment with the stored skill's Name. It needs
			// beBuySkillData to have been set by buySkillHandler first.
			AppContext.me.Sdk.Pay(  beBuySkillData.Name  ,  1  );
	}
	
	private void buySkillHandler( GameObject sender ) {
		bool canBuy = false ;
		UISkillShopItem skItem = sender.GetComponent<UISkillShopItem>();
		beBuySkillItem = skItem;
		beBuySkillData = GameManager.skillManager.GetSkill(skItem.index) ;
		
		// A skill already at maxLevel ignores the click silently, though the item and its data
		// have already been stored.
		if( beBuySkillData.level >= beBuySkillData.maxLevel ) {
			return ;
		}
		
		// The item's price type chooses the branch. DIAMOND_BUY compares TotalCoins against the
		// price, and a shortfall offers a paid purchase showing the skill's rmb value.
		if( GameManager.GetSkillItemPriceTypeWithIndex( skItem.index ) == Constant.DIAMOND_BUY ) {
			
			if( GameManager.TotalCoins < GameManager.GetSkillItemPriceWithIndex( skItem.index ) ) {
				System.Collections.Hashtable parMa = new System.Collections.Hashtable();
				parMa.Add("showOk" , true );
				parMa.Add("okLabel" , "确定");
				parMa.Add("cancelLabel" , "取消");
				parMa.Add("conten" , "金币不够\n购买此商品需要" + beBuySkillData.rmb + "元");
				parMa.Add("MsgOk" , new Action(BillBuySkill) );
				parMa.Add("MsgCancel" , new Action(notEnougthMoneyCancel) );
				ShowMsgBox(parMa);
				return ;
			}
			
			canBuy = true; 
			
			
		}else if( GameManager.TotalGem < GameManager.GetSkillItemPriceWithIndex( skItem.index ) ) {
			System.Collections.Hashtable parMa = new System.Collections.Hashtable();
			parMa.Add("showOk" , true );
			parMa.Add("okLabel" , "购买");
			parMa.Add("cancelLabel" , "确定");
			parMa.Add("conten" , "水晶不够，是否要到商店购买");
			parMa.Add("MsgOk" , new Action(BuyHandler) );
			parMa.Add("MsgCancel" , new Action(notEnougthMoneyCancel) );
			ShowMsgBox(parMa);
			return ;
		}else {
			canBuy = true;
		}
		
		// Both paths that reach this point have set canBuy, since each shortfall returns early.
		if( canBuy ) {
			AudioController.Play( "BuyCharacterSE" ) ;
			GameManager.SetSkillIsBuyWithIndex( skItem.index );
			skItem.ResetData(GameManager.skillManager.SkillList[skItem.index]);
			
			System.Collections.Hashtable successParMa = new System.Collections.Hashtable();
			successParMa.Add("showOk" , false );
			successParMa.Add("cancelLabel" , "确定");
			successParMa.Add("conten" , "购买成功");
			successParMa.Add("MsgCancel" , new Action(notEnougthMoneyCancel) );
			ShowMsgBox(successParMa);

			
			// The labels are refreshed after SetSkillIsBuyWithIndex so they show the totals from
			// after the purchase.
			TotalGoldLabel.text = GameManager.StringFormatScoreString(GameManager.TotalCoins.ToString() , 10);
			TotalGemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString() , 10);
			
		}
		
	}
	
	private void BuyHandler( ) {
		
		DelayLoadShopScene();
		
	}
	
	private void notEnougthMoneyCancel( ) {
		MessageBoxGUI.SetActive(true);
	}
	
	
	/// <summary>
	/// Reads the showOk, okLabel, cancelLabel, conten, MsgOk and MsgCancel keys. A missing key
	/// reads as null, which is fine for the labels and the actions (the success box has no MsgOk),
	/// but showOk must be present because it is unboxed to bool.
	/// </summary>
	private void ShowMsgBox(System.Collections.Hashtable ha) {
		UIMessageBox message = MessageBoxGUI.GetComponent<UIMessageBox>();
		
		message.HideAndShowOKButton( (bool)ha["showOk"] );
		
		message.SetOKButtonLabel( (string)ha["okLabel"] );
		message.SetCancelButtonLabel( (string)ha["cancelLabel"] );
		message.SetContent( (string)ha["conten"] );
		
		message.MsgFuncion( (Action)ha["MsgOk"] , (Action)ha["MsgCancel"] );
		
		MessageBoxGUI.SetActive(true);
	}
}
