/*
 * Drives the game without Unity's player. Start registers the scenes, loads the first one and
 * steps frames until the start scene is loaded or ten simulated seconds pass. Run parses one text
 * command and turns it into frames or into NGUI-style messages sent to an object found by name,
 * then returns Screen's text. Screen lists every active object's enabled labels, sprites grouped
 * with counts, and animated models, followed by the run's cards and items, any opened URL, a quit,
 * and engine errors not yet printed. errorsShown links Start and Screen, so each error prints once
 * per session.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// Plays Unity's part: starts at the first scene, runs frames, sends NGUI's touches by object name
// and prints what the screen shows.
public static class Host {

	/// <summary>
	/// Each simulated frame is a thirtieth of a second, and Wait converts seconds into frames using
	/// it.
	/// </summary>
	public const float FrameTime = 1f / 30f;

	// How long a finger's touch lasts: the frames run after a press, a release or a click.
	public const float TouchTime = 0.1f;

	/// <summary>
	/// Index into Engine.Errors of the first error not yet printed. Screen advances it and Start
	/// resets it.
	/// </summary>
	private static int errorsShown;

	// Starts at the first scene and runs until the start menu shows (the SDK's start, Splash2, the screen scene).
	public static string Start()
	{
		Engine.Reset();
		Scenes.Register();
		errorsShown = 0;
		Application.LoadLevel(Scenes.FIRST_SCENE_NAME);
		// Gives up after 10 simulated seconds (300 frames) if the start scene never loads, so a
		// stuck scene can't hang Start.
		for (float t = 0; t < 10 && Application.loadedLevelName != GameManager.START_SCENE_NAME; t += FrameTime)
			Engine.Step(FrameTime);
		Frames(1);
		return Screen();
	}

	public static string Run(string line)
	{
		// Splits at the first space only, so a name containing spaces stays whole: "click Some
		// Button 2" gives command "click" and arg "Some Button 2".
		string[] words = line.Trim().Split(new char[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
		case "click":
			return Touch(arg, true, true);
		case "press":
			return Touch(arg, true, false);
		case "release":
			return Touch(arg, false, true);
		case "wait":
			// Invariant culture makes "0.5" parse the same under any locale. A malformed number
			// throws.
			Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
			break;
		case "load":
			Application.LoadLevel(arg);
			Frames(2);
			break;
		default:
			return "unknown command: " + line + "\n";
		}
		return Screen();
	}

	public static void Wait(float seconds)
	{
		// Rounds to the nearest whole frame: 0.1 s is 3.5 floored to 3 frames, and 0.01 s is 0.8
		// floored to 0 frames.
		Frames(Mathf.FloorToInt(seconds / FrameTime + 0.5f));
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Step(FrameTime);
	}

	// "NAME" or "NAME n": the n-th (from 1) active object of that name.
	public static GameObject Find(string arg)
	{
		int n = 1;
		string name = arg;
		int space = arg.LastIndexOf(' ');
		// The last word is an index only if it parses as an integer. Otherwise the whole arg is
		// the name, and n, which a failed TryParse sets to 0, goes back to 1.
		if (space > 0 && int.TryParse(arg.Substring(space + 1), out n))
			name = arg.Substring(0, space);
		else
			n = 1;
		foreach (GameObject go in Engine.SceneObjects)
		{
			// The pre-decrement counts matches in scene order, so "Button 2" returns the second
			// active match. An index of 0 or less never reaches zero and yields null.
			if (go.name == name && go.activeInHierarchy && --n == 0)
				return go;
		}
		return null;
	}

	// As NGUI's camera does: a press sends OnPress(true), a release OnPress(false), a click both and OnClick.
	private static string Touch(string arg, bool press, bool release)
	{
		GameObject go = Find(arg);
		if (go == null)
			return "no active object named " + arg + "\n";
		if (press)
			go.SendMessage("OnPress", true);
		if (release)
			go.SendMessage("OnPress", false);
		// OnClick is sent only if the object is still active after the press and release, so a
		// button that hides itself gets no click.
		if (press && release && go != null && go.activeInHierarchy)
			go.SendMessage("OnClick");
		Wait(TouchTime);
		return Screen();
	}

	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		// The header names the loaded scene and marks a time scale of zero as paused.
		sb.AppendLine("== " + Application.loadedLevelName + (Time.timeScale == 0 ? " (paused)" : string.Empty) + " ==");
		Dictionary<string, int> sprites = new Dictionary<string, int>();
		List<string> spriteOrder = new List<string>();
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled)
				sb.AppendLine(go.name + ": " + label.text);
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled)
			{
				// Sprites with the same object name, sprite and width share one key. For example,
				// three "[Gem: UI_GemFrame w=1]" entries print once, with " x3" appended.
				string key = "[" + go.name + ": " + sprite.spriteName + " w=" + go.transform.localScale.x.ToString("0.#") + "]";
				if (!sprites.ContainsKey(key))
				{
					sprites[key] = 0;
					spriteOrder.Add(key);
				}
				sprites[key]++;
			}
			Animation animation = go.GetComponent<Animation>();
			if (animation != null)
				sb.AppendLine("model " + go.name + " at " + go.transform.position + (animation.playing != string.Empty ? " playing " + animation.playing : string.Empty) + PlayerState(go));
		}
		Ground(sb);
		foreach (string key in spriteOrder)
			sb.AppendLine(key + (sprites[key] > 1 ? " x" + sprites[key] : string.Empty));
		if (Engine.OpenedURL != null)
			sb.AppendLine("opened URL: " + Engine.OpenedURL);
		// Cleared after it is printed, so each opened URL shows only once.
		Engine.OpenedURL = null;
		if (Engine.QuitCalled)
			sb.AppendLine("quit called");
		for (; errorsShown < Engine.Errors.Count; errorsShown++)
			sb.AppendLine("error: " + Engine.Errors[errorsShown]);
		return sb.ToString();
	}

	// In a run: the card groups and the items around the player.
	private static void Ground(StringBuilder sb)
	{
		GameObject cards = GameObject.Find("CardContainer");
		GameObject items = GameObject.Find("ItemContainer");
		if (cards == null || items == null)
			return;
		StringBuilder line = new StringBuilder("cards:");
		for (int i = 0; i < cards.transform.childCount; i++)
		{
			Transform group = cards.transform.GetChild(i);
			// A group's span runs from half a unit left of its first child to half a unit right of
			// its last: children at x 3 and 7 print as 3.0..7.5 minus to 2.5..7.5.
			if (group.childCount > 0)
				line.Append(" " + X(group.GetChild(0).position.x - 0.5f) + ".." + X(group.GetChild(group.childCount - 1).position.x + 0.5f) + " (y " + X(group.GetChild(0).position.y) + ")");
		}
		sb.AppendLine(line.ToString());
		line = new StringBuilder("items:");
		for (int i = 0; i < items.transform.childCount; i++)
		{
			Transform group = items.transform.GetChild(i);
			for (int j = 0; j < group.childCount; j++)
				line.Append(" " + group.GetChild(j).name.Replace("(Clone)", string.Empty) + "@" + X(group.GetChild(j).position.x) + "/" + X(group.GetChild(j).position.y));
		}
		sb.AppendLine(line.ToString());
	}

	private static string X(float value)
	{
		return value.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
	}

	private static string PlayerState(GameObject go)
	{
		PlayerController player = go.GetComponent<PlayerController>();
		if (player == null)
			return string.Empty;
		// Assumes any object with a PlayerController also has a CharacterController, as the Player
		// built in Scenes does.
		return (go.GetComponent<CharacterController>().isGrounded ? ", grounded" : ", in the air") + (player.isDead ? ", dead" : string.Empty);
	}
}
