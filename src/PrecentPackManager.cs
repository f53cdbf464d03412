/*
 * Keeps the two buyable packs in a list and persists which ones were bought. init must run before
 * LoadData, because LoadData writes isBuy into ItemList by position and needs entries already
 * there. SetBuy marks a pack and saves at once. Saved data is a JSON object whose Data array holds
 * each pack's ID, Name and IsBuy, stored under the PrecentPack key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PrecentPackManager :MonoBehaviour {
	
	public List<ItemData> ItemList = new List<ItemData>();
	
	// Use this for initialization
	public void init()
	{
		ItemData item = new ItemData();
		
		item = new ItemData();
		item.ID = (int)PackType.Precent;
		item.Name = "特惠大礼包";
		item.price = 1;
		item.payCode = "YOUR_PAYCODE_PRECENT";
		item.isBuy = false;
		item.prideGem = 20;
		item.prideGold = 10000;
		ItemList.Add(item);
		
		item = new ItemData();
		item.ID = (int)PackType.Luxury;
		item.Name = "豪华大礼包";
		item.price = 5;
		item.payCode = "YOUR_PAYCODE_LUXURY";
		item.isBuy = false;
		item.prideGem = 100;
		item.prideGold = 50000;
		ItemList.Add(item);
	}
	
	/// <summary>
	/// Finds the first pack whose ID matches.
	/// </summary>
	public ItemData GetItem(int ID)
	{
		ItemData item = ItemList.Find(
			delegate(ItemData entry) {
				return entry.ID == ID;
			});
		
		return item;
	}
	
	public ItemData GetItem(string name)
	{
		ItemData item = ItemList.Find(
			delegate(ItemData entry) {
				return entry.Name == name;
			});
		
		return item;
	}

	public string GetPaycode(int ID)
	{
		ItemData item = ItemList.Find(
			delegate(ItemData entry) {
				return entry.ID == ID;
			});
		
		return item.payCode;
	}

	
	/// <summary>
	/// Returns false only when every pack is bought, so an empty list also gives false; with 1 of 2
	/// bought it gives true.
	/// </summary>
	public bool GetShow()
	{
		int count = 0;
		for(int i = 0; i < ItemList.Count; i++)
		{
			if(ItemList[i].isBuy)
				count ++;
		}
		
		if(count == ItemList.Count)
			return false;
		else
			return true;
	}
	
	public void SetBuy(int ID)
	{
		ItemData item = ItemList.Find(
			delegate(ItemData entry) {
				return entry.ID == ID;
			});
		
		item.isBuy = true;
		
		SaveData();
	}
	
	public void LoadData()
	{
		string json = PlayerPrefsPlus.GetString("PrecentPack");
		
		// With nothing saved yet, the isBuy flags set by init stay as they are.
		if(json == string.Empty)
		{
			Debug.Log("No Data");
			return;
		}
		
		JsonData sdata = JsonMapper.ToObject(json);
		
		// Saved entries are matched by index, not by ID, so the saved order must match the order
		// init adds packs.
		for(int i = 0; i < sdata["Data"].Count; i++){
			ItemList[i].isBuy = (bool)sdata["Data"][i]["IsBuy"];
		}
	}
	
	public void SaveData()
	{
		JsonWriter writer = new JsonWriter();
		
		writer.WriteObjectStart();
		writer.WritePropertyName("Data");
		writer.WriteArrayStart ();

		for(int i = 0; i < ItemList.Count; i++){
			
			ItemData item = ItemList[i];
			writer.WriteObjectStart ();
			{
			
				writer.WritePropertyName ("ID");
				writer.Write (item.ID);
				
				writer.WritePropertyName ("Name");
				writer.Write (item.Name);
				
				writer.WritePropertyName ("IsBuy");
				writer.Write (item.isBuy);
				
			}
			writer.WriteObjectEnd ();
		}
		writer.WriteArrayEnd ();
		writer.WriteObjectEnd ();
		

		PlayerPrefsPlus.SetString("PrecentPack", writer.ToString());
	}
}
