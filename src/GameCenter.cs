/*
 * Tracks one run from the player's x position. Each whole unit past the start is a step, and every
 * LevelUpSteps steps raises the speed level and dispatches an event. A rush ends once the step
 * count reaches its end step. Handlers are registered with EventManager in Start and removed in
 * OnDestroy, and pickups, pause, revival and revival cancel all arrive as events with Hashtable
 * arguments. Coins stay in stageCoin until the revival is cancelled; then steps and coins are
 * saved and the game-over scene loads.
 */
using UnityEngine;

/// <summary>
/// The run's rules: steps, speed levels, coins, gems, rush, pause, revival and the end of the run.
/// </summary>
public class GameCenter : MonoBehaviour {

	/// <summary>
	/// Set true in Start and false when the revival is cancelled.
	/// </summary>
	public static bool StartRun = false;

	public UILabel gemLabel;
	public UILabel coinLabel;
	public GameSceneGUIReciver sceneGUI;

	public int LevelUpSteps = 20;
	public float RunSpeedLevel = 0.1f;
	public int RevivalRushSteps = 30;

	private Transform player;
	private float startX;
	private int stageStep = 0;
	private int stageCoin = 0;
	private int speedLevel = 0;
	private float doubleCoinEndTime = 0;
	private int gemCount = 0;
	private int gemMaxCount = 0;
	/// <summary>
	/// The step at which the current rush ends, or -1 when no rush is active.
	/// </summary>
	private int rushEndStep = -1;

	void OnDestroy()
	{
		EventManager.instance.removeAllEventListeners(gameObject);
	}

	void Start()
	{
		player = GameObject.Find("Player").transform;
		startX = player.position.x;
		StartRun = true;
		GameManager.PlayerCanControl = true;
		GameManager.PauseGame(false);
		ShowCoinAndGem();

		EventManager.instance.addEventListener(Events.GET_COIN_EVENT, gameObject, "OnGetCoinSignal");
		EventManager.instance.addEventListener(Events.DOUBLE_COIN_EVENT, gameObject, "OnDoubleCoinSignal");
		EventManager.instance.addEventListener(Events.GET_GEM_EVENT, gameObject, "OnGetGemSignal");
		EventManager.instance.addEventListener(Events.GET_ITEM_RUSH_EVENT, gameObject, "OnGetItemRushSignal");
		EventManager.instance.addEventListener(Events.ON_GAME_PAUSE_EVENT, gameObject, "OnGamePauseSignal");
		EventManager.instance.addEventListener(Events.ON_REVIVAL_EVENT, gameObject, "OnRevivalSignal");
		EventManager.instance.addEventListener(Events.ON_CANCEL_REVIVAL_EVENT, gameObject, "OnCancelRevivalSignal");
	}

	void Update()
	{
		// Steps are whole units along x: with startX at 0, a player at x 12.7 is at step 12.
		stageStep = Mathf.FloorToInt(player.position.x - startX);

		// With LevelUpSteps at 20, levels rise at steps 20, 40, 60 and so on. Only one level is
		// added per frame, so a jump from step 0 to 45 reaches level 2 over two frames.
		if (stageStep >= (speedLevel + 1) * LevelUpSteps)
		{
			speedLevel++;
			Events evt = new Events(Events.CHANGE_LEVEL_RUN_SPEED_EVENT);
			evt.arguments.Add("RunSpeedLevel", RunSpeedLevel);
			EventManager.instance.dispatchEvent(evt);
		}

		if (stageStep > GameManager.TotalRunStep)
			sceneGUI.SetMaxRunStepContent(GameManager.StringFormatScoreString(stageStep.ToString(), 7));

		if (rushEndStep >= 0 && stageStep >= rushEndStep)
		{
			rushEndStep = -1;
			AudioController.Stop("RushSE");
			PlayerController.Instance.SetRush(false);
		}
	}

	private void ShowCoinAndGem()
	{
		coinLabel.text = stageCoin.ToString();
		gemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString(), 10);
	}

	private void AddStageCoin(int coin)
	{
		stageCoin += coin;
		ShowCoinAndGem();
	}

	public void OnGetCoinSignal(Events evt)
	{
		int coin = (int)evt.arguments["Coin"];
		// Coins count double while Time.time is before the end time set by the latest double-coin
		// event.
		AddStageCoin(Time.time < doubleCoinEndTime ? coin * 2 : coin);
	}

	public void OnDoubleCoinSignal(Events evt)
	{
		// A new double-coin pickup replaces the end time instead of extending it.
		doubleCoinEndTime = Time.time + (float)evt.arguments["Time"];
	}

	/// <summary>
	/// Fills the gem bar; the first gem sets its length (3 red, 4 blue, 6 yellow), and a full bar
	/// turns into coins and empties.
	/// </summary>
	public void OnGetGemSignal(Events evt)
	{
		string gemType = (string)evt.arguments["GemType"];
		if (gemCount == 0)
			gemMaxCount = gemType == "blueGem" ? 4 : (gemType == "yellowGem" ? 6 : 3);

		Events addEvt = new Events(Events.ADD_GEM_EVENT);
		addEvt.arguments.Add("GemName", gemType);
		EventManager.instance.dispatchEvent(addEvt);
		gemCount++;
		// Every gem pays its pickup coins, and the gem that fills the bar also pays its own
		// GemToCoinNum. Three red gems give 3×5 plus 50.
		AddStageCoin((int)evt.arguments["PresentCoinValue"]);

		if (gemCount >= gemMaxCount)
		{
			gemCount = 0;
			AddStageCoin((int)evt.arguments["GemToCoinNum"]);
			EventManager.instance.dispatchEvent(new Events(Events.CLEAR_GUI_GEMBAR_EVENT));
		}
	}

	public void OnGetItemRushSignal(Events evt)
	{
		StartRush((int)evt.arguments["Step"]);
	}

	private void StartRush(int steps)
	{
		// A rush lasts a given number of steps from the current one, and starting another replaces
		// the end step.
		rushEndStep = stageStep + steps;
		AudioController.Play("RushSE");
		PlayerController.Instance.SetRush(true);
	}

	public void OnGamePauseSignal(Events evt)
	{
		GameManager.PauseGame(true);
	}

	/// <summary>
	/// Two crystals revive the player, who rushes on at the height Revival sets, over the gap; with fewer
	/// the shop opens, and closing it asks again.
	/// </summary>
	public void OnRevivalSignal(Events evt)
	{
		if (GameManager.TotalGem >= 2)
		{
			GameManager.SetTotalGems(-2);
			ShowCoinAndGem();
			PlayerController.Instance.Revival();
			GameManager.PlayerCanControl = true;
			StartRush(RevivalRushSteps);
		}
		else
		{
			sceneGUI.ShowShop();
		}
	}

	public void OnCancelRevivalSignal(Events evt)
	{
		StartRun = false;
		// Saves the run's results before loading game over. TotalRunStep only ever grows.
		GameManager.saveStageStep = stageStep;
		GameManager.saveStageCoin = stageCoin;
		GameManager.SetTotalGolds(stageCoin);
		if (stageStep > GameManager.TotalRunStep)
			GameManager.TotalRunStep = stageStep;
		GameManager.LoadSceneWithName(GameManager.GAMEOVER_SCENE_NAME, false);
	}

	/// <summary>
	/// The genuine-version reward: 5000 coins and 10 crystals.
	/// </summary>
	public void GetPride()
	{
		GameManager.SetTotalGolds(5000);
		GameManager.SetTotalGems(10);
		ShowCoinAndGem();
	}
}
