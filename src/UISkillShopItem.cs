/*
 * One row of the skill shop: setters write its labels and icon, and ResetData redraws level and
 * price from a SkillData.
 */
using UnityEngine;

/// <summary>
/// A shop or skill row; its buy button sends FunctionName with the button to the object named ListenerTarget.
/// </summary>
public class UISkillShopItem : MonoBehaviour {

	public int index;
	public string ListenerTarget;
	public string FunctionName;

	public UILabel NameLabel;
	public UILabel GoldLabel;
	public UILabel InfoLabel;
	public UILabel LevelLabel;
	public UISprite SmallIco;
	public GameObject GoldIco;

	public void HideGoldIco()
	{
		GoldIco.SetActive(false);
	}

	public void SetName(string text)
	{
		NameLabel.text = text;
	}

	public void SetGold(string text)
	{
		GoldLabel.text = text;
	}

	public void SetInfo(string text)
	{
		InfoLabel.text = text;
	}

	public void SetLevel(string text)
	{
		LevelLabel.text = text;
	}

	public void SetSmallIco(string spriteName)
	{
		SmallIco.spriteName = spriteName;
	}

	public void ResetData(SkillData data)
	{
		// Level 2 of maxLevel 5 shows "Level 2/5"; the price is shown raw, with no padding.
		SetLevel("Level " + data.level + "/" + data.maxLevel);
		SetGold(data.price.ToString());
	}

	void OnBuyButtonClick(GameObject button)
	{
		// Find only sees active objects and returns null when none has that name, and this call
		// then throws NullReferenceException.
		GameObject.Find(ListenerTarget).SendMessage(FunctionName, button);
	}
}
