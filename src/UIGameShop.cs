/*
 * Builds one labelled button row per item under ItemContainer and maps a clicked row back to its
 * item's ID through two parallel lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The in-game shop: a button per item; its close button calls onClose and removes the shop.
/// </summary>
public class UIGameShop : MonoBehaviour {

	public Action onClose;
	public Action<int> onItemClick;

	public GameObject ItemContainer;

	/// <summary>
	/// Kept in step: position i in both lists is the same item, which OnItemButtonClick relies on.
	/// </summary>
	private List<GameObject> itemButtons = new List<GameObject>();
	private List<ItemData> items = new List<ItemData>();

	public void AddItems(List<ItemData> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			GameObject go = new GameObject("ShopItem" + list[i].ID);
			go.transform.parent = ItemContainer.transform;
			// Rows go 60 units down each: the third item sits at y = -120.
			go.transform.localPosition = new Vector3(0, -60 * i, 0);
			go.AddComponent<UILabel>().text = list[i].Name + " ￥" + list[i].price;
			UIButtonMessage button = go.AddComponent<UIButtonMessage>();
			button.target = gameObject;
			// UIButtonMessage passes the row's own GameObject, which IndexOf then finds in
			// itemButtons.
			button.functionName = "OnItemButtonClick";
			itemButtons.Add(go);
			items.Add(list[i]);
		}
	}

	void OnItemButtonClick(GameObject sender)
	{
		if (onItemClick != null)
			onItemClick(items[itemButtons.IndexOf(sender)].ID);
	}

	void OnCloseClick()
	{
		if (onClose != null)
			onClose();
		Destroy(gameObject);
	}
}
