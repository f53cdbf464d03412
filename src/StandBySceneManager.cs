/*
 * Loads the current character's stand-by prefab from Resources by path on start, and places one
 * instance at x -1.2, turned 140 degrees about the y axis.
 */
using UnityEngine;

public class StandBySceneManager : MonoBehaviour 
{	
	GameObject standByPlayer; 
	
	// Use this for initialization
	
	void Start () 
	{		
		GameObject standBy = (GameObject)Resources.Load(Config.CharacterResourceURL + GameManager.GetCurrentCharacterStandByPrefab());	
		standByPlayer = (GameObject)Instantiate(standBy, Vector3.zero, Quaternion.identity);						
		
		standByPlayer.transform.position = new Vector3(-1.2f,0,0);
		standByPlayer.transform.localEulerAngles= new Vector3(0,140,0);
	}
	
	
}
