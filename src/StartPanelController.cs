using System.Collections;
using UnityEngine;
using Game;

/// <summary>
/// Title window. It shows itself when the scene starts; StartPanelButtons on the same object reads
/// the keys and the three buttons.
/// </summary>
public class StartPanelController : MonoBehaviour
{
	public readonly string IDS_OVERWRITE_TITLE = "セーブデータがあります。\nデータを消去して最初から始めますか？";
	public readonly string IDS_SAVE_COMPLETE_TITLE = "セーブデータを作成しました。";

	public GameObject fromStartBtn;
	public GameObject continueBtn;
	public GameObject helpBtn;

	void Awake()
	{
		foreach (GameObject btn in Buttons())
		{
			if (btn.GetComponent<AnimationSolver>() == null)
				btn.AddComponent<AnimationSolver>();
		}
	}

	void Start()
	{
		OnShowWindow();
	}

	GameObject[] Buttons()
	{
		return new GameObject[] { fromStartBtn, continueBtn, helpBtn };
	}

	/// <summary>
	/// The buttons fade in over 0.3 s; focus and keys follow at 0.5 s.
	/// </summary>
	public void OnShowWindow()
	{
		EnableKey(false);
		GetComponent<UIPanel>().alpha = 1f;
		SoundManager.m_pYomiSound.PlayBGM(GameEngine.WSD_BGM_TITLE);
		foreach (GameObject btn in Buttons())
		{
			btn.GetComponent<AnimationSolver>().SetInit(0f);
			btn.GetComponent<AnimationSolver>().FadeIn(0.1f, 0.3f, 0f, 1f);
		}
		StartCoroutine(ChangeLockState());
	}

	IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		GetComponent<StartPanelButtons>().SetFocus();
		EnableKey(true);
	}

	public void EnableKey(bool enable)
	{
		GetComponent<StartPanelButtons>().isEnableKey = enable;
	}

	/// <summary>
	/// Keys go off at once; the buttons fade out and the window hides at 0.33 s, while the caller
	/// switches to the next window.
	/// </summary>
	public void MyDestroy()
	{
		EnableKey(false);
		foreach (GameObject btn in Buttons())
		{
			btn.GetComponent<AnimationSolver>().LooseFocus();
			btn.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, 1f, 0f);
		}
		StartCoroutine(HidePanel(0.33f));
	}

	IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		gameObject.SetActive(false);
	}
}
