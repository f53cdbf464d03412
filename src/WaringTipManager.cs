/*
 * Listens for ON_WARING_EVENT and, for each event, spawns a tip under Container. It links the tip
 * both ways with the event's "Target" object: the target's MoGu.WaringItem and the tip's
 * WaringTipItem.Target. The tip also receives the NGUI camera. Listeners are removed on destroy.
 */
using UnityEngine;

public class WaringTipManager : MonoBehaviour {

	
	public GameObject WartingTipPre;
	
	public GameObject Container;
	
	public Camera NGUICamera ;
	
	
	void OnDestroy () {
		EventManager.instance.removeAllEventListeners( gameObject );
	}
	
	// Use this for initialization
	void Start () {
		EventManager.instance.addEventListener( Events.ON_WARING_EVENT , gameObject , "OnWaringSignal" );
	}
	
	public void OnWaringSignal ( Events evt ) {
		AddWringTip( (GameObject)evt.arguments["Target"] );
	}
	
	private void AddWringTip( GameObject target ) {
		GameObject go = (GameObject)GameObject.Instantiate(WartingTipPre , Vector3.zero , Quaternion.identity );
		// The target must carry a MoGu component, otherwise assigning WaringItem throws.
		MoGu mogu = target.GetComponent<MoGu>() ;
		mogu.WaringItem = go ;
		go.name = target.name + "_tip" ;
		
		go.transform.parent = Container.transform ;
		go.transform.localScale = new Vector3( 1 , 1 , 1 ) ;
		
		WaringTipItem wtItem = go.GetComponent<WaringTipItem>() ;
		wtItem.NGUICamera = NGUICamera ;
		wtItem.Target = target ;
		
	}
}
