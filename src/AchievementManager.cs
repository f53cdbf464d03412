/*
 * Keeps the achievement list as a static list built by init, which the static constructor calls.
 * The list holds a guide entry, fifteen numbered entries paying i×100 gold and i gems, and a final
 * entry. Each entry's done flag is read from PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementData {
	public string name;
	public string description;
	public int boundsGold;
	public int boundsGem;
	public bool isCreated;
}

public class AchievementManager {

	public static List<AchievementData> dataList = new List<AchievementData>();

	static AchievementManager()
	{
		init();
	}

	/// <summary>
	/// Index 0 is the guide's, 16 the one for all; whether each is done comes from PlayerPrefs.
	/// </summary>
	public static void init()
	{
		dataList.Clear();
		Add("新手上路", "完成新手引导", 0, 0);
		for (int i = 1; i < 16; i++)
			Add("成就" + i, "完成第" + i + "个挑战", i * 100, i);
		Add("成就大师", "完成所有成就", 5000, 50);
	}

	private static void Add(string name, string description, int boundsGold, int boundsGem)
	{
		AchievementData data = new AchievementData();
		data.name = name;
		data.description = description;
		data.boundsGold = boundsGold;
		data.boundsGem = boundsGem;
		// The key is "Achievement" plus the entry's index, taken before the entry is added, so the
		// fourth entry reads Achievement3.
		data.isCreated = PlayerPrefs.GetInt("Achievement" + dataList.Count, 0) == 1;
		dataList.Add(data);
	}
}
