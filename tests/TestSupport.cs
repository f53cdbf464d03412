using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Records the events it listens to.
public class Recorder : MonoBehaviour {

	public List<Events> got = new List<Events>();

	void OnEventSignal(Events evt)
	{
		got.Add(evt);
	}

	public static Recorder Listen(params string[] types)
	{
		GameObject go = new GameObject("Recorder");
		Recorder recorder = go.AddComponent<Recorder>();
		foreach (string type in types)
			EventManager.instance.addEventListener(type, go, "OnEventSignal");
		return recorder;
	}
}

// Every test starts from a new engine, empty PlayerPrefs and the game's state as at a first start.
public abstract class GameTest {

	protected GameTest()
	{
		Engine.Reset();
		GameManager.skillManager.init();
		AchievementManager.init();
		GameManager.IsLoading = false;
		GameManager.PlayerCanControl = true;
		GameManager.CoinMoveSpeed = 0.15f;
		GameCenter.StartRun = false;
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Step(Host.FrameTime);
	}

	// Runs host commands; the last screen.
	protected static string Run(params string[] lines)
	{
		string screen = null;
		foreach (string line in lines)
			screen = Host.Run(line);
		return screen;
	}

	// Starts the host and opens a scene as the editor would.
	protected static string Open(string scene)
	{
		Host.Start();
		return Host.Run("load " + scene);
	}
}
