// Stand-in for the Unity engine's Java bridge (UnityEngine), playing the phone's billing SDK. It answers by
// method name only, one step later, as the phone does through UnitySendMessage (GameObject.Find(name)
// .SendMessage(method, text)). It answers unpaid unless a test sets AnswerPaid.
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		public static bool AnswerPaid;
		static int orders;

		internal AndroidJavaObject () {}

		public T GetStatic<T> (string field) => (T)(object)new AndroidJavaObject();

		public void Call (string method, params object[] args) {
			if (method == "initSDK") {
				Answer("SDKCallBack", "InitReturn", "{}");
			} else if (method == "pay") {
				string status = AnswerPaid ? "1,\"msg\":\"paid\"" : "-2,\"msg\":\"not paid\"";
				Answer("SDKCallBack", "PayReturn", "{\"orderid\":\"" + ++orders + "\",\"itemid\":\"" + args[0] + "\",\"status\":" + status + "}");
			} else if (method == "init") {
				Answer("MMBillingReciver", "OnInitFinish", "");
			} else if (method == "Unity_Order") {
				Answer((string)args[1], (string)args[2], AnswerPaid ? "SUCCESS" : "FAILED");
			}
		}

		static void Answer (string objectName, string method, string text) {
			Engine.NextFrame(() => {
				GameObject g = GameObject.Find(objectName);
				if (g != null)
					g.SendMessage(method, text);
			});
		}

		public void Dispose () {}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) {}
	}
}
