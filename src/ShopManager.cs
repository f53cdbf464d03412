/*
 * Holds the shop catalog. init fills ItemList with six packs, three that add gems and three that
 * add gold, each with an ID equal to its list position, a price and a payment code. GetItem finds
 * a pack by ID or by Name and returns List<T>.Find's default value when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopManager 
{
		public List<ItemData> ItemList = new List<ItemData>();

		/// <summary>
		/// Appends without clearing first, so each further call adds another copy of all six packs,
		/// and GetItem then returns the first match.
		/// </summary>
		public void init()
		{
			ItemData item = new ItemData();
        
			item = new ItemData();
			item.ID = 0;
			item.Name = "水晶x10";
			item.smallIco = "10gem";
			// The shop shows price after a ￥ sign. prideGem is the gem amount credited after a
			// successful purchase.
			item.price = 2;
			item.description = "增加10水晶";
			item.prideGem = 10;
            item.payCode = "PAY_CODE_PLACEHOLDER_02";
            ItemList.Add(item);
            
			item = new ItemData();
			item.ID = 1;
			item.Name = "水晶x50";
			item.smallIco = "50gem";
			item.price = 4;
			item.description = "增加50水晶";
			item.prideGem = 50;
            item.payCode = "PAY_CODE_PLACEHOLDER_03";
            ItemList.Add(item);
               
			item = new ItemData();
			item.ID = 2;
			item.Name = "水晶x100";
			item.smallIco = "100Gem";
			item.price = 6;
			item.description = "增加100水晶";
			item.prideGem = 100;
            item.payCode = "PAY_CODE_PLACEHOLDER_04";
            ItemList.Add(item);

			item = new ItemData();
			item.ID = 3;
			item.Name = "金币x2500";
			item.smallIco = "2500gold";
			item.price = 1;
			item.description = "增加2500金币";
			item.prideGold = 2500;
            item.payCode = "PAY_CODE_PLACEHOLDER_05";
            ItemList.Add(item);

			item = new ItemData();
			item.ID = 4;
			item.Name = "金币x5000";
			item.smallIco = "5000gold";
			item.price = 2;
			item.description = "增加5000金币";
			item.prideGold = 5000;
            item.payCode = "PAY_CODE_PLACEHOLDER_06";
            ItemList.Add(item);
           
			item = new ItemData();
			item.ID = 5;
			item.Name = "金币x20000";
			item.smallIco = "20000gold";
			item.price = 5;
			item.description = "增加20000金币";
			item.prideGold = 20000;
            item.payCode = "PAY_CODE_PLACEHOLDER_07";
            ItemList.Add(item);
		}

		public ItemData GetItem(int ID)
		{
			ItemData item = ItemList.Find(delegate(ItemData t) { return t.ID == ID; });
			return item;
		}

		/// <summary>
		/// Used with the item name taken from a purchase result, so pack names need to stay
		/// distinct.
		/// </summary>
		public ItemData GetItem(string name)
		{
			ItemData item = ItemList.Find(delegate(ItemData t) { return t.Name == name; });
			return item;
		}

}
