/*
 * Shows the packs from GameManager.shopManager as item buttons and starts a payment through the
 * app SDK when one is clicked. The result arrives later as ON_BUY_STATUE_EVENT. On success the
 * handler credits the pack's gems and gold and refreshes the totals; on failure it shows a
 * message, both through a shared message box. Completed achievements show one tip at a time, and
 * scene changes go through the IsLoading flag so only the first press acts.
 */
using UnityEngine;
using System.Collections;

public class ShopSceneGUIReciver : BasicSceneGUIReciver {
		
		public GameObject ShopItemContainer;
		public GameObject ShopItemPrefab;
		public GameObject MessageBoxGUI;				
		public UILabel TotalGoldLabel;		
		public UILabel TotalGemLabel;

		public GameObject LoadingGUI;

		public GameObject AchievementTipPrefab;
		/// <summary>
		/// Holds the single tip on screen; each new achievement replaces it.
		/// </summary>
		GameObject achievementTip;
		/// <summary>
		/// Removes the two listeners added in Start.
		/// </summary>
		private void OnDestroy()
		{
			EventManager.instance.removeAllEventListeners(gameObject);	
		}

		private void OnGAchievementCompleteSignal(Events evt)
		{
			// evt.arguments must hold an int index into AchievementManager.dataList. A tip is
			// shown only when a prefab is assigned.
			int index = (int)evt.arguments["index"];

			if(AchievementTipPrefab != null)
			{
				if(achievementTip != null)
				{
					Destroy(achievementTip);
					achievementTip = null;
				}
				
				achievementTip = (GameObject)Instantiate(AchievementTipPrefab);

				UIAchievementTip tipScript = achievementTip.GetComponent<UIAchievementTip>();

				tipScript.SetData(AchievementManager.dataList[index].name,AchievementManager.dataList[index].description);



			}
		}


		// Use this for initialization
		void Start () 
		{		

			// The loading overlay and the message box start hidden, and the labels show the totals
			// with a width argument of 10.
			LoadingGUI.SetActive(false);
		 
			EventManager.instance.addEventListener(Events.ON_BUY_STATUE_EVENT,gameObject, "onBuyCompleteSignal");
			EventManager.instance.addEventListener(Events.ON_ACHIEVEMENT_COMPLETE_EVENT, gameObject, "OnGAchievementCompleteSignal");

			

			MessageBoxGUI.SetActive(false);

			TotalGoldLabel.text = GameManager.StringFormatScoreString(GameManager.TotalCoins.ToString(), 10);
			TotalGemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString(), 10);
			
