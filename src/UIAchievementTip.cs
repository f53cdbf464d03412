/*
 * Writes an achievement's name and description into the tip's two labels.
 */
using UnityEngine;

public class UIAchievementTip : MonoBehaviour {

	public UILabel NameLabel;
	public UILabel DescriptionLabel;

	public void SetData(string name, string description)
	{
		NameLabel.text = name;
		DescriptionLabel.text = description;
	}
}
