using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Tsume problem menu (window 12); TumeButtons on the same object forwards its buttons.
/// </summary>
public class TumeWnd : KeyEventHandler
{
	public bool isEnableKey;

	void Awake()
	{
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}

	public void OnInitWindow()
	{
		throw new NotImplementedException("#10");
	}

	public void OnShowWindow()
	{
		throw new NotImplementedException("#10");
	}

	public void OnCommand(string cmd)
	{
		throw new NotImplementedException("#10");
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		throw new NotImplementedException("#10");
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
		throw new NotImplementedException("#10");
	}
}
