using UnityEngine;
using System;

/// <summary>
/// A box with a text and OK / Cancel buttons; a button runs its action (if any), then hides the box.
/// </summary>
public class UIMessageBox : MonoBehaviour {

	public UILabel ContentLabel;
	public UILabel OKButtonLabel;
	public UILabel CancelButtonLabel;
	public GameObject OKButton;

	private Action okFunction;
	private Action cancelFunction;

	public void HideAndShowOKButton(bool isShow)
	{
		OKButton.SetActive(isShow);
	}

	public void SetOKButtonLabel(string text)
	{
		OKButtonLabel.text = text;
	}

	public void SetCancelButtonLabel(string text)
	{
		CancelButtonLabel.text = text;
	}

	public void SetContent(string text)
	{
		ContentLabel.text = text;
	}

	public void MsgFuncion(Action ok, Action cancel)
	{
		okFunction = ok;
		cancelFunction = cancel;
	}

	void OnOKClick()
	{
		if (okFunction != null)
			okFunction();
		gameObject.SetActive(false);
	}

	void OnCancelClick()
	{
		if (cancelFunction != null)
			cancelFunction();
		gameObject.SetActive(false);
	}
}
