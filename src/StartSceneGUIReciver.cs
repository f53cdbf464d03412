/*
 * Handles the title screen's buttons by the clicked object's name. StartButton loads the stand-by
 * scene by way of the loading scene, while the other buttons call MoreGames, quit the game, or
 * show an info panel.
 */
using UnityEngine;

public class StartSceneGUIReciver : BasicSceneGUIReciver {
	
		public GameObject CompanyInfo;
		public GameObject HelpInfo;


		#region unity event
		public void buttonClick(GameObject sender)
		{						
			if(GameManager.IsLoading)
			{
				return;
			}
					
			// Every click that gets past the check plays the menu sound. Only StartButton leaves
			// IsLoading set; the other buttons clear it again because they do not change scene.
			GameManager.IsLoading = true;
			
			AudioController.Play("MenuSE");	

			if(sender.name == "StartButton")
			{						
					DelayLoadScene();							
			}
			else if(sender.name == "MoreGamesButton")
			{							
					GameManager.MoreGames();
					GameManager.IsLoading = false;
			}
			else if(sender.name == "CloseButton")
			{
				GameManager.IsLoading = false;
				GameManager.QuitGame();
			}
			else if(sender.name == "AboutCompanyButton")
			{
				CompanyInfo.SetActive(true);
				GameManager.IsLoading = false;
			}
			else if(sender.name == "HelpButton")
			{
				HelpInfo.SetActive(true);
				GameManager.IsLoading = false;
			}
		}
		#endregion
		
		private void DelayLoadScene()
		{
			GameManager.LoadingSceneAfterLoadScene(GameManager.STANDBY_SCENE_NAME, false);			
		}
	}
