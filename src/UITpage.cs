using UnityEngine;

/// <summary>
/// A guide page; while it is open, releasing the jump button closes it (ON_GUIDE_CLOSE_EVENT).
/// HideObject hides its text only, so the release that follows still closes it.
/// </summary>
public class UITpage : MonoBehaviour {

	public GameObject NormalPage;
	public GameObject FlyPage;

	void Start()
	{
		EventManager.instance.addEventListener(Events.GUI_BUTTON_UP_CLICK_EVNET, gameObject, "OnJumpUpSignal");
	}

	void OnJumpUpSignal(Events evt)
	{
		EventManager.instance.dispatchEvent(new Events(Events.ON_GUIDE_CLOSE_EVENT));
	}

	public void HideObject()
	{
		NormalPage.SetActive(false);
		FlyPage.SetActive(false);
	}

	public void ChangeFlyPage()
	{
		NormalPage.SetActive(false);
		FlyPage.SetActive(true);
	}
}
