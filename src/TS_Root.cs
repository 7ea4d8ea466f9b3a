using System;
using UnityEngine;
using Game;

/// <summary>
/// Tesuji problem play on the board (task 6): the problem's moves, answers and buttons.
/// </summary>
public class TS_Root : MonoBehaviour
{
	public static TS_Root Instance;

	public bool isEnableKey;
	public bool m_bCorrectFlag;
	public int m_nMaxKifu;

	void Awake()
	{
		Instance = this;
		gameObject.SetActive(false);
	}

	public void OnInitWindow()
	{
		throw new NotImplementedException("#10");
	}

	public void OnShowWindow(bool bInit)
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

	public void OnChangeTurn()
	{
		throw new NotImplementedException("#10");
	}

	public void OnRecvMove(int nRet)
	{
		throw new NotImplementedException("#10");
	}

	public void ProcHumanMove(GameEngine.MOVE move)
	{
		throw new NotImplementedException("#10");
	}

	public void UpdateButtonStates(int nPos)
	{
		throw new NotImplementedException("#10");
	}
}
