// Stand-in for the Unity engine's legacy Animation component (UnityEngine): named clips with the lengths the
// host gives; it records which clip plays and for how long. No pictures.
using System.Collections.Generic;

namespace UnityEngine {
	public enum WrapMode { Default, Once, Loop }

	public class AnimationState {
		public WrapMode wrapMode;
		public float speed = 1, length;
		internal float started;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> clips = new();
		public WrapMode wrapMode;

		// Host only: the clip last played, "" if none.
		public string playing { get; private set; } = "";

		public AnimationState this[string name] {
			get {
				AnimationState s;
				return clips.TryGetValue(name, out s) ? s : null;
			}
		}

		// Host only.
		public void AddClip (string name, float length) { clips[name] = new AnimationState { length = length }; }

		// As in Unity, a clip that is still playing is not rewound.
		void Play (string name) {
			if (IsPlaying(name))
				return;
			playing = name;
			if (this[name] != null)
				this[name].started = Time.time;
		}
		public void CrossFade (string name) => Play(name);
		public void CrossFade (string name, float fadeLength) => Play(name);
		public void Stop () => playing = "";

		// Played time runs on scaled time, times the clip's speed.
		public bool IsPlaying (string name) {
			AnimationState s = this[name];
			if (s == null || playing != name)
				return false;
			WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
			return mode >= WrapMode.Loop || (Time.time - s.started) * s.speed < s.length;
		}

		internal override void CopyState (Component from) {
			foreach (KeyValuePair<string, AnimationState> c in ((Animation)from).clips)
				clips[c.Key] = new AnimationState { wrapMode = c.Value.wrapMode, speed = c.Value.speed, length = c.Value.length };
		}
	}
}
