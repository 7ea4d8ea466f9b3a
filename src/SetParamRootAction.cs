/*
 * Treats the children of this object as setting items and keeps exactly one selected.
 * SelectSetParm finds the item by name, calls Selected on it and DeSelected on every other item.
 * If the tab that is currently visible shows the page holding that item, it also messages the
 * parent to move focus and record the item's one-based index. ActiveRoot sets the widget alpha and
 * selects a default item.
 */
using UnityEngine;

public class SetParamRootAction : MonoBehaviour
{
	/// <summary>
	/// Rebuilt from child order in Awake, which overwrites any value set in the inspector.
	/// </summary>
	public GameObject[] setParams;

	private void Awake()
	{
		setParams = new GameObject[base.transform.childCount];
		for (int i = 0; i < base.transform.childCount; i++)
		{
			setParams[i] = base.transform.GetChild(i).gameObject;
		}
	}

	/// <summary>
	/// Matches by name, so every child with the same name as obj is selected. Every child needs an
	/// IndivSetItemAction.
	/// </summary>
	public void SelectSetParm(GameObject obj)
	{
		for (int i = 0; i < base.transform.childCount; i++)
		{
			if (setParams[i].name == obj.name)
			{
				setParams[i].GetComponent<IndivSetItemAction>().Selected();
				// Reads the number after the ninth character as a one-based index; a trailing "6"
				// gives itemIdx 5.
				int itemIdx = int.Parse(obj.name.Substring(9)) - 1;
				// Only the first visible tab applies. Options show 4 items per page and rule tabs
				// show 3, so itemIdx 5 is on page 1 in both.
				if (OptionTab.ME != null && OptionTab.ME.gameObject.transform.parent.GetComponent<UIPanel>().alpha == 1f)
				{
					if (OptionTab.ME != null && OptionTab.ME.curActivePageNum == itemIdx / 4)
					{
						base.transform.parent.SendMessage("ChangeFoucsTexture", itemIdx);
						base.transform.parent.SendMessage("SetCurrentSelectedItemIdx", itemIdx + 1);
					}
				}
				else if (RuleSetTabPVC.Instance != null && RuleSetTabPVC.Instance.gameObject.GetComponent<UIWidget>().alpha == 1f)
				{
					if (RuleSetTabPVC.Instance.curActivePageNum == itemIdx / 3)
					{
						base.transform.parent.SendMessage("ChangeFoucsTexture", itemIdx);
						base.transform.parent.SendMessage("SetCurrentSelectedItemIdx", itemIdx + 1);
					}
				}
				else if (RuleSetTabPVP.Instance != null && RuleSetTabPVP.Instance.gameObject.GetComponent<UIWidget>().alpha == 1f)
				{
					if (RuleSetTabPVP.Instance.curActivePageNum == itemIdx / 3)
					{
						base.transform.parent.SendMessage("ChangeFoucsTexture", itemIdx);
						base.transform.parent.SendMessage("SetCurrentSelectedItemIdx", itemIdx + 1);
					}
				}
				else if (DojoRuleTab.Instance != null && DojoRuleTab.Instance.gameObject.GetComponent<UIWidget>().alpha == 1f && DojoRuleTab.Instance.curActivePageNum == itemIdx / 3)
				{
					base.transform.parent.SendMessage("ChangeFoucsTexture", itemIdx);
					base.transform.parent.SendMessage("SetCurrentSelectedItemIdx", itemIdx + 1);
				}
			}
			else
			{
				setParams[i].GetComponent<IndivSetItemAction>().DeSelected();
			}
		}
	}

	/// <summary>
	/// al becomes the widget alpha. Either way, the default item is setParams[1] for "Root0" under
	/// "RuleTab", and setParams[0] otherwise.
	/// </summary>
	public void ActiveRoot(int al)
	{
		base.transform.GetComponent<UIWidget>().alpha = al;
		if (al == 1)
		{
			if (base.gameObject.name == "Root0" && base.transform.parent.name == "RuleTab")
			{
				SelectSetParm(setParams[1]);
			}
			else
			{
				SelectSetParm(setParams[0]);
			}
		}
		else if (base.gameObject.name == "Root0" && base.transform.parent.name == "RuleTab")
		{
			SelectSetParm(setParams[1]);
		}
		else
		{
			SelectSetParm(setParams[0]);
		}
	}
}
