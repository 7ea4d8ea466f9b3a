/*
 * Controls the look and clickability of one menu button. SetEnable and SetFocus each call
 * CheckObjectIsNull first, which fills in unassigned text objects from the child hierarchy and
 * adds AnimationSolver where missing. This lets either setter be called first with no other setup.
 * Enabling changes scale, tint and collider state, while focus is handed to the AnimationSolver on
 * the text object.
 */
using UnityEngine;

/// <summary>
/// 過去戦法メニューアイテム
/// </summary>
public class KakoiSenpoMenuItem : MonoBehaviour
{
	/// <summary>
	/// Hold the last values passed to SetEnable and SetFocus; each is read only right after being
	/// set.
	/// </summary>
	private bool m_bEnable = false;
	private bool m_bFocus = false;

	public GameObject menuBtnText = null;
	public GameObject menuBtnText1 = null;

	//============================================================
	//	関数実装
	//============================================================

	/// <summary>********************************************************
	///	@brief	初期化
	/// </summary>***********************************************************
	void Awake()
	{
	}

	/// <summary>********************************************************
	///	@brief	子オブジェクトとアニメーションの確認
	/// </summary>***********************************************************
	private void CheckObjectIsNull()
	{
		if (this.menuBtnText == null)
		{
			// Falls back to the first child, so the item needs at least one child when this field
			// is unassigned.
			menuBtnText = base.transform.GetChild(0).gameObject;
		}
		if (this.menuBtnText1 == null)
		{
			// Assumes a chain of item, then text, then its first child when both fields are unset.
			menuBtnText1 = this.menuBtnText.transform.GetChild(0).gameObject;
		}

		// Adds a solver to the item and to both text objects; SetFocus uses only the one on
		// menuBtnText.
		if (this.transform.GetComponent<AnimationSolver>() == null)
			this.gameObject.AddComponent<AnimationSolver>();

		if (menuBtnText.GetComponent<AnimationSolver>() == null)
		{
			menuBtnText.AddComponent<AnimationSolver>();
		}
		if (this.menuBtnText1.GetComponent<AnimationSolver>() == null)
		{
			this.menuBtnText1.AddComponent<AnimationSolver>();
		}
	}

	/// <summary>********************************************************
	///	@brief	有効セット
	///　@param[in]　bEnable
	///　@return　returnになし
	/// </summary>***********************************************************
	public void SetEnable(bool bEnable)
	{
		this.CheckObjectIsNull();

		this.m_bEnable = bEnable;
		if (this.m_bEnable)
		{
			// In both states the inner texture is hidden with alpha 0. An enabled item shows at
			// full size with a white tint, and its collider lets clicks reach it.
			this.menuBtnText1.GetComponent<UITexture>().alpha = 0.00f;
			this.menuBtnText.transform.localScale = Vector3.one;
			this.menuBtnText.GetComponent<UITexture>().color = new Color(1.00f, 1.00f, 1.00f);
			this.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			this.menuBtnText1.GetComponent<UITexture>().alpha = 0.00f;
			// A disabled item shrinks to 95% scale, is tinted half grey and loses its collider, so
			// it cannot be pressed.
			this.menuBtnText.transform.localScale = Vector3.one * 0.95f;
			this.menuBtnText.GetComponent<UITexture>().color = new Color(0.50f, 0.50f, 0.50f);
			this.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>********************************************************
	///	@brief	フォーカスセット
	///　@param[in]　bFocus
	///　@return　returnになし
	/// </summary>***********************************************************
	public void SetFocus(bool bFocus)
	{
		this.CheckObjectIsNull();

		this.m_bFocus = bFocus;
		if (this.m_bFocus)
		{
			// The focus visuals come from the solver on menuBtnText, not from the item's own
			// solver.
			this.menuBtnText.GetComponent<AnimationSolver>().SetFocus();
		}
		else
		{
			this.menuBtnText.GetComponent<AnimationSolver>().LooseFocus();
		}
	}
}
