/*
 * On contact with the object named Player, sends a rush event carrying itself and a step count set
 * by its skill level, then destroys itself.
 */
using UnityEngine;

public class ItemRush : Item {
	
	private int step = 70;
	
	// Use this for initialization
	void Start () {
		skillData = GameManager.GetSkillDataWithIndex(4);
		// Level 1 keeps 70; higher levels floor gainList[level-2], so 85.7 becomes 85.
		if(skillData.level > 1)
			step = Mathf.FloorToInt(skillData.gainList[skillData.level-2]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.GET_ITEM_RUSH_EVENT);
			evt.arguments.Add("Target", gameObject);
			
			if(skillData.level > 1)
				step = Mathf.FloorToInt(skillData.gainList[skillData.level-2]);
			
			evt.arguments.Add("Step", step);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
