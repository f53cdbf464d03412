using UnityEngine;

public abstract class SDKCall {

	public string payItemName;

	internal abstract void initSDK();

	internal abstract void Pay(string paycode);

	internal abstract void Pay(string name, int count);

	/// <summary>
	/// Calls the api on the phone's current activity; the answer comes back through SDKCallBack.
	/// </summary>
	protected void callSdkApi(string api, params object[] args)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call(api, args);
			}
		}
	}
}
