using UnityEngine;

/// <summary>
/// Lives on the first scene's object: keeps the phone SDK for every scene and starts it.
/// </summary>
public class AppContext : MonoBehaviour {

	public static AppContext me;

	public SDKCall Sdk;

	void Awake()
	{
		me = this;
		Sdk = new yidongmmCall();
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		Sdk.initSDK();
	}
}
