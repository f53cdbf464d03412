/*
 * Maps shop item names to pay codes and forwards init and pay requests to the SDK through
 * callSdkApi. Paying by name records payItemName, so SDKCallBack can report which item a result
 * belongs to.
 */
using UnityEngine;
using System.Collections.Generic;

public class yidongmmCall : SDKCall {
  /// <summary>
  /// Keys must match exactly the names passed to Pay(name, count).
  /// </summary>
  Dictionary<string, string> shopdict = new Dictionary<string, string>();
  public string appid = "YOUR_APP_ID";
  public string appkey = "YOUR_APP_KEY";
  public yidongmmCall() {
    shopdict.Add("正版激活", "YOUR_PAYCODE_01");
    shopdict.Add("水晶x10", "YOUR_PAYCODE_02");
    shopdict.Add("水晶x50", "YOUR_PAYCODE_03");
    shopdict.Add("水晶x100", "YOUR_PAYCODE_04");
    shopdict.Add("金币x2500", "YOUR_PAYCODE_05");
    shopdict.Add("金币x5000", "YOUR_PAYCODE_06");
    shopdict.Add("金币x20000", "YOUR_PAYCODE_07");
    shopdict.Add("特惠大礼包", "YOUR_PAYCODE_08");
    shopdict.Add("豪华大礼包", "YOUR_PAYCODE_09");
    shopdict.Add("飞行时间", "YOUR_PAYCODE_10");
    shopdict.Add("双倍金币", "YOUR_PAYCODE_11");
    shopdict.Add("吸引金币", "YOUR_PAYCODE_12");
    shopdict.Add("加速跑", "YOUR_PAYCODE_13");
    shopdict.Add("火焰喷射", "YOUR_PAYCODE_14");
  }
  internal override void initSDK() {
    callSdkApi("initSDK", appid, appkey);
  }
  
  internal override void Pay(string paycode) {
    // A direct pay code always buys a count of 1.
    callSdkApi("pay", paycode, 1);
  }

  internal override void Pay(string name, int count) {
    if (shopdict.ContainsKey(name)) {
			payItemName = name;
			callSdkApi("pay", shopdict[name], count);
    }else {
      // An unknown name only logs an error and sends nothing.
      Debug.LogError("找不到需要购买的商品");
    }
  }
}
