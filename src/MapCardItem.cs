using UnityEngine;

/// <summary>
/// Holds a group index and an atlas reference; no behaviour here.
/// </summary>
public class MapCardItem : MonoBehaviour {
	
	public int GroupIndex = 0;
	public MeshAtlas atlas;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
