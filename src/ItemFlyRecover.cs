using UnityEngine;

public class ItemFlyRecover : Item {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Sends only the target, so the refill amount is decided by the listener.
	/// </summary>
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.GET_ITEM_FLY_EVENT);
			evt.arguments.Add("Target", gameObject);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
