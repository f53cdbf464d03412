/*
 * Each frame, it projects Target through the main camera into screen space and maps that point
 * into the NGUI camera's world, so the tip follows the target's height. Local x stays fixed at
 * -20.
 */
using UnityEngine;

public class WaringTipItem : MonoBehaviour {

	public GameObject Target ;
	
	public Camera NGUICamera ;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if( Target != null ) {
			
			Vector3 v = Camera.main.WorldToScreenPoint(Target.transform.position);
			v.z = 0 ;
			Vector3 nv3 = NGUICamera.ScreenToWorldPoint(v) ;
			gameObject.transform.position = new Vector3( 0 , nv3.y , nv3.z ) ;
			
			gameObject.transform.localPosition = new Vector3( -20 , gameObject.transform.localPosition.y , gameObject.transform.localPosition.z);
			
		}
	}
}
