/*
 * Base for pickups: destroyItem announces removal through the event manager, passing its
 * GameObject, then destroys it.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	
	public SkillData skillData;
	public int ItemID = 0;
	public string ItemName = "item";
	
	public void destroyItem(){
		Events evt = new Events (Events.ITEM_DESTROY_EVENT);
		evt.arguments.Add("target", gameObject);
		EventManager.instance.dispatchEvent(evt);
		Destroy (gameObject);
	}	
}
