/*
 * Records achievements by setting the isCreated flag on AchievementManager.dataList entries. Each
 * entry point acts only when its entry's flag is still false: it tells GameManager the index is
 * complete and then dispatches ON_ACHIEVEMENT_COMPLETE_EVENT with an "index" argument. Coin and
 * gem achievements also pass the entry's boundsGold and boundsGem to GameManager before the event
 * goes out. The public work is done by static methods, so the lazily created Instance is not
 * needed to call them.
 */
using UnityEngine;

public class GameAchievement {
	
	/// <summary>
	/// Stays null until Instance is first read, which creates the single shared object.
	/// </summary>
	private static GameAchievement _instance ;
	
	public GameAchievement()
	{
	}
	
	public static GameAchievement Instance
    {
        get 
        {
            if (_instance == null) 
            {
                _instance = new GameAchievement();
            }
            return _instance;
        }
    }
	
	public static void GameGuideSuccess() {
		// Entry 0 belongs to the guide, and its flag is set before anything else. A second call
		// therefore finds it true and does nothing, so the event and the sound fire only once.
		if( !AchievementManager.dataList[ 0 ].isCreated ) {
			AchievementManager.dataList[ 0 ].isCreated = true ;
			GameManager.SetAchievementCompleteWithIndex(0);
			Events evt = new Events( Events.ON_ACHIEVEMENT_COMPLETE_EVENT );
			evt.arguments.Add("index" , 0 );
			EventManager.instance.dispatchEvent(evt);
			AudioController.Play("BuyCharacterSE");
		}
	}
	
	
	//获取所有小成就
	private void AllAchievementGet() {
				
		Events evt = new Events( Events.ON_ACHIEVEMENT_COMPLETE_EVENT );
		evt.arguments.Add( "index" ,16 );
		EventManager.instance.dispatchEvent(evt);
		
		AudioController.Play( "BuyCharacterSE" ) ;
	}
	
	/// <summary>
	/// The index must lie within dataList. For an entry that is already complete, this method only
	/// logs.
	/// </summary>
	public static void GetCoinAndGemsAchievementWithIndex(int index) {
		if( !AchievementManager.dataList[ index ].isCreated ) {
			
			Debug.Log( "set Achievement::::::::: " + index );
			
			GameManager.SetAchievementCompleteWithIndex( index );
			// The reward goes to GameManager before the event is dispatched, so listeners run
			// after the totals have been passed on.
			SetBoundsGoldAndGemsWithIndex( index );
			Events evt = new Events( Events.ON_ACHIEVEMENT_COMPLETE_EVENT );
			evt.arguments.Add("index" , index );
			EventManager.instance.dispatchEvent(evt);
			
		}else {
			Debug.Log( "Complete Achievement" + index);
		}
	}
	
	
	// 获取已完成成就的总数
	private static int CheckAchievementCount () {
		int coun = 0 ;
		for(int i = 0 ;i < AchievementManager.dataList.Count; i ++) {
			if(AchievementManager.dataList[i].isCreated) {
				coun ++ ;
			}
		}
		
		return coun ;
	}
	
	private static void SetBoundsGoldAndGemsWithIndex(int index) {
		Debug.Log("////////////////////////////////////////////////");
		Debug.Log( index );
		Debug.Log( AchievementManager.dataList[index].boundsGold );
		Debug.Log( AchievementManager.dataList[index].boundsGem );
		Debug.Log("////////////////////////////////////////////////");
		
		GameManager.SetTotalGolds( AchievementManager.dataList[index].boundsGold );
		GameManager.SetTotalGems( AchievementManager.dataList[index].boundsGem );
	}
}