			AddShopItems();
		}
		
		#region unity event

		public void buttonClick(GameObject sender)
		{			
			// IsLoading is set before the load, so any click made while the load is pending
			// returns here.
			if(GameManager.IsLoading)
			{
				return;
			}
				
			GameManager.IsLoading = true;
			
			if(sender.name == "BackButton")
			{
				AudioController.Play("MenuSE");
				DelayLoadStandByScene();
			}
			else if(sender.name == "PlayButton")
			{
				AudioController.Play("MenuSE");
				DelayLoadGameScene();
			}
		}
		#endregion
		
		/// <summary>
		/// Creates one button per shop pack, 285 units apart along x. The index ties each button
		/// back to its ItemList entry for buyHandler.
		/// </summary>
		private void AddShopItems()
		{			
			for(int i = 0; i < GameManager.shopManager.ItemList.Count; i ++)
			{
				GameObject item = (GameObject)Instantiate(ShopItemPrefab, Vector3.zero, Quaternion.identity);				
				item.transform.parent = ShopItemContainer.transform;
				item.transform.localPosition = new Vector3(i * 285,-25,0);
				// Assigning a parent keeps the world scale by adjusting the local scale, so the
				// local scale is reset to one here to take on the container's scale.
				item.transform.localScale = Vector3.one;
				
				UISkillShopItem shopItem = item.GetComponent<UISkillShopItem>();
										
				// Names this receiver and buyHandler as the target the button reports clicks to.
				shopItem.ListenerTarget = "ShopSceneGUIReciver";
             	shopItem.FunctionName = "buyHandler";
				shopItem.index = i;
				shopItem.HideGoldIco();
				shopItem.SetName(GameManager.shopManager.ItemList[i].Name);
				shopItem.SetGold("￥" + GameManager.shopManager.ItemList[i].price.ToString());
				shopItem.SetInfo(GameManager.shopManager.ItemList[i].description);
				shopItem.SetLevel(string.Empty);				
				shopItem.SetSmallIco(GameManager.shopManager.ItemList[i].smallIco);
				shopItem.GoldLabel.transform.localPosition = new Vector3(0, shopItem.GoldLabel.transform.localPosition.y,shopItem.GoldLabel.transform.localPosition.z);
				shopItem.GoldLabel.color = Color.yellow;
			}
		}


		private void GetProVersion()
		{
		}		

		private void buyHandler(GameObject sender)
		{		
			LoadingGUI.SetActive(false);

			// The clicked object is a child of the shop item, so the item component is read from
			// its parent.
			UISkillShopItem item = sender.transform.parent.gameObject.GetComponent<UISkillShopItem>();		
			bool isSuccess = true;		
			// Pays for the pack's Name with quantity 1. The result comes back through
			// onBuyCompleteSignal, which finds the pack again by that name.
			AppContext.me.Sdk.Pay(GameManager.shopManager.ItemList[item.index].Name, 1);	
			AudioController.Play("BuyCharacterSE");	
		
			if(!isSuccess)
			{			
				MessageBoxGUI.SetActive(true);
				
				Hashtable ht = new Hashtable();
				ht.Add("showOk", false);
				ht.Add("cancelLabel", "确定");				
				ht.Add("conten", "购买成功");
				ht.Add("MsgOk", new System.Action(OKCancelFunction));
				ht.Add("MsgCancel", new System.Action(OKCancelFunction));				
				ShowMsgBox(ht);
				
				TotalGoldLabel.text = GameManager.StringFormatScoreString(GameManager.TotalCoins.ToString(), 10);
				TotalGemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString(), 10);
			}
		}

		public void onBuyCompleteSignal(Events evt)
		{
			// evt.arguments carries itemName and statue as strings. On SUCCESS, itemName must
			// match a pack Name for the credit to work. Statuses other than SUCCESS, FAILED and
			// NONE show no message, and every status hides the loading overlay.
			string itemName = (string)evt.arguments["itemName"];
			string statue = (string)evt.arguments["statue"];

			if(statue == "SUCCESS")
			{				
				MessageBoxGUI.SetActive(true);
						
				Hashtable ht = new Hashtable();
				ht.Add("showOk", false);
				ht.Add("cancelLabel", "确定");				
				ht.Add("conten", "购买[ffff00]" + itemName + "[-]成功");
				ht.Add("MsgOk", new System.Action(OKCancelFunction));
				ht.Add("MsgCancel", new System.Action(OKCancelFunction));				
				ShowMsgBox(ht);				
				ItemData item = GameManager.shopManager.GetItem(itemName);

				// Both totals are passed for every pack, although each pack in ShopManager sets
				// only one of prideGem and prideGold.
				GameManager.SetTotalGems(item.prideGem);
				GameManager.SetTotalGolds(item.prideGold);
				
				TotalGoldLabel.text = GameManager.StringFormatScoreString(GameManager.TotalCoins.ToString(), 10);
				TotalGemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString(), 10);
			}
			else if(statue == "FAILED" || statue == "NONE")
			{				
				MessageBoxGUI.SetActive(true);
						
				Hashtable ht = new Hashtable();
				ht.Add("showOk", false);
				ht.Add("cancelLabel", "确定");				
				ht.Add("conten", "购买失败");
				ht.Add("MsgOk", new System.Action(OKCancelFunction));
				ht.Add("MsgCancel", new System.Action(OKCancelFunction));				
				ShowMsgBox(ht);
			}

			LoadingGUI.SetActive(false);
		}
		
		/// <summary>
		/// shows the message box.
		/// </summary>
		public void ShowMsgBox(Hashtable ha)
		{
			UIMessageBox msgBoxScript = MessageBoxGUI.GetComponent<UIMessageBox>();
			msgBoxScript.HideAndShowOKButton((bool)ha["showOk"]);
			msgBoxScript.SetOKButtonLabel((string)ha["okLabel"]);
			msgBoxScript.SetCancelButtonLabel((string)ha["cancelLabel"]);
			msgBoxScript.SetContent((string)ha["conten"]);
			msgBoxScript.MsgFuncion((System.Action)ha["MsgOk"], (System.Action)ha["MsgCancel"]);
			MessageBoxGUI.SetActive(true);
		}

		/// <summary>
		/// Used for both buttons, so either one just hides the box.
		/// </summary>
		private void OKCancelFunction()
		{
			MessageBoxGUI.SetActive(false);
		}
	}
