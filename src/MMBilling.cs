/*
 * Forwards billing calls from Unity to Android Java code through static members of the Java class
 * named by con. Init calls init on its currentActivity, and DoBilling passes a pay code, a
 * receiver object name and a method name to Unity_Order on its payWrapperMM.
 */
using System.Security.Cryptography;
using UnityEngine;

public class MMBilling : MonoBehaviour
{
    private static MMBilling _instance;

    private string APPID = "YOUR_APP_ID";
    private string APPKey = "YOUR_APP_KEY";
    private string con = "com.PrivaTia.AliceRun.main";

    void Start()
    {
    }

    public static MMBilling Instance
    {
        get
        {
            if (_instance == null)
                _instance = new MMBilling();

            return _instance;
        }
    }

    public void Init(string gameObject, string runtimeScriptMethod)
    {
        // Each call looks up the Java class again, and the using blocks dispose both Java
        // references when the call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass(con))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                NGUIDebug.Log("unity3d发送初始化给安卓");
                jo.Call("init", "Init");
            }
        }
    }

    public void DoBilling(string payCode, string gameObject, string runtimeScriptMethod)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(con))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("payWrapperMM"))
            {
                jo.Call("Unity_Order", payCode, gameObject, runtimeScriptMethod);
            }
        }
    }
}
