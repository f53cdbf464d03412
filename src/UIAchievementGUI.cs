using UnityEngine;

/// <summary>
/// The achievement list: a row per entry of AchievementManager.dataList, done or not.
/// </summary>
public class UIAchievementGUI : MonoBehaviour {

	public GameObject Container;

	public void AddItems()
	{
		for (int i = 0; i < AchievementManager.dataList.Count; i++)
		{
			AchievementData data = AchievementManager.dataList[i];
			GameObject row = new GameObject("AchievementItem" + i);
			row.transform.parent = Container.transform;
			row.transform.localPosition = new Vector3(0, -50 * i, 0);
			row.AddComponent<UILabel>().text = data.name + " " + data.description + (data.isCreated ? " 已完成" : " 未完成");
		}
	}
}
