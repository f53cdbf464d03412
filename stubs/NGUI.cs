// Stand-in for the NGUI user-interface library: widgets keep their text, colour and sprite, buttons pass
// their messages on; nothing is drawn. The host's click sends OnClick, a press OnPress(true), a release
// OnPress(false), as NGUI's camera does.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public UIAtlas atlas;
	public string spriteName;

	public UIAtlas.Sprite GetAtlasSprite () => atlas != null ? atlas.GetSprite(spriteName) : null;

	public void MakePixelPerfect () {
		UIAtlas.Sprite s = GetAtlasSprite();
		if (s != null)
			transform.localScale = new Vector3(s.outer.width, s.outer.height, 1);
	}
}

// Named sprites with their sizes; blank, no art.
public class UIAtlas : MonoBehaviour {
	public class Sprite {
		public string name;
		public Rect outer;
	}

	public List<Sprite> spriteList = new();

	public Sprite GetSprite (string name) => spriteList.Find(s => s.name == name);
}

public static class NGUITools {
	public static UISprite AddSprite (GameObject parent, UIAtlas atlas, string spriteName) {
		GameObject go = new("Sprite");
		go.layer = parent.layer;
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}
}

public class TweenColor : MonoBehaviour {
	// No colour is drawn, so there is nothing to rewind.
	public void Reset () {}
}

public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick () {
		if (trigger == Trigger.OnClick)
			Send();
	}

	void OnPress (bool isPressed) {
		if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease))
			Send();
	}

	// Sends functionName with this button's object to the target (this object when none).
	void Send () {
		if (enabled && !string.IsNullOrEmpty(functionName))
			(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UICheckbox : MonoBehaviour {
	public bool isChecked;
}

public static class NGUIDebug {
	public static void Log (string text) => Debug.Log(text);
}
