using System;
using UnityEngine;

/// <summary>
/// Classroom lessons on the board (task 7).
/// </summary>
public class CR_Root : MonoBehaviour
{
	public static CR_Root Instance;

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
}
