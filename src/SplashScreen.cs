using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	
	public string NextScene;
	
	// Use this for initialization
	void Start () {
		// The string name must match the coroutine method below.
		StartCoroutine( "LoadNext" );
	}
	
	IEnumerator LoadNext()
    {
        // Keeps the splash screen up for 2 s before loading NextScene.
        yield return new WaitForSeconds(2.0f);
		
		SMGameEnvironment.Instance.SceneManager.LoadLevel( NextScene );
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
