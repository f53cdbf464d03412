/*
 * Start keeps this object across scene loads, stores its name and starts Init, and Billing then
 * sends that name with OnBillingFinish so the Java side can address the result.
 */
using UnityEngine;

public class MMBillingReciver : MonoBehaviour 
{
    static int buyItemID;
    static string reciverName = string.Empty;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        reciverName = gameObject.name;
        MMBilling.Instance.Init(gameObject.name, "OnInitFinish");
    }

    public static void Billing(string payCode, int itemID)
    {
        // Only one pending item ID is kept, so a later Billing call before the result arrives
        // replaces it.
        buyItemID = itemID;
        MMBilling.Instance.DoBilling(payCode, reciverName, "OnBillingFinish");
    }

    void OnInitFinish(string result)
    {
        NGUIDebug.Log("MM Init Finish");
        Application.LoadLevel("Splash2");
    }

    void OnBillingFinish(string result)
    {
        Events dispatcher = new Events(Events.ON_BUY_STATUE_EVENT);
        dispatcher.arguments.Add("itemID", buyItemID);
        dispatcher.arguments.Add("statue", result);
        EventManager.instance.dispatchEvent(dispatcher);
    }
}
