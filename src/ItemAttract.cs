/*
 * On contact with the object named Player, sends a coin-attract event carrying itself and a
 * duration, then destroys itself.
 */
using UnityEngine;

public class ItemAttract : Item {
		
	private float attractTime = 10;
	
	// Use this for initialization
	void Start () {
		skillData = GameManager.GetSkillDataWithIndex(2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.ATTRACT_COIN_EVENT);
			evt.arguments.Add("Target", gameObject);
			
			// Skill level 1 keeps the default 10; level 2 reads gainList[0], level 3 gainList[1].
			if(skillData.level > 1)
				attractTime = skillData.gainList[skillData.level-2] ;
			
			evt.arguments.Add("Time", attractTime);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
