// Stand-in for the sound library's AudioController: no sound; it keeps the names playing and logs each call.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController {
	public static HashSet<string> Playing = new();

	public static void Play (string name) {
		Playing.Add(name);
		Debug.Log("AudioController.Play " + name);
	}

	public static void Stop (string name) {
		Playing.Remove(name);
		Debug.Log("AudioController.Stop " + name);
	}
}
