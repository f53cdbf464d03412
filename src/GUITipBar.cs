/*
 * Spawns short-lived HUD sprites over world objects by mapping their positions from Camera.main
 * screen space into NGUICamera world space. Speed-up, double-coin and attract events each create a
 * tip above the player that bounces upward. GET_COIN_EVENT places a yellow or blue ring over the
 * event's Target. Start finds the player once by name and every tip reuses it.
 */
using UnityEngine;

public class GUITipBar : MonoBehaviour {

	public GameObject Contariner;
	public GameObject TipPrefab;
	public GameObject RingPrefab;

	public Camera NGUICamera;

	private GameObject player;
	
	public GUITipBar()
	{}
	
	void OnDestroy()
	{
		EventManager.instance.removeAllEventListeners (this.gameObject);
	}
	
	// Use this for initialization
	void Start () {

		player = GameObject.Find ("Player");

		EventManager.instance.addEventListener (Events.GET_PLAYER_SPEED_STATUS_EVENT, this.gameObject, "OnSetPlayerSpeedSignal");
		EventManager.instance.addEventListener (Events.DOUBLE_COIN_EVENT, this.gameObject, "OnDoubleCoinSignal");
		EventManager.instance.addEventListener (Events.ATTRACT_COIN_EVENT, this.gameObject, "OnAttractCoinEventSignal");
		EventManager.instance.addEventListener (Events.GET_COIN_EVENT, this.gameObject, "OnGetCoinSignal");

	}

	public void OnSetPlayerSpeedSignal(Events evt)
	{
		bool speedUP = (bool)evt.arguments ["isSpeedUP"];
		
		// Only a speed-up raises a tip; a false isSpeedUP is ignored.
		if (speedUP) 
		{
			this.CreateTipPrefabWithName("SpeedUp");
		}		
		
	}
	
	public void OnDoubleCoinSignal(Events evt)
	{
		this.CreateTipPrefabWithName ("coinx2");
	}
	public void OnAttractCoinEventSignal(Events evt)
	{
		this.CreateTipPrefabWithName ("Attract");
	}
	
	private void CreateTipPrefabWithName(string spritename)
	{
		GameObject g = (GameObject)Instantiate (TipPrefab, Vector3.zero, Quaternion.identity);
		
		g.transform.parent = this.Contariner.transform;
		
		UISprite sprite = g.GetComponent<UISprite> ();
		sprite.spriteName = spritename;
		// The sprite takes the width and height of its atlas entry's outer rectangle.
		sprite.transform.localScale = new Vector3 (sprite.GetAtlasSprite ().outer.width, sprite.GetAtlasSprite ().outer.height, 1);
		
		Vector3 screenPos = Camera.main.WorldToScreenPoint (player.transform.position);
		
		// Only x and y carry over from the main camera's screen point; its depth is dropped before
		// mapping into the NGUI camera.
		screenPos.z = 0;
		Vector3 worldPos = NGUICamera.ScreenToWorldPoint (screenPos);
		
		float py = worldPos.y + 0.4f;
		
		sprite.transform.position = new Vector3 (worldPos.x, py, worldPos.z);
		
		// The tip starts 0.4 above the player's mapped point and moves up a further 0.17 over one
		// second with a bounce ease.
		iTween.MoveTo(g, iTween.Hash("y", py + 0.17f, "time", 1.0f, "ease", iTween.EaseType.easeOutBounce));
	}

	private GameObject CreateRingWithName(string spritename)
	{
		GameObject g = (GameObject)Instantiate (RingPrefab, Vector3.zero, Quaternion.identity);
		
		g.transform.parent = this.Contariner.transform;
		
		UISprite sprite = g.GetComponent<UISprite> ();
		sprite.spriteName = spritename;
		sprite.transform.localScale = new Vector3 (sprite.GetAtlasSprite ().outer.width, sprite.GetAtlasSprite ().outer.height, 1);
		
		return g;
	}
		
	public void OnGetCoinSignal(Events evt)
	{
		int ncoin = (int)evt.arguments ["Coin"];
		string name = (string)evt.arguments ["Name"];
		GameObject g = null;
		// Only the name CoinGold gets the yellow ring; every other name gets blue.
		if (name == "CoinGold") 
		{
			
			g = this.CreateRingWithName("yellowRing");
		}
		else
		{
			g = this.CreateRingWithName("blueRing");		
		}

		 
		setGUIPosion ((GameObject)evt.arguments["Target"], g);
	}

	private void setGUIPosion(GameObject source, GameObject target)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint (source.transform.position);
		screenPos.z = 0;
		Vector3 worldPos = NGUICamera.ScreenToWorldPoint (screenPos);
		target.transform.position = new Vector3 (worldPos.x, worldPos.y, worldPos.z);
	}
}
