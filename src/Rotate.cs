using UnityEngine;

/// <summary>
/// Spins the object a full -360 degrees about y every 100 s, linearly and looping forever.
/// </summary>
public class Rotate : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		iTween.RotateAdd(gameObject, iTween.Hash("y", -360, "loopType", iTween.LoopType.loop, "easeType", iTween.EaseType.linear, "time",100));
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
}
