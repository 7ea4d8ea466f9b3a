using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Game settings window (window 4): opponent selection and rule tabs.
/// </summary>
public class GameSettingWnd : KeyEventHandler
{
	public enum WND_LIST
	{
		WND_SELOPP
	}

	public static GameSettingWnd Instance;

	public WND_LIST m_wndSelect;
	public GameObject m_btnStart;
	public GameObject fadeBlack;

	private bool isEnableKey;

	void Awake()
	{
		Instance = this;
		if (m_btnStart.GetComponent<AnimationSolver>() == null)
			m_btnStart.AddComponent<AnimationSolver>();
		// Hidden after 0.33 s, once the tabs below have woken.
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}

	public void OnShowWindow()
	{
		throw new NotImplementedException("#6");
	}

	public void OnCommand(string cmd)
	{
		throw new NotImplementedException("#6");
	}

	public void SetFocusTexture(string focusText)
	{
		throw new NotImplementedException("#6");
	}

	public void MyDestroy()
	{
		throw new NotImplementedException("#6");
	}

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	public bool IsEnableKey()
	{
		return isEnableKey;
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		throw new NotImplementedException("#6");
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
		throw new NotImplementedException("#6");
	}
}
