/*
 * Fills the achievement screen's labels with the gold, gem and run-step totals and the current
 * character's two names, then has achievementGUI add its entries. Back and Play clicks become
 * scene loads through the inherited delayed-load methods.
 */
using UnityEngine;

public class AchievementSceneGUIReciver : BasicSceneGUIReciver {
	
		public UILabel CharacterNameLabel;
		public UILabel CharacterCNNameLabel;
		public UILabel TotalGoldLabel;		
		public UILabel TotalGemLabel;
		public UILabel MaxRunStepLabel;


		public UIAchievementGUI achievementGUI;

		// Use this for initialization
		void Start () 
		{

			// Gold and gem totals are formatted with a width argument of 10, and run steps with 7.
			TotalGoldLabel.text = GameManager.StringFormatScoreString(GameManager.TotalCoins.ToString(), 10);
			TotalGemLabel.text = GameManager.StringFormatScoreString(GameManager.TotalGem.ToString(), 10);
			MaxRunStepLabel.text =  GameManager.StringFormatScoreString(GameManager.TotalRunStep.ToString(), 7);
			CharacterNameLabel.text = GameManager.GetCurrentCharacterName();
			CharacterCNNameLabel.text = GameManager.GetCurrentCharacterCNName();
			AddAchievements();
		}
		
		private void AddAchievements()
		{  
			achievementGUI.AddItems();
		}

		#region unity event
		public void buttonClick(GameObject sender)
		{	
			// IsLoading is shared through GameManager. It is set before the load starts, so a
			// second click made while the scene is loading returns here and does nothing.
			if(GameManager.IsLoading)
			{
				return;
			}
			GameManager.IsLoading = true;

			if(sender.name == "BackButton")
			{
				AudioController.Play("MenuSE");	
				DelayLoadStandByScene();				
			}
			else if(sender.name == "PlayButton")
			{
				AudioController.Play("MenuSE");	
				DelayLoadGameScene();
			}
		}
		#endregion
}
