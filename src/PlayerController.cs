/*
 * Moves an endless-runner character each frame through a CharacterController. It handles forward
 * running, a jump sequence that turns into flight on the third press while a flight-energy pool
 * lasts, and a rush mode that leaves trail effects. Update chooses between the rush path and
 * moveLogic followed by jumpLogic. These share moveDirection, jumpTime, isFly and gravity, so each
 * frame's movement acts on jump state set in the frame before. Flight energy is clamped and
 * reported to the UI bar by flySPByTimeWithValue, and its refill is armed by a delayed Invoke
 * after landing on a Wall-tagged collider. Inputs arrive as EventManager signals registered in
 * Start, and timed effects end through Invoke or iTween callbacks named by string.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start, so it points at the most recently started controller.
	/// </summary>
	public static PlayerController Instance;
	
	/// <summary>
	/// Instantiated as a trail every 0.2 s while rushing or reviving; FlyPrefab is an existing
	/// object that is only toggled on and off.
	/// </summary>
	public GameObject RushPrefab;
	public GameObject FlyPrefab;
	
	/// <summary>
	/// Clip names looked up in the Animation component; Fall is also set to play once in Start.
	/// </summary>
	public string Run = "run";
	public string QuickRun = "quickRun";
	public string Jump = "jump";
	public string Rush = "rush";
	public string Fall = "fall";
	/// <summary>
	/// Trail spawn timer; starting at 0.2 makes the first rush frame spawn a trail at once.
	/// </summary>
	private float rushTime = 0.2f;
	
	// jump logic ------------------
	private bool isJumpKeyDown = false;
	/// <summary>
	/// Set when a jump launches; clearing it on landing or release also marks isFallDownOnFloor.
	/// </summary>
	private bool isJump = false;
	/// <summary>
	/// Presses in the current air sequence: 0 and 1 give normal jumps, 2 or more try to fly, and 3
	/// or more means flight has launched.
	/// </summary>
	private int jumpTime = 0;
	
	// fly
	CharacterController characterController;
	private bool isFly = false;
	/// <summary>
	/// Kept within 0..maxFlySP; saveFlySp holds the last value sent to the UI, so the bar event
	/// fires only on change.
	/// </summary>
	private float currentFlySP = 20f;
	private float saveFlySp = 20f;
	private float maxFlySP = 20f;
	/// <summary>
	/// While true, each non-flying moveLogic frame adds 0.1 energy until the pool is full.
	/// </summary>
	private bool ApplyRecoverFly = false;
	/// <summary>
	/// Vertical speed captured on each hovering frame and written back once flight stops; 0 means
	/// nothing to restore.
	/// </summary>
	private float beforeFlySaveMoveDirectionY = 0;
	/// <summary>
	/// Set when a jump ends and consumed by the next Wall collision, which fires the landing
	/// events.
	/// </summary>
	private bool isFallDownOnFloor = false;
	// move logic ------------------
	private float moveSpeed = 1.7f;
	/// <summary>
	/// Start speed; above it, holding jump on the ground plays run2.
	/// </summary>
	public float normalSpeed = 1.7f;
	/// <summary>
	/// While true, moveLogic runs at timeSpeed instead of basicSpeed.
	/// </summary>
	private bool isSpeedUP = false;
	private float jumpSpeed = 3.5f;
	/// <summary>
	/// First jump speed; the second jump uses 0.5 less.
	/// </summary>
	public float basicJumpSpeed = 3.5f;
	/// <summary>
	/// Allows one launch per press: cleared at launch, set again on release.
	/// </summary>
	private bool ApplyJump = true;
	private float gravity = 10f;
	private Vector3 moveDirection = Vector3.zero;
	public bool isAttract = false;
	private float recoverFlyDelayTime = 3f;
	
	public bool isDead = false;
	public int shidleCount = 0;
	
	private bool isRush = false;
	private float rushSpeed = 3.5f;
	
	/// <summary>
	/// Base run speed, raised by level events and capped at 3.
	/// </summary>
	private float basicSpeed = 1.7f;
	private float timeSpeed = 0;
	
	/// <summary>
	/// While false, the rush path forces rushSpeed. Once true, the iTween in SetRush can ease
	/// moveSpeed down while isRush is still true.
	/// </summary>
	private bool rushEnd = true;
	/// <summary>
	/// When true, Update adds a forward rush movement and jumpLogic ignores input.
	/// </summary>
	private bool isRevivaling = false;
	
	/// <summary>
	/// When true, Update returns at once and the player freezes.
	/// </summary>
	public bool forceStop = false;
	
	private void OnDestroy()
	{
		// Drops every listener registered for this GameObject in Start.
		EventManager.instance.removeAllEventListeners (gameObject);
	}
	
	/// <summary>
	/// Handlers are given by method name, so renaming a handler below means changing its string
	/// here too.
	/// </summary>
	void Start () {
		Instance = this;
		EventManager.instance.addEventListener( Events.ATTRACT_COIN_EVENT, gameObject, "OnAttractCoinEventSignal" );
		EventManager.instance.addEventListener( Events.CHANGE_PLAYER_SPEED_EVENT, gameObject, "OnChangePlayerSpeedEventSignal" );
		EventManager.instance.addEventListener( Events.GUI_BUTTON_DOWN_CLICK_EVNET, gameObject, "OnJumpDownClickEventSignal" );
		EventManager.instance.addEventListener( Events.GUI_BUTTON_UP_CLICK_EVNET, gameObject, "OnJumpUpClickEventSignal" );
		EventManager.instance.addEventListener( Events.CHANGE_LEVEL_RUN_SPEED_EVENT, gameObject, "OnChangeLevelRunSpeedEventSignal" );
		EventManager.instance.addEventListener( Events.GET_ITEM_FLY_EVENT, gameObject, "OnGetItemFlyEventSignal" );
		
		EventManager.instance.addEventListener( Events.PLAYER_DEAD_EVENT, gameObject, "OnPlayerDeadSignal" );
		
		characterController = gameObject.GetComponent<CharacterController>();
		// Every clip loops except Fall, which plays once and holds after a rush ends.
		animation.wrapMode = WrapMode.Loop;
		animation[Fall].wrapMode = WrapMode.Once;
		moveSpeed  = normalSpeed;
		basicSpeed = moveSpeed;
		// Base flight energy for the chosen character.
		maxFlySP = GameManager.GetCurrentCharacterFlyTime();
		
		// VIP AIR TIME
		SkillData fly = GameManager.skillManager.SkillList[0];
		// Level 1 gives no bonus; level n adds gainList[n-2], so level 3 adds gainList[1].
		if (fly.level > 1)
		{
			maxFlySP += fly.gainList[fly.level-2];
		}
		
		// Start full, with saveFlySp equal so no bar event fires until energy changes.
		currentFlySP = maxFlySP;
		saveFlySp = maxFlySP;
	}
	
	public void Revival()
	{
		// Puts the player back at height 1.7, the same height the rush path lifts to.
		transform.position = new Vector3( transform.position.x, 1.7f, transform.position.z );
		isDead = false;
		isAttract = false;
		isSpeedUP = false;
		isRevivaling = false;
		currentFlySP = maxFlySP;
		saveFlySp  = maxFlySP;
		
		Events evt = new Events(Events.CHANGE_UI_FLY_BAR_EVENT);
		float changeValue = currentFlySP / maxFlySP;
		// Floor the bar scale at 0.01, as flySPByTimeWithValue does.
		if (changeValue < 0.01f)
			changeValue = 0.01f;
		evt.arguments.Add("Scale", changeValue);
		EventManager.instance.dispatchEvent( evt );
	}
	
	/// <summary>
	/// Clears the same flags as Revival plus isRush, without moving the player or refilling energy.
	/// </summary>
	private void SetRevival()
	{
		isDead = false;
		isRush = false;
		isAttract = false;
		isSpeedUP = false;
		isRevivaling = false;
	}
	
	void OnChangeLevelRunSpeedEventSignal( Events evt )
	{
		// Level speed-ups are ignored during a rush; for example 2.8 + 0.5 is capped to 3.
		if (!isRush)
		{
			basicSpeed += (float)evt.arguments["RunSpeedLevel"];
			if (basicSpeed >= 3f)
				basicSpeed = 3f;
			
			GameManager.CoinMoveSpeed = 0.15f;
		}
	}
	
	void Update () {
		
		if (forceStop)
			return;
		
		if (isRevivaling)
		{
			animation.CrossFade( Rush );
			moveDirection = new Vector3( 0, 0, moveSpeed );
			moveDirection = transform.TransformDirection( moveDirection );
			// Direction is (0,0,moveSpeed) scaled again by moveSpeed, so the speed is moveSpeed
			// squared: 1.7 gives 2.89 units/s.
			moveDirection *= moveSpeed;
			
			moveDirection.y -= gravity * Time.deltaTime;
			characterController.Move( moveDirection * Time.deltaTime );
			
			rushTime += Time.deltaTime*1f;
			// Spawn a small trail behind and below the player, parented so it follows.
			if( rushTime >= 0.2 )
			{
				GameObject rushObi = (GameObject)Instantiate( RushPrefab, transform.localPosition, transform.rotation );
				rushObi.transform.parent = transform;
				rushObi.transform.localScale = new Vector3( 0.1f, 0.1f, 0.1f );
				rushObi.transform.localPosition = new Vector3( 0f, -0.2f, -0.5f );
				rushTime = 0f;
			}
		}
		
		// Player control runs only while alive, after the run has started and while the game
		// allows control.
		if( !isDead && GameCenter.StartRun && GameManager.PlayerCanControl )
		{		
			if( isRush )
			{
				// Rush hides the flight effect even if flight was active.
				FlyPrefab.SetActive( false );
				if (!rushEnd)
				{
					moveSpeed = rushSpeed;
					animation.CrossFade( Rush );
				}
				
				rushTime += Time.deltaTime*1f;
				if( rushTime >= 0.2 )
				{
					GameObject rushObi = (GameObject)Instantiate( RushPrefab, transform.localPosition, transform.rotation );
					rushObi.transform.parent = transform;
					rushObi.transform.localScale = new Vector3( 0.1f, 0.1f, 0.1f );
					rushObi.transform.localPosition = new Vector3( 0f, -0.2f, -0.5f );
					rushTime = 0f;
				}
				
				moveDirection = new Vector3( 0, 0, moveSpeed );
				moveDirection = transform.TransformDirection( moveDirection );
				moveDirection *= moveSpeed;
				
				// The rush path has no gravity. Vertical speed stays 0 unless the player is below
				// 1.7, where it rises at 1.5 units/s.
				if( gameObject.transform.position.y < 1.7 )
				{
					moveDirection.y = 1.5f;
				}
				
				characterController.Move( moveDirection * Time.deltaTime );
			}
			else
			{
				// moveLogic calls Move before jumpLogic sets moveDirection.y, so a new jump
				// velocity takes effect in the next frame's Move.
				moveLogic();
				jumpLogic();
			}
			
			// Falling below -4.5 kills the player; isDead stops this block from dispatching again.
			if( transform.position.y <= -4.5f )
			{
				isDead = true;
				
				Events newEvent = new Events( Events.PLAYER_DEAD_EVENT );
				EventManager.instance.dispatchEvent( newEvent );
			}
		}
	}
	
	/// <summary>
	/// Adds a signed delta and clamps it. Reaching full cancels pending recovery, and reaching
	/// empty ends flight and resets the jump sequence. With max 20, 19.95 + 0.1 clamps to 20.
	/// </summary>
	private void flySPByTimeWithValue( float values )
	{
		currentFlySP += values;
		if ( currentFlySP >= maxFlySP )
		{
			currentFlySP = maxFlySP;
			CancelInvoke( "recoverFlySp" );
			ApplyRecoverFly = false;
		}
		else if ( currentFlySP <= 0f )
		{
			currentFlySP = 0f;
			isFly = false;
			isJump = false;
			jumpTime = 0;
			beforeFlySaveMoveDirectionY = 0f;
			ApplyRecoverFly = false;
			
		}
		
		if ( saveFlySp != currentFlySP )
		{
			Events evt = new Events(Events.CHANGE_UI_FLY_BAR_EVENT);
			float changeValue = currentFlySP / maxFlySP;
			// An empty pool still shows as 0.01 on the bar: 0/20 gives 0.01.
			if (changeValue < 0.01f)
				changeValue = 0.01f;
			evt.arguments.Add("Scale", changeValue);
			EventManager.instance.dispatchEvent( evt );
		}
		
		saveFlySp  = currentFlySP;
	}
	
	private void moveLogic()
	{
		string runAniName = Run;
		
		if( isSpeedUP )
		{
			moveSpeed = timeSpeed;
		}
		else
		{
			moveSpeed = basicSpeed;
			
		}
		
		// Speeds above 2 switch to the quick-run clip.
		if( moveSpeed > 2f )
			runAniName = QuickRun;
		
		// Grounded and not holding jump: rebuild forward velocity, end the jump sequence and mark
		// a landing if the player was airborne.
		if ( characterController.isGrounded && !isJumpKeyDown )
		{			
			moveDirection = new Vector3( 0, 0, moveSpeed );
			moveDirection = transform.TransformDirection( moveDirection );
			moveDirection *= moveSpeed;
			if ( isJump )
				isFallDownOnFloor = true;
			isJump = false;
			jumpTime = 0;
			isFly = false;
			beforeFlySaveMoveDirectionY = 0;
			
			if (animation.wrapMode != WrapMode.Loop)
				animation.wrapMode = WrapMode.Loop;
			animation[runAniName].speed = moveSpeed;
			animation.CrossFade( runAniName, 0.1f );
		}
		
		// Grounded while holding jump, between jump clips: play the run clip without resetting
		// moveDirection, so the pending jump velocity survives.
		if ( characterController.isGrounded && isJumpKeyDown && !animation.IsPlaying("jump"))
		{
			if (moveSpeed > normalSpeed)
				runAniName = "run2";
				
			if (animation.wrapMode != WrapMode.Loop)
				animation.wrapMode = WrapMode.Loop;
			animation[runAniName].speed = moveSpeed;
			animation.CrossFade( runAniName, 0.1f );
			
		}
		
		// Hover once flight has launched with energy left: near-zero gravity and vertical speed
		// reset to 0.5 each frame, with refill cancelled.
		if ( jumpTime >= 3 && currentFlySP > 0)
		{
			gravity = 0.1f;
			beforeFlySaveMoveDirectionY = moveDirection.y;
			moveDirection.y = 0.5f;
			
			CancelInvoke( "recoverFlySp" );
			ApplyRecoverFly = false;
		}
		else
		{
			gravity = 9f;
		}
		
		// Whenever not flying, gravity is 9 even if the hover branch above set 0.1.
		if ( !isFly )
		{
			gravity = 9f;
			if ( beforeFlySaveMoveDirectionY != 0f )
			{
				moveDirection.y = beforeFlySaveMoveDirectionY;
			}
			
			if ( ApplyRecoverFly )
				flySPByTimeWithValue( 0.1f );
		}
		else
		{
			// Drain is per frame, not per second: at 60 fps it uses 6 energy a second, so 20 lasts
			// about 3.3 s.
			flySPByTimeWithValue( -0.1f );
		}
		
		// Gravity
		moveDirection.y -= gravity * Time.deltaTime;
		
		characterController.Move( moveDirection * Time.deltaTime );
	}
	
	private void jumpLogic()
	{
		// IF Rushing Not Be Jump
		if( isRevivaling )
			return;
		
		// Acts only while the key is held; ApplyJump limits each press to one launch.
		if ( isJumpKeyDown )
		{
			if (ApplyJump)
			{
				if ( jumpTime == 0 )
				{
					jumpSpeed = basicJumpSpeed;

				}
				else if ( jumpTime == 1 )
				{
					// Second jump: slightly lower, and the button switches to the fly icon.
					jumpSpeed = basicJumpSpeed - 0.5f;
					// 切換為Fly Icon
					Events evt = new Events(Events.OM_CHANGE_JUMP_BUTTON_EVETN);
					evt.arguments.Add("Type", "Fly");
					EventManager.instance.dispatchEvent( evt );
				}
				else if ( jumpTime >= 2 && currentFlySP > 1 )
				{
					jumpSpeed = 2f;
					isFly = true;
					
					flySPByTimeWithValue( -1 );
					FlyPrefab.SetActive( true );
					
					Events flyEvt = new Events(Events.ON_FLY_EVENT);
					flyEvt.arguments.Add("isFly", isFly);
					EventManager.instance.dispatchEvent( flyEvt );
				}
				
				// Third or later press with less than 1 energy: no launch, and the button returns
				// to the jump icon.
				if ( jumpTime >= 2 && currentFlySP < 1)
				{
					jumpSpeed = 0;
					isFly = false;
					gravity = 10f;
					
					// 切換為Jump Icon
					Events evt = new Events(Events.OM_CHANGE_JUMP_BUTTON_EVETN);
					evt.arguments.Add("Type", "Jump");
					EventManager.instance.dispatchEvent( evt );
					
					Events flyEvt = new Events(Events.ON_FLY_EVENT);
					flyEvt.arguments.Add("isFly", isFly);
					EventManager.instance.dispatchEvent( flyEvt );
				}
				else
				{
					// Launch: advance the count, set upward speed and restart the jump clip
					// without looping.
					jumpTime ++;
					moveDirection.y = jumpSpeed;
					
					if (animation.IsPlaying("jump"))
						animation.Stop();
					
					animation.CrossFade( "jump", 0.1f );
					animation.wrapMode = WrapMode.Default;
					isJump = true;
					ApplyJump = false;
				}
			}
		}
		else
		{
			// Release ends flight and re-arms jumping. jumpTime is kept, so a mid-air press
			// continues the sequence until landing or empty energy resets it.
			FlyPrefab.SetActive( false );
			
			if ( isJump )
				isFallDownOnFloor = true;
			
			isJump = false;
			ApplyJump = true;
			isFly = false;
			beforeFlySaveMoveDirectionY = 0;
		}
	}
	
	private void OnControllerColliderHit(ControllerColliderHit hit) {
		
		// Landing events fire only on the first Wall hit after a jump ended.
		if( hit.gameObject.tag == "Wall" )
		{
			if ( isFallDownOnFloor )
			{
				Events jumpEvt = new Events(Events.OM_CHANGE_JUMP_BUTTON_EVETN);
				jumpEvt.arguments.Add("Type", "Jump");
				EventManager.instance.dispatchEvent( jumpEvt );
				
				Events flyEvt = new Events(Events.ON_FLY_EVENT);
				flyEvt.arguments.Add("isFly", false);
				EventManager.instance.dispatchEvent( flyEvt );
				
				// The Wall's parent must carry a MapCardItem, whose GroupIndex is sent with
				// FALL_DOWN_ON_FLOOR.
				MapCardItem item = hit.gameObject.transform.parent.GetComponent<MapCardItem>();
				isFallDownOnFloor = false;
				
				// Energy refill starts 1.5 s after landing, unless the pool is already full.
				if ( currentFlySP < maxFlySP )
					Invoke( "recoverFlySp", 1.5f );
				
				Events evt = new Events(Events.FALL_DOWN_ON_FLOOR);
				evt.groupIndex = item.GroupIndex;
				EventManager.instance.dispatchEvent( evt );
			}
		}
	}
	
	private void OnTriggerEnter( Collider other )
	{
		// Wall triggers are switched off while the player is inside them and switched back on when
		// it leaves.
		if(other.gameObject.tag == "Wall")
		{
			other.enabled = false;
		}
	}

	private void OnTriggerExit( Collider other )
	{
		if(other.gameObject.tag == "Wall")
		{
			other.enabled = true;
		}
	}

	
	private void recoverFlySp()
	{
		// Called by name from Invoke; it only arms the per-frame refill in moveLogic.
		ApplyRecoverFly = true;
	}
	
	private void recoverNormalSpeed()
	{
		// Eases moveSpeed from its current value to basicSpeed over 3 s through changeSpeed, then
		// clears the flag and notifies.
		iTween.ValueTo(gameObject, iTween.Hash("onupdate", "changeSpeed", "from", moveSpeed, "to", basicSpeed, "time", 3f, "easeType", iTween.EaseType.linear));
		isSpeedUP = false;
		
		Events evt = new Events( Events.GET_PLAYER_SPEED_STATUS_EVENT );
		evt.arguments.Add("isSpeedUP", isSpeedUP);
		EventManager.instance.dispatchEvent( evt );
	}
	
	private void changeSpeed( float newValue )
	{
		// Per-step target for the iTween tweens.
		moveSpeed = newValue;
	}
	
	public void OnChangePlayerSpeedEventSignal( Events evt )
	{
		if (isRush)
			return;
		
		// The first signal picks max(ChangeSpeed, basicSpeed): basic 2 with ChangeSpeed 1.5 gives
		// 2. It then applies an immediate move scaled by timeSpeed/1.5, so 3 doubles it.
		if( !isSpeedUP )
		{
			if ((float)evt.arguments["ChangeSpeed"] < basicSpeed)
				timeSpeed = basicSpeed;
			else
				timeSpeed = (float)evt.arguments["ChangeSpeed"];
			
			moveDirection *= timeSpeed / 1.5f;
			moveDirection.y -= gravity * Time.deltaTime;
			characterController.Move( moveDirection * Time.deltaTime );
			
			isSpeedUP = true;
			Events speedEvt = new Events( Events.GET_PLAYER_SPEED_STATUS_EVENT );
			speedEvt.arguments.Add("isSpeedUP", isSpeedUP);
			EventManager.instance.dispatchEvent( speedEvt );
		}
		
		// Every signal, repeated ones included, restarts the timer that ends the speed-up after
		// Time seconds.
		CancelInvoke( "recoverNormalSpeed" );
		iTween.Stop(gameObject);
		Invoke( "recoverNormalSpeed", (float)evt.arguments["Time"] );
	}
	
	public void OnPlayerDeadSignal( Events evt )
	{
		isDead = true;
	}
	
	public void OnAttractCoinEventSignal( Events evt )
	{
		// A repeated signal restarts the countdown rather than adding to it.
		isAttract = true;
		CancelInvoke( "resetAttract" );
		Invoke( "resetAttract", (float)evt.arguments["Time"] );
	}
	
	private void resetAttract()
	{
		isAttract = false;
		
		// Dispatch Event
		Events evt = new Events( Events.ATTRACT_COIN_OFF_EVENT );
		EventManager.instance.dispatchEvent( evt );
	}
	
	public void SetRush( bool pIsRush )
	{
		// Rush turns on attraction with no expiry, cancels speed-up timers and slows coin movement
		// to 0.05.
		if( pIsRush )
		{
			isAttract = true;
			CancelInvoke("resetAttract");
			rushEnd = false;
			iTween.Stop( this.gameObject );
			CancelInvoke( "recoverNormalSpeed" );
			isRush = true;
			GameManager.CoinMoveSpeed = 0.05f;
		}
		else
		{
			rushEnd = true;
			// isRush stays true until setSpeedComplete, so the rush path keeps running while
			// moveSpeed eases from rushSpeed to basicSpeed over 1 s.
			iTween.ValueTo(gameObject, iTween.Hash("oncomplete", "setSpeedComplete", 
			                                                        "onupdate", "changeSpeed", 
			                                                        "from", rushSpeed, 
			                                                        "to", basicSpeed, 
			                                                        "time", 1f, 
			                                                        "easeType", iTween.EaseType.linear));
			
			if ( isSpeedUP )
				recoverNormalSpeed();
			
			// Reset Fly
			
			isFly = false;
			isJump = false;
			jumpTime = 0;
			beforeFlySaveMoveDirectionY = 0;
			ApplyRecoverFly = false;
			
			// Reset Attract
			resetAttract();
		}
	}
	
	private void setSpeedComplete()
	{
		// iTween completion callback: ends the rush and plays Fall once.
		isRush = false;
		animation.CrossFade( Fall );
		GameManager.CoinMoveSpeed = 0.15f;
	}
	
	public void OnGetItemFlyEventSignal( Events evt )
	{
		// A fly item adds 5 energy, clamped to the maximum.
		flySPByTimeWithValue( 5 );
	}
	
	public void SetFlySp( int values )
	{
		// Any manual change cancels a pending refill; negative changes are ignored while rushing.
		ApplyRecoverFly = false;
		CancelInvoke( "recoverFlySp" );
		if( values < 0 )
		{
			// Only can Change In Not Rush
			if (!isRush)
			{
				flySPByTimeWithValue( values );
			}
		}
		else
		{
			// Normal Fly can Change
			flySPByTimeWithValue( values );
		}
	}
	
	private void changeFlySp( float newValue )
	{
		// Updates only the bar and saveFlySp, not currentFlySP, and applies no 0.01 floor.
		saveFlySp = newValue;
		Events evt = new Events( Events.CHANGE_UI_FLY_BAR_EVENT );
		float changeValue = newValue / maxFlySP;
		evt.arguments.Add("Scale", changeValue);
		EventManager.instance.dispatchEvent( evt );
	}
	
	public void OnJumpDownClickEventSignal( Events evt )
	{
		isJumpKeyDown = true;
	}
	
	public void OnJumpUpClickEventSignal( Events evt )
	{
		isJumpKeyDown = false;
	}
}
