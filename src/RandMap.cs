/*
 * Builds an endless floor of card groups ahead of the camera, scatters collectible items over
 * them, and removes what scrolls off the left. Update checks screen positions every frame. It
 * calls CreateMap to add a group once the newest card is left of the screen's right edge, destroys
 * the oldest group and the oldest tracked item once they pass far enough left, and wraps
 * background pieces forward. CreateMap advances ListTotal and ListIndex, which decide where the
 * next group starts and how its container is named. Items in coin rows and coin shapes are tracked
 * in ItemList, and OnItemDestroySignal keeps that list in step with items destroyed elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandMap : MonoBehaviour 
{		
	public List<string> CardListName;
	public  List<GameObject> ItemPrefabList = new List<GameObject>();
	public GameObject cardPrefab;

	public enum GroupCoinItemStyle
	{
		TowLine,
		Heart,
		AFont,
	}


	private GameObject CardContainer;
	private GameObject ItemContainer;
	private Camera camMain;

	/// <summary>
	/// Counts the groups built so far. Each group's container is named cardGroup_ plus this value,
	/// and its cards store the value as GroupIndex, so Update and OnFallDownFloorSignal can find
	/// the container again.
	/// </summary>
	private int ListIndex;
	/// <summary>
	/// Column where the next group starts. Each CreateMap call adds its gap and its card count; for
	/// example 6, then 6 + 3 + 4 = 13 after a group with a 3-column gap and 4 cards.
	/// </summary>
	private int ListTotal;

	/// <summary>
	/// One column is mapWidth + mapGas = 1.03 world units wide, and every card and row-item x
	/// position is a column number times this.
	/// </summary>
	private float mapWidth = 1;
	private float mapGas = 0.03f; 


	/// <summary>
	/// Used as the exclusive maximum of Random.Range, so random groups get 1 to 5 cards.
	/// </summary>
	private int maxCreateCardNum = 6;

	/// <summary>
	/// Heights above a group's base y at which row items may sit.
	/// </summary>
	List<float> ItemYList = new List<float>();

	/// <summary>
	/// Holds one inner list per live card group, oldest first. After Start it never becomes empty,
	/// because Update only removes the first group while at least two exist.
	/// </summary>
	public List<List<GameObject>> CardList = new List<List<GameObject>>();

	/// <summary>
	/// Lists row and shape items in creation order, so Update only ever has to check the first,
	/// oldest entry.
	/// </summary>
	List<GameObject> ItemList = new List<GameObject>();

	public List<GameObject> backgroundList;
	
	/// <summary>
	/// Counts background wraps and starts at 2, so the first wrapped piece goes to x = 40 + 2 × 55
	/// = 150, the next to 205.
	/// </summary>
	private int bgChangeTime = 2;

	/// <summary>
	/// Unregisters the two listeners added in Start, so the event manager stops calling into this
	/// destroyed object.
	/// </summary>
	private void OnDestroy()
	{
		EventManager.instance.removeAllEventListeners(gameObject);
	}
	
	void Start () 
	{
		
		EventManager.instance.addEventListener(Events.FALL_DOWN_ON_FLOOR, gameObject, "OnFallDownFloorSignal");
		EventManager.instance.addEventListener(Events.ITEM_DESTROY_EVENT, gameObject, "OnItemDestroySignal");
		
		ItemYList.Add(0.4f);
		ItemYList.Add(0.9f);
		ItemYList.Add(1.2f);
		
		camMain = Camera.mainCamera;
		CardContainer = GameObject.Find("CardContainer");
		ItemContainer = GameObject.Find("ItemContainer");
		
		// Builds the starting group: 6 cards from column 0, with no gap, at height 0. ListIndex is
		// still 0 here, so the tutorial's fixed layout does not apply to it.
		if(CardList.Count == 0)
		{
			CreateMap(0,0,6,0);
			ListTotal = 6;
		}
	}
	
	void Update () 
	{
		if(backgroundList.Count > 0)
		{
			GameObject bg = backgroundList[0];
			Vector3 p = camMain.WorldToScreenPoint(bg.transform.position);
			// A piece more than 2500 pixels left of the screen moves to the back of the list and
			// is placed 55 units past the previous wrap position. Only the first piece is checked,
			// so at most one wraps per frame.
			if(p.x < -2500)
			{
				backgroundList.Add(bg);
				bg.transform.position = new Vector3(40 + bgChangeTime * 55, bg.transform.position.y, bg.transform.position.z);
				backgroundList.RemoveAt(0);
				bgChangeTime++;
			}
		}
		
		if(CardList.Count > 0)
		{
			List<GameObject> lastGroup = CardList[CardList.Count - 1];
			GameObject lastCard = lastGroup[lastGroup.Count - 1];
			Vector3 p1 = camMain.WorldToScreenPoint(lastCard.transform.position);
			// Spawning repeats on later frames until the newest group's last card lies past the
			// right edge of the screen.
			if(p1.x < Screen.width )
			{
				// Random.Range with ints excludes the maximum. That gives 1–5 cards, a gap of 2–5
				// columns, and a height of 0, 0.1, 0.2, 0.3 or 0.4.
				int cardNum = Random.Range(1, maxCreateCardNum);
				int cardGasNum = Random.Range(2,6);
				float cardPositionY = Random.Range(0,5) / 10f;
				CreateMap(ListTotal, cardGasNum, cardNum, cardPositionY);
			}
			
			// The first group is dropped only while another group exists, which keeps the
			// newest-card lookup above valid. Its last card must be 500 pixels past the left edge,
			// and its container is found by name through the first card's GroupIndex.
			if(CardList.Count > 1)
			{
				List<GameObject> firstGroup = CardList[0];
				GameObject firstCard = firstGroup[firstGroup.Count - 1];
				Vector3 p2 = camMain.WorldToScreenPoint(firstCard.transform.position);
				if(p2.x < -500)
				{
					GameObject c = firstGroup[0];
					MapCardItem mci = c.GetComponent<MapCardItem>();
					int index = mci.GroupIndex;
					for(int i = 0; i < firstGroup.Count; i ++)
					{
						Destroy(firstGroup[i]);
					}
					firstGroup.Clear();
					CardList.RemoveAt(0);
					Destroy(GameObject.Find("cardGroup_" + index.ToString()));
				}
			}
			
			if(ItemList.Count > 0)
			{
				GameObject ft = ItemList[0];
				Vector3 p3 = camMain.WorldToScreenPoint(ft.transform.position);
				// Only the oldest tracked item is checked, so at most one item is removed per
				// frame.
				if(p3.x < -50)
				{
					Destroy(ft);
					ItemList.RemoveAt(0);
				}
			}
		}
	}	
	
	/// <summary>
	/// Lays out one card group that starts at column cardIndex, after cardGasNum empty columns, and
	/// then adds items for it. Cards fill columns cardIndex + cardGasNum through cardIndex +
	/// cardGasNum + cardNum − 1; for example, cardIndex 6, gap 3 and 4 cards give columns 9–12, at
	/// x 9.27 to 12.36.
	/// </summary>
	void CreateMap(int cardIndex,  int cardGasNum, int cardNum, float cardPositionY)	
	{		
		// In the tutorial scene, groups with ListIndex 1–10 get a fixed layout: gaps of 1, 3, 0
		// and then 1, always six cards, all at height 0.
		if(Application.loadedLevelName == GameManager.TOURIAL_SCENE_NAME && ListIndex <= 10 && ListIndex != 0)		
		{			
			if(ListIndex == 1)			
			{				
				cardGasNum = 1;			
			}			
			else if(ListIndex == 2)			
			{				
				cardGasNum = 3;			
			}			
			else if(ListIndex == 3)			
			{				
				cardGasNum = 0;			
			}else			
			{				
				cardGasNum = 1;			
			}			
			cardNum = 6;			
			
			cardPositionY = 0.0f;		
		}		
		
		// ListTotal is advanced with the possibly overridden values, so the next group starts
		// right after this group's last column.
		ListTotal += cardNum;		
		ListTotal += cardGasNum;		
		
		List<GameObject> goList = new List<GameObject>();		
		
		GameObject cardGroupContainer = new GameObject("cardGroup_" + ListIndex);		
		cardGroupContainer.transform.parent = CardContainer.transform;		
		
		for(int i = cardIndex + cardGasNum; i < cardIndex + cardGasNum + cardNum ; i ++)		
		{			
			Vector3 pos = new Vector3(i * (mapWidth + mapGas),cardPositionY, 0.1f);			    		
									
			GameObject go = (GameObject)Instantiate(cardPrefab,pos,Quaternion.identity);			
			go.transform.parent = cardGroupContainer.transform;			 			
			go.transform.Rotate(new Vector3(0,90,0));							
			MapCardItem card = go.GetComponent<MapCardItem>();			
			card.GroupIndex = ListIndex;							
			// The sprite name is picked at random from CardListName, so that list must not be
			// empty.
			int num = Random.Range(0,CardListName.Count);			
			card.atlas.spriteName = CardListName[num];			
			card.atlas.UpdateMeshTextures();			
			goList.Add(go);		
		}		
		
		CardList.Add(goList);		
		ListIndex ++;		
		
		// With ListIndex already incremented, tutorial groups 1–4 get only a book item. It sits
		// five columns past the group's first card and 1 above its height, and its page is the
		// group number. The return skips the random items.
		if(Application.loadedLevelName == GameManager.TOURIAL_SCENE_NAME && ListIndex <= 4)		
		{			
			GameObject ItemGroup = new GameObject();			
			Vector3 pos = Vector3.zero;			
			ItemGroup.name = "groupItemContainer";			
			ItemGroup.transform.parent = ItemContainer.transform;			
			if(ListIndex == 3)			
			{				
				pos = new Vector3((cardIndex + cardGasNum) * (mapWidth + mapGas) + 5 * (mapWidth + mapGas),cardPositionY + 1f, 0f);			
			}			
			else			
			{				
				pos = new Vector3((cardIndex + cardGasNum) * (mapWidth + mapGas) + 5 *(mapWidth + mapGas),cardPositionY + 1, 0f);			
			}						
			GameObject tourialBook = (GameObject)Instantiate(ItemPrefabList[12], Vector3.zero, Quaternion.identity);			
			ItemBook itemBook = tourialBook.GetComponent<ItemBook>();			
			itemBook.page = ListIndex;						
			tourialBook.transform.parent = ItemGroup.transform;									
			
			ItemGroup.transform.position = pos;			
			return;		
		}		
		
		// Outside the tutorial, the starting group (ListIndex now 1) gets no items.
		if(ListIndex <= 1) return;		
		
		// Values 0–134 choose the item layout. 0–79 gives a row of items (80 chances in 135),
		// 80–99 a coin shape, 100–129 one prefab 10 or 11, and 130–134 nothing. Groups of 1 or 2
		// cards always get a row.
		int item = Random.Range(0,135);		
		int itemY = Random.Range(0,ItemYList.Count);		
		GameObject itemPrefab = null;		
		
		
		if(item < 80 || cardNum <= 2)		
		{			
			bool isDontRandItemType = false;			
			GameObject ItemGroup = new GameObject();			
			ItemGroup.name = "groupItemContainer";			
			ItemGroup.transform.parent = ItemContainer.transform;			
			// The row covers the gap columns as well as the cards, with at most one item per
			// column. Each item sits at a random ItemYList height, 0.2 left of the next column's
			// start.
			for(int i = cardIndex; i < cardIndex + cardNum + cardGasNum; i ++)			
			{				
				itemY = Random.Range(0,ItemYList.Count);				
				Vector3 pos = new Vector3((i + 1) * (mapWidth + mapGas) - 0.2f,cardPositionY + ItemYList[itemY], 0.0f);								
				
				int ran = 0;				
				if(isDontRandItemType)				
				{					
					// After any draw above 92, the range shrinks to 0–79, so later columns of this
					// row get only no item, prefab 0 or prefab 1.
					ran = Random.Range(0,80);				
				}				
				else				
				{					
					ran = Random.Range(0,100);				
				}				
				
				// With the full 0–99 range: 0–4 gives no item, 5–69 prefab 0, 70–79 prefab 1,
				// 80–89 a random prefab from 2 to 4, and two values each for prefabs 5 through 9.
				if(ran < 5)				
				{				
					itemPrefab = null;
				}				
				else 				
				if(ran < 70)				
				{					
					itemPrefab = ItemPrefabList[0];				
				}				
				else if(ran < 80)				
				{					
					itemPrefab = ItemPrefabList[1];				
				}				
				else if(ran < 90)				
				{					
					int num = Random.Range(2,5);					
					itemPrefab = ItemPrefabList[num];				
				}				
				else if(ran < 92)				
				{					
					itemPrefab = ItemPrefabList[5];				
				}				
				else if(ran < 94)				
				{					
					itemPrefab = ItemPrefabList[6];				
				}				
				else if(ran < 96)				
				{					
					itemPrefab = ItemPrefabList[7];				
				}				
				else if(ran < 98)				
				{					
					itemPrefab = ItemPrefabList[8];				
				}				
				else if(ran < 100)				
				{					
					itemPrefab = ItemPrefabList[9];				
				}								
				
				if(ran > 92) 				
				{					
					isDontRandItemType = true;				
				}								
				
				if(itemPrefab != null)				
				{					
					GameObject go = (GameObject)Instantiate(itemPrefab,pos,Quaternion.identity);					
					go.transform.parent = ItemGroup.transform;					
					ItemList.Add(go);				
				}			
			}		
		}		
		else if(item < 100)		
		{			
			// Chooses one of the three coin shapes with equal odds. The shape is moved 2 or 3
			// units right of column cardIndex and 0.7 or 1 above the group's height.
			int t = Random.Range(0, 3);			
			GameObject item1 = null ;			
			Vector3 pos1 = Vector3.zero;			
			if(t == 0)			
			{				
				item1 = createItmeGroupWithStyle(GroupCoinItemStyle.TowLine);				
				pos1 = new Vector3(cardIndex * (mapWidth + mapGas) + 2, cardPositionY + 1, 0);			
			}			
			else if(t == 1)			
			{				
				item1 = createItmeGroupWithStyle(GroupCoinItemStyle.AFont);				
				pos1 = new Vector3(cardIndex * (mapWidth + mapGas) + 3, cardPositionY + 0.7f, 0);				
			}			
			else			
			{				
				item1 = createItmeGroupWithStyle(GroupCoinItemStyle.Heart);				
				pos1 = new Vector3(cardIndex * (mapWidth + mapGas) + 3, cardPositionY + 1, 0);			
			}			
			
			item1.transform.position = pos1;		
		}		
		else if(item < 130)		
		{			
			// Places a single prefab 10 or 11, with equal odds, at the group's first card. It is
			// not added to ItemList, so Update's item cleanup never removes it.
			GameObject ItemGroup = new GameObject();			
			Vector3 pos = Vector3.zero;			
			ItemGroup.name = "groupItemContainer";			
			ItemGroup.transform.parent = ItemContainer.transform;			
			pos = new Vector3((cardIndex + cardGasNum) * (mapWidth + mapGas), cardPositionY, 0);						
			int randP = Random.Range(0, 2);			
			if(randP == 0)			
			{				
				itemPrefab = ItemPrefabList[10];			
			}			
			else			
			{				
				itemPrefab = ItemPrefabList[11];			
			}			
			GameObject item0 = (GameObject)Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);			
			item0.transform.parent = ItemGroup.transform;			
			ItemGroup.transform.position = pos;		
		}	
	}
	
	/// <summary>
	/// Builds a group of coin items in one of three fixed patterns and returns its container for
	/// the caller to position. The container is created at the world origin, so each spawn position
	/// acts as that item's offset and moves with the container. Each item is prefab 1 with odds of
	/// 20 in 100, otherwise prefab 0, and every item is added to ItemList.
	/// </summary>
	GameObject createItmeGroupWithStyle(GroupCoinItemStyle style)
	{
		GameObject ItemGroup = new GameObject();
		ItemGroup.name = "groupItemContainer";
		ItemGroup.transform.parent = ItemContainer.transform;

		List<Vector3> posList = new List<Vector3>();

		if(style == GroupCoinItemStyle.TowLine)
		{
			for(int i = 0; i < 5 ; i++)
			{
				for(int j = 0; j < 2; j++)
				{
					int ran = Random.Range(0, 100);
					GameObject itemPrefab = null;
					if(ran < 80)
					{
						itemPrefab = ItemPrefabList[0];
					}
					else
					{
						itemPrefab = ItemPrefabList[1];
					}
					// TowLine is a 5 × 2 grid with 0.4 spacing, ten items in all.
					Vector3 pos = new Vector3(i * 0.4f, j * 0.4f , 0);
					GameObject go = (GameObject)Instantiate(itemPrefab, pos, Quaternion.identity);
					go.transform.parent = ItemGroup.transform;
					ItemList.Add(go);
				}
			} 
		}
		else if(style == GroupCoinItemStyle.Heart)
		{
			// Heart uses eight points, widest at y 0.6.
			posList.Add(new Vector3(0f,0f,0f));
			posList.Add(new Vector3(0.3f,0.3f,0f));
			posList.Add(new Vector3(-0.3f,0.3f,0f));
			posList.Add(new Vector3(0.6f,0.6f,0f));
			posList.Add(new Vector3(0f,0.6f,0f));
			posList.Add(new Vector3(-0.6f,0.6f,0f));
			posList.Add(new Vector3(0.3f,0.9f,0f));
			posList.Add(new Vector3(-0.3f,0.9f,0f));
			for(int i = 0; i < posList.Count; i ++)
			{
				int ran = Random.Range(0,100);
				GameObject itemPrefab = null;
				if(ran < 80)
				{
					itemPrefab = ItemPrefabList[0];
				}
				else
				{
					itemPrefab = ItemPrefabList[1];
				}
				GameObject go = (GameObject)Instantiate(itemPrefab, posList[i], Quaternion.identity);
				go.transform.parent = ItemGroup.transform;
				ItemList.Add(go);
			}
		}
		else if(style == GroupCoinItemStyle.AFont)
		{
			// AFont uses twelve points.
			posList.Add(new Vector3(0f,0f,0f));
			posList.Add(new Vector3(0.9f,0f,0f));
			posList.Add(new Vector3(0f,0.3f,0f));
			posList.Add(new Vector3(0.3f,0.3f,0f));
			posList.Add(new Vector3(0.6f,0.3f,0f));
			posList.Add(new Vector3(0.9f,0.3f,0f));
			posList.Add(new Vector3(0f,0.6f,0f));
			posList.Add(new Vector3(0.9f,0.6f,0f));
			posList.Add(new Vector3(0f,0.9f,0f));
			posList.Add(new Vector3(0.9f,0.9f,0f));
			posList.Add(new Vector3(0.3f,1.2f,0f));
			posList.Add(new Vector3(0.6f,1.2f,0f));
			
			for(int i = 0; i < posList.Count; i ++)
			{
				int ran = Random.Range(0,100);
				GameObject itemPrefab = null;
				if(ran < 80)
				{
					itemPrefab = ItemPrefabList[0];
				}
				else
				{
					itemPrefab = ItemPrefabList[1];
				}
				GameObject go = (GameObject)Instantiate(itemPrefab, posList[i], Quaternion.identity);
				go.transform.parent = ItemGroup.transform;
				ItemList.Add(go);
			}
		}
		return ItemGroup;
	}

	/// <summary>
	/// Makes the group named by evt.groupIndex dip. Its container moves down to y −0.08 over 0.2 s,
	/// and a second tween delayed by 0.2 s brings it back to y 0, so the two moves run one after
	/// the other.
	/// </summary>
	public void OnFallDownFloorSignal(Events evt)
	{
		GameObject cardGroup = GameObject.Find(CardContainer.name + "/cardGroup_" + evt.groupIndex);
		iTween.MoveTo(cardGroup,iTween.Hash("y", -0.08f, "easeType","easeOutCubic", "loopType", iTween.LoopType.none, "time",0.2f));
		iTween.MoveTo(cardGroup,iTween.Hash("y", 0.0f, "easeType","easeOutCubic", "loopType", iTween.LoopType.none, "time",0.2f, "delay",0.2f));
	}

	/// <summary>
	/// Drops an item destroyed elsewhere from ItemList, so Update's cleanup does not read an object
	/// that is already gone.
	/// </summary>
	public void OnItemDestroySignal(Events evt)
	{	
		ItemList.Remove( (GameObject)evt.arguments["target"]);
	}
}
