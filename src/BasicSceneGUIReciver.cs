/*
 * A base class for scene receivers. Each Delay method schedules a scene load through GameManager
 * after loadDelayTime seconds, using Invoke to reach a private loader by name.
 */
using UnityEngine;

public class BasicSceneGUIReciver : MonoBehaviour {

	public UICheckbox soundOnOffButton;

	public float loadDelayTime = 0.2f;

	protected void DelayLoadStandByScene()
	{
		// Invoke calls the method by its name string, so renaming a loader makes the call reach
		// nothing.
		Invoke("LoadStandByScene", loadDelayTime);
	}

	protected void DelayLoadShopScene()
	{
		Invoke("LoadShopScene", loadDelayTime);
	}

	protected void DelayLoadGameScene()
	{
		Invoke("LoadGameScene", loadDelayTime);
	}

	private void LoadStandByScene()
	{
		GameManager.LoadingSceneAfterLoadScene(GameManager.STANDBY_SCENE_NAME, false);
	}

	private void LoadShopScene()
	{
		GameManager.LoadingSceneAfterLoadScene(GameManager.SHOP_SCENE_NAME, false);
	}

	/// <summary>
	/// The guide is played until it has been played once, then the real game.
	/// </summary>
	private void LoadGameScene()
	{
		if (GameManager.IsPlayGuideGame)
			GameManager.LoadingSceneAfterLoadScene(GameManager.GAME_SCENE_NAME, false);
		else
			GameManager.LoadingSceneAfterLoadScene(GameManager.TOURIAL_SCENE_NAME, false);
	}
}
