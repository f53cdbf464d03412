/*
 * Builds a row of gem frames and fills it with collected gem sprites. After a clear, the first
 * ADD_GEM_EVENT picks the frame count from the gem colour (red 3, blue 4, yellow 6) and lays out
 * the frames. Every event then adds one gem sprite in the next slot, centred on ScreenScale with
 * the same itemW spacing. CLEAR_GUI_GEMBAR_EVENT destroys frames and gems, so the next gem starts
 * a new row.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIGemBar : MonoBehaviour {

	public UIAtlas atlas;
	public GameObject Container;

	private List<UISprite> gemBarBackgroundList = new List<UISprite> ();
	private List<UISprite> gemList = new List<UISprite> ();

	public int MaxGemNum;
	public float ScreenScale = 4;
	private float itemW = 61;

	public GUIGemBar()
	{

	}
	
	void OnDestroy()
	{
		EventManager.instance.removeAllEventListeners (this.gameObject);
	}

	// Use this for initialization
	void Start () {
		EventManager.instance.addEventListener (Events.ADD_GEM_EVENT, this.gameObject, "OnAddGemSignal");
		EventManager.instance.addEventListener (Events.CLEAR_GUI_GEMBAR_EVENT, this.gameObject, "OnClearGemBarSignal");
	}
	
	public void OnAddGemSignal(Events evt)
	{
		string colorName = (string)evt.arguments ["GemName"];
		AddGemWithColorName(colorName); 
		
		string GemBarUIName = string.Empty;
		
		if (colorName == "redGem") 
		{
			GemBarUIName = "UI_RedGem";
		}
		else if (colorName == "blueGem")
		{
			GemBarUIName = "UI_BlueGem";
		}
		else if (colorName == "yellowGem")
		{
			GemBarUIName = "UI_YellowGem";
		}
		
		this.createGemWithGemUIName (GemBarUIName);

	}

	public void OnClearGemBarSignal(Events evt)
	{
		this.ClearAll();
	}

	public void ClearAll()
	{
		for (int i = 0; i < gemBarBackgroundList.Count; i++) 
		{
			UISprite ss = gemBarBackgroundList[i];

			Destroy(ss.gameObject);		
		}
		gemBarBackgroundList.Clear();

		this.clearGems ();
	}

	private void clearGems()
	{
		for (int i = 0; i < gemList.Count; i++) 
		{
			UISprite ss = gemList[i];
			
			Destroy(ss.gameObject);		
		}
		gemList.Clear();
	}
		
	
	public void AddGemWithColorName(string colorName)
	{

		int itemNum = 3; 

		if (colorName == "redGem") 
		{
			itemNum = 3;
		}
		else if (colorName == "blueGem")
		{
			itemNum = 4;
		}
		else if (colorName == "yellowGem")
		{
			itemNum = 6;
		}

		// Frames are created only while the list is empty, so later gems of any colour reuse the
		// first row and its MaxGemNum.
		if (gemBarBackgroundList.Count == 0)
		{
			createWithItemNumber (itemNum);
		}
		
	}

	public void createWithItemNumber(int itemNum)
	{
		this.MaxGemNum = itemNum;
		
		float temp = itemNum * itemW;

		// With the defaults, three frames give temp 183 and lx (4 - 183) / 2 = -89.5, so the
		// frames sit at x -89.5, -28.45 and 32.6, a step of 61 + 0.05.
		float lx = (ScreenScale - temp ) / 2.0f;
		
		for (int i = 0; i < itemNum; i++) {
			
			UISprite sprite = NGUITools.AddSprite(this.gameObject, atlas, "UI_GemFrame");
			sprite.MakePixelPerfect();
			sprite.transform.parent = this.Container.transform;
			sprite.gameObject.layer = 10;
			sprite.transform.localScale = new Vector3(itemW,itemW, 1);
			sprite.transform.localPosition = new Vector3(i * (sprite.transform.localScale.x + 0.05f) + lx , 0, -1);
			this.gemBarBackgroundList.Add (sprite);
		}			
	}

	
	private void createGemWithGemUIName(string name)
	{
		float temp = this.MaxGemNum * itemW;
		float lx = (ScreenScale - temp ) / 2.0f;
		
		UISprite sprite = NGUITools.AddSprite (this.gameObject, atlas, name);

		sprite.name = "Sprite (" + name + ")";
		
		sprite.MakePixelPerfect ();
		sprite.transform.parent = this.Container.transform;
		sprite.gameObject.layer = 10;
		
		sprite.transform.localScale = new Vector3 (38, 40, 1);
		// Gems step by itemW alone, without the 0.05 gap, and sit at z -2, in front of the frames
		// at -1. The slot index is the number of gems already added.
		sprite.transform.localPosition = new Vector3 (gemList.Count * itemW + lx, 0, -2);
		this.gemList.Add (sprite);


	}
	
}
