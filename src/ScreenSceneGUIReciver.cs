/*
 * On start, loads the start scene, passing false as the second argument.
 */
using UnityEngine;

public class ScreenSceneGUIReciver : BasicSceneGUIReciver {

	void Start()
	{
		GameManager.LoadSceneWithName (GameManager.START_SCENE_NAME, false);
	}
}
