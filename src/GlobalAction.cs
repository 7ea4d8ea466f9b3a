/*
 * Provides a timed key-input lock kept in static state. SetKeyLock runs a coroutine on a
 * GlobalAction object, found or created on first use, that sets the flag, waits the given seconds
 * and clears it. IsKeyLock reads the flag, and ClearDecideKey stops that object's coroutines and
 * clears the flag at once.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 全体アクション
/// </summary>
public class GlobalAction : MonoBehaviour
{
	/// <summary>
	/// GlobalAction総合コントロール用のオブジェクト
	/// </summary>
	static	GlobalAction	p_instance;
	/// <summary>
	/// キー入力ロックフラグ
	/// </summary>
	static	bool			p_isLocked;
	
	static GlobalAction instance
	{
		get
		{
			if (p_instance == null) 
			{
				p_instance = GameObject.FindObjectOfType(typeof(GlobalAction)) as GlobalAction;
				if (p_instance == null) 
				{
					// A host object is created only when none exists in the scene.
					p_instance = new GameObject("GlobalAction", typeof(GlobalAction)).GetComponent<GlobalAction>();
				}
			}
			return p_instance;
		}
	}
	
	/// <summary>
	/// Key入力ロック
	/// </summary>
	public static void SetKeyLock(float durtime = 0.3f)
	{
		
		instance.StartCoroutine( DoLock(durtime) );
	}
	
	private static IEnumerator DoLock(float durtime)
	{
		p_isLocked = true;
		yield return new WaitForSeconds(durtime);
		p_isLocked = false;
	}
	
	/// <summary>
	/// Key入力ロックされていてるか
	/// </summary>
	public static bool IsKeyLock()
	{
		return p_isLocked;
	}
	
	/// <summary>
	/// Key決定クリア
	/// </summary>
	public static void ClearDecideKey()
	{
		instance.StopAllCoroutines();
		p_isLocked = false;
		
	}
	
}
