// Stand-in for the scene-manager library's SMGameEnvironment: its scene manager loads through Application.LoadLevel.
public class SMGameEnvironment {
	public static SMGameEnvironment Instance { get; } = new SMGameEnvironment();
	public SMSceneManager SceneManager { get; } = new SMSceneManager();
}

public class SMSceneManager {
	public void LoadLevel (string name) => UnityEngine.Application.LoadLevel(name);
}
