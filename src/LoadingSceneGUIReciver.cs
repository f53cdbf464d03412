/*
 * Loads the scene named in GameManager.LoadNextSceneName when this object starts.
 */
using UnityEngine;

public class LoadingSceneGUIReciver : MonoBehaviour {
	
	
	void Start()
	{	
		
		this.loadScene ();
	}

	
	private void loadScene()
	{
		GameManager.LoadSceneWithName (GameManager.LoadNextSceneName, true);
	}
	
	
}
