/*
 * Shows the stored stage step count and coin total, then loads the game scene for YesButton or the
 * standby scene for NoButton.
 */
using UnityEngine;

public class GameOverSceneGUIReciver : BasicSceneGUIReciver {

	public UILabel StageRunStepLabel;
	public UILabel StageGoldLabel;

	// Use this for initialization
	void Start () {

		StageRunStepLabel.text = GameManager.saveStageStep.ToString();
		StageGoldLabel.text = GameManager.saveStageCoin.ToString ();
		
	}

	public void buttonClick(GameObject sender)
	{
		// IsLoading blocks repeat clicks once a load has begun.
		if (GameManager.IsLoading) {
			return;
		}
		GameManager.IsLoading = true;

		AudioController.Play("MenuSE");
		
		if (sender.name == "YesButton") 
		{
			DelayLoadGameScene();
		}
		else if (sender.name == "NoButton")
		{
			DelayLoadStandByScene();
		}
	}
}
