/*
 * Plays a character's idle, select or touch animation on the character-select screen. The index
 * field matches this model to the CharacterIndex in change and buy events. A matching event
 * switches the state, and SetIdle returns it to idle 0.1 s before that clip ends. Update
 * cross-fades to the current state's clip every frame.
 */
using UnityEngine;

public class PlayerControllerCharacterSelect : MonoBehaviour {
	
	public int index;
	private CharacterStatue characterStatue;
	private Animation animation;
	public string IdleAnimationName = string.Empty; // 待機動畫
	public string SelectAnimationName = string.Empty; // 選擇動畫
	public string TouchFootAnimationName = string.Empty; // 鎖砸向地板
	
	private void OnDestroy()
	{
		EventManager.instance.removeAllEventListeners (gameObject);
	}
	
	void Start ()
	{
		// Animation Init
		animation = GetComponent<Animation>();
		EventManager.instance.addEventListener( Events.CHANGE_CHARACTER_EVENT, gameObject, "OnChangeCharacterSignal" );
		EventManager.instance.addEventListener( Events.BUY_CHARACTER_EVENT, gameObject, "OnBuyCharacterSignal" );
	}
	
	void Update ()
	{
		if (characterStatue == CharacterStatue.IDLE)
		{
			animation.CrossFade( IdleAnimationName );
		} else if (characterStatue == CharacterStatue.SELECT)
		{
			animation.CrossFade( SelectAnimationName );
		}
		else if (characterStatue == CharacterStatue.TouchFoot)
		{
			animation.CrossFade( TouchFootAnimationName );
		}
	}
	
	private void OnChangeCharacterSignal( Events evt )
	{
		int characterIndex = (int)evt.arguments["CharacterIndex"];
		if (index == characterIndex)
		{
			characterStatue = CharacterStatue.SELECT;
			// Cancelling first keeps an earlier pending SetIdle from cutting the new clip short.
			CancelInvoke("SetIdle");
			Invoke("SetIdle", animation[SelectAnimationName].length-0.1f);
		}
	}
	
	private void OnBuyCharacterSignal( Events evt )
	{
		int characterIndex = (int)evt.arguments["CharacterIndex"];
		if (index == characterIndex)
		{
			characterStatue = CharacterStatue.TouchFoot;
			CancelInvoke("SetIdle");
			Invoke("SetIdle", animation[TouchFootAnimationName].length-0.1f);
		}
	}
	
	private void SetIdle()
	{
		characterStatue = CharacterStatue.IDLE;
	}
}
