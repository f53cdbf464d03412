using UnityEngine;

public class ItemCoin : Item
{	
	public int Coin;
	public Transform target;
	
	private PlayerController playerController;
	
	//smooth damping for the coins
	private Vector2 velocity;
	private float moveSpeed = 0.15f;
	
	// Use this for initialization
	void Start()
	{
		if(target == null)
		{
			target = GameObject.Find("Player").transform;
		}
		playerController = target.gameObject.GetComponent<PlayerController>();
		
		// Stays disabled until first seen, so off-screen coins never run Update.
		enabled = false;
		rotate();
	}
	
	void OnBecameVisible() 
	{		
		enabled = true;
	}
	
	// Update is called once per frame
	void Update()
	{
		float dist = Vector3.Distance(target.position, transform.position);
		//the x value checks if the player is either facing the coin, or has passed it
		//the distance check is if the coin is within a certain distance
		//should result in the player not being able to collect a coin thats behind them
		//as well as coins very far away
		if (target.position.x < transform.position.x && dist < 3.0f && playerController.isAttract)
		{
			// SmoothDamp steers toward a point 0.3 above the player, keeping z, with velocity
			// carried between frames.
			transform.position = new Vector3(	Mathf.SmoothDamp(transform.position.x, target.position.x, ref velocity.x, GameManager.CoinMoveSpeed), 
												Mathf.SmoothDamp(transform.position.y, target.position.y + 0.3f, ref velocity.y, GameManager.CoinMoveSpeed), 
												transform.position.z);
		}
		
	}
	
	void rotate()
	{
		// One full turn every 3 seconds, looping forever at constant speed.
		iTween.RotateAdd(gameObject, iTween.Hash("y", 360, "loopType", iTween.LoopType.loop, "easeType", iTween.EaseType.linear, "time", 3));
	}
	
	void OnTriggerEnter(Collider collider) {
		if(collider.gameObject.name=="Player"){
			Events evt = new Events (Events.GET_COIN_EVENT);
			evt.arguments.Add("Name", ItemName);
			evt.arguments.Add("Coin", Coin);
			evt.arguments.Add("Target", gameObject);
			EventManager.instance.dispatchEvent(evt);
			destroyItem();
		}
	}
}
