/*
 * Receives SDK results as JSON strings and turns them into game events. InitReturn ignores its
 * data and loads the Splash2 scene. PayReturn reads the status code and dispatches
 * ON_BUY_STATUE_EVENT with the item name saved by the SDK wrapper and a status string.
 */
using System;
using UnityEngine;

/// <summary>
/// Callback functions, must same with Java
/// </summary>
public class SDKCallBack : BaseMonoBehaviour
{
    /// <summary>
    /// Status codes compared against SDKReturnData.status.
    /// </summary>
    public static int success  = 1;
    public static int cancel   = -1;
    public static int error    = -2;
    public UILabel info;
    
    /// <summary>
    /// Initialize return.
    /// </summary>
    /// <param name='jsonstr'>
    /// sdk return
    /// </param>
    public void InitReturn(string jsonstr)
    {
        Application.LoadLevel("Splash2");
    }

    /// <summary>
    /// Pay return.
    /// </summary>
    /// <param name='jsonstr'>
    /// Jsonstr.
    /// </param>
    public void PayReturn(string jsonstr)
    {
      SDKReturnData message = JsonMapper.ToObject<SDKReturnData>(jsonstr);

      Events newEvents = new Events(Events.ON_BUY_STATUE_EVENT);
      newEvents.arguments.Add("itemName", AppContext.me.Sdk.payItemName);
      // Any other status still dispatches the event, but without a "statue" entry.
      if (message.status == SDKCallBack.success)
      {
        newEvents.arguments.Add("statue", "SUCCESS");
        
      }
      else if (message.status == SDKCallBack.cancel)
      {
        newEvents.arguments.Add("statue", "CANCELLED");
        
      }
      else if (message.status == SDKCallBack.error)
      {
        newEvents.arguments.Add("statue", "FAILED");
      }
      
      EventManager.instance.dispatchEvent(newEvents);
    }
}

[Serializable]
public class SDKReturnData
{
    public string orderid { get; set; }
    public string itemid { get; set; }
    public int    status { get; set; }
    public string msg { get; set; }
}
