/*
 * One skill's shop data and level; SkillManager fills it and sets maxLevel to gainList's length
 * plus one.
 */
using System.Collections.Generic;

public class SkillData {
	public string Name;
	public string description;
	public string smallIco;
	public int price;
	public int priceType;
	public int rmb;
	public int level = 1;
	public int maxLevel = 5;
	// Level n > 1 gains gainList[n-2].
	public List<float> gainList = new List<float>();
}
