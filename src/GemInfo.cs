using UnityEngine;

/// <summary>
/// Holds gem conversion values; nothing in this class reads or changes them.
/// </summary>
public class GemInfo : MonoBehaviour
{
	public int GemToCoinNum = 0;
	public int PresentCoinValue = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
