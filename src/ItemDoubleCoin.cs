/*
 * On contact with the object named Player, sends a double-coin event carrying itself and a
 * duration, then destroys itself.
 */
using UnityEngine;

public class ItemDoubleCoin : Item {	
	
	private float time = 8;
	
	// Use this for initialization
	void Start () {
		skillData = GameManager.GetSkillDataWithIndex(1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.DOUBLE_COIN_EVENT);
			evt.arguments.Add("Target", gameObject);
			
			// Level 1 keeps the default 8; higher levels read gainList[level-2], so level 2 uses
			// gainList[0].
			if(skillData.level > 1)
				time = skillData.gainList[skillData.level-2];
			
			evt.arguments.Add("Time", time);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}	
}
