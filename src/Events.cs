/*
 * The event object passed through EventManager. Its type decides which listeners receive it, and
 * handlers read their data from the arguments Hashtable by string keys, such as Coin or GemType in
 * GameCenter. Each constant is an event type name equal to its own identifier, so dispatching with
 * a mistyped literal reaches no listener.
 */
using System.Collections;

public class Events {

	public const string ADD_GEM_EVENT = "ADD_GEM_EVENT";
	public const string ATTRACT_COIN_EVENT = "ATTRACT_COIN_EVENT";
	public const string ATTRACT_COIN_OFF_EVENT = "ATTRACT_COIN_OFF_EVENT";
	public const string BUY_CHARACTER_EVENT = "BUY_CHARACTER_EVENT";
	public const string CHANGE_CHARACTER_EVENT = "CHANGE_CHARACTER_EVENT";
	public const string CHANGE_LEVEL_RUN_SPEED_EVENT = "CHANGE_LEVEL_RUN_SPEED_EVENT";
	public const string CHANGE_PLAYER_SPEED_EVENT = "CHANGE_PLAYER_SPEED_EVENT";
	public const string CHANGE_UI_FLY_BAR_EVENT = "CHANGE_UI_FLY_BAR_EVENT";
	public const string CLEAR_GUI_GEMBAR_EVENT = "CLEAR_GUI_GEMBAR_EVENT";
	public const string DOUBLE_COIN_EVENT = "DOUBLE_COIN_EVENT";
	public const string FALL_DOWN_ON_FLOOR = "FALL_DOWN_ON_FLOOR";
	public const string GET_COIN_EVENT = "GET_COIN_EVENT";
	public const string GET_GEM_EVENT = "GET_GEM_EVENT";
	public const string GET_ITEM_FLY_EVENT = "GET_ITEM_FLY_EVENT";
	public const string GET_ITEM_RUSH_EVENT = "GET_ITEM_RUSH_EVENT";
	public const string GET_PLAYER_SPEED_STATUS_EVENT = "GET_PLAYER_SPEED_STATUS_EVENT";
	public const string GUI_BUTTON_DOWN_CLICK_EVNET = "GUI_BUTTON_DOWN_CLICK_EVNET";
	public const string GUI_BUTTON_UP_CLICK_EVNET = "GUI_BUTTON_UP_CLICK_EVNET";
	public const string ITEM_DESTROY_EVENT = "ITEM_DESTROY_EVENT";
	public const string OM_CHANGE_JUMP_BUTTON_EVETN = "OM_CHANGE_JUMP_BUTTON_EVETN";
	public const string ON_ACHIEVEMENT_COMPLETE_EVENT = "ON_ACHIEVEMENT_COMPLETE_EVENT";
	public const string ON_BUY_STATUE_EVENT = "ON_BUY_STATUE_EVENT";
	public const string ON_CANCEL_REVIVAL_EVENT = "ON_CANCEL_REVIVAL_EVENT";
	public const string ON_FLY_EVENT = "ON_FLY_EVENT";
	public const string ON_GAME_PAUSE_EVENT = "ON_GAME_PAUSE_EVENT";
	public const string ON_GUIDE_CLOSE_EVENT = "ON_GUIDE_CLOSE_EVENT";
	public const string ON_GUIDE_EVENT = "ON_GUIDE_EVENT";
	public const string ON_REVIVAL_EVENT = "ON_REVIVAL_EVENT";
	public const string ON_WARING_EVENT = "ON_WARING_EVENT";
	public const string PLAYER_DEAD_EVENT = "PLAYER_DEAD_EVENT";

	public string type;
	/// <summary>
	/// A new table is made for each event. Values are stored boxed and handlers cast them back, so
	/// a missing key or a wrong type fails at the handler's cast.
	/// </summary>
	public Hashtable arguments = new Hashtable();
	public int groupIndex = 0;

	public Events(string type)
	{
		this.type = type;
	}
}
