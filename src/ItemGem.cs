/*
 * On contact with the object named Player, sends a gem event carrying itself, its name as GemType,
 * its ID and both coin values, then destroys itself.
 */
using UnityEngine;

public class ItemGem : Item {
	
	public int GemID;
	public int GemToCoinNum;
	public int PresentCoinValue;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.GET_GEM_EVENT);
			evt.arguments.Add("Target", gameObject);
			evt.arguments.Add("GemType", ItemName);
			evt.arguments.Add("GemID", GemID);
			evt.arguments.Add("GemToCoinNum", GemToCoinNum);
			evt.arguments.Add("PresentCoinValue", PresentCoinValue);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
