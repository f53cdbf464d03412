/*
 * Builds the fixed list of five skills with their prices, currency types and per-level gains,
 * restoring each skill's level from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillManager {

	public List<SkillData> SkillList = new List<SkillData>();

	/// <summary>
	/// The five skills in the order the items and the player read them; levels come from PlayerPrefs.
	/// </summary>
	public void init()
	{
		// Clearing first keeps a repeated init from doubling the list.
		SkillList.Clear();
		AddSkill("飞行时间", "延长飞行时间", "flyTime", 2000, Constant.DIAMOND_BUY, 2, new float[] { 5f, 10f, 15f, 20f });
		AddSkill("双倍金币", "延长双倍金币时间", "doubleCoin", 1500, Constant.DIAMOND_BUY, 2, new float[] { 10f, 12f, 14f, 16f });
		AddSkill("吸引金币", "延长吸引金币时间", "attract", 1500, Constant.DIAMOND_BUY, 2, new float[] { 12f, 14f, 16f, 18f });
		AddSkill("加速跑", "延长加速跑时间", "speedUp", 1500, Constant.DIAMOND_BUY, 2, new float[] { 12f, 14f, 16f, 18f });
		AddSkill("火焰喷射", "延长火焰喷射距离", "rush", 10, Constant.GEM_BUY, 2, new float[] { 78.5f, 85.7f, 92.9f, 100f });
	}

	private void AddSkill(string name, string description, string ico, int price, int priceType, int rmb, float[] gains)
	{
		SkillData skill = new SkillData();
		skill.Name = name;
		skill.description = description;
		skill.smallIco = ico;
		skill.price = price;
		skill.priceType = priceType;
		skill.rmb = rmb;
		skill.gainList.AddRange(gains);
		// Four gains give maxLevel 5, one gain for each level from 2 to 5.
		skill.maxLevel = gains.Length + 1;
		// Count before Add is this skill's own index, so the first skill reads SkillLevel0, the
		// key GameManager writes on purchase; with no saved key it starts at level 1.
		skill.level = PlayerPrefs.GetInt("SkillLevel" + SkillList.Count, 1);
		SkillList.Add(skill);
	}

	public SkillData GetSkill(int index)
	{
		return SkillList[index];
	}
}
