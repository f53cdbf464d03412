/*
 * On contact with the object named Player, sends a player-speed event carrying its name, its speed
 * change and a duration, then destroys itself.
 */
using UnityEngine;

public class ItemSpeed : Item {

	public float ChangeSpeed;
	/// <summary>
	/// Duration sent unchanged when the skill level is 1 or below.
	/// </summary>
	public float time = 10;
	
	// Use this for initialization
	void Start () {
		skillData = GameManager.GetSkillDataWithIndex(3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void rotate()
	{
		iTween.RotateAdd(gameObject, iTween.Hash("y", 360, "loopType", iTween.LoopType.loop, "easeType", iTween.EaseType.linear, "time", 3));
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.CHANGE_PLAYER_SPEED_EVENT);
			evt.arguments.Add("GemType", ItemName);
			evt.arguments.Add("ChangeSpeed", ChangeSpeed);
			
			// Higher levels replace the default with gainList[level-2]; at level 3 that is
			// gainList[1].
			if(skillData.level > 1)
				time = skillData.gainList[skillData.level-2];
			
			evt.arguments.Add("Time", time);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
