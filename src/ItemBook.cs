/*
 * On contact with the object named Player, sends a guide event carrying its page, then destroys
 * itself.
 */
using UnityEngine;

public class ItemBook : Item {

	public int page = 0;
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events(Events.ON_GUIDE_EVENT);
			evt.arguments.Add("page", page);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
