/*
 * Shows a certificate-style popup with a name label and a level image, set through SetName and
 * SetLevel; it fades in and closes on the A key. Awake registers the static Instance and starts
 * CloseWindow with bInit true, so the object deactivates itself 0.6 s after loading. When a real
 * close runs CloseWindow, it then asks GameRes for the rating save prompt. m_bClose keeps
 * FadeoutAnim from starting a second close.
 */
using System.Collections;
using UnityEngine;

public class NinteijoWnd : KeyEventHandler
{
	public static NinteijoWnd Instance;

	public bool isEnableKey;

	public GameObject blackBgobj;

	public GameObject MainObj;

	public GameObject LevelImgObj;

	public GameObject NameTextObj;

	private bool m_bClose;

	private void Awake()
	{
		Instance = this;
		if (blackBgobj.GetComponent<AnimationSolver>() == null)
		{
			blackBgobj.AddComponent<AnimationSolver>();
		}
		if (MainObj.GetComponent<AnimationSolver>() == null)
		{
			MainObj.AddComponent<AnimationSolver>();
		}
		m_bClose = false;
		StartCoroutine(CloseWindow(bInit: true));
	}

	private void Start()
	{
	}

	public void OnShowWindow()
	{
		m_bClose = false;
		isEnableKey = false;
		blackBgobj.GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 0f, 0f), 0f);
		MainObj.GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 0f, 0f), 0f);
		StartCoroutine(FadeInAnim(0.1f));
		// A/ALT_A is ignored for the first 0.5 s after showing.
		StartCoroutine(ChangeLockState());
	}

	private IEnumerator FadeInAnim(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.GetComponent<UIPanel>().alpha = 1f;
		blackBgobj.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 0.8f);
		MainObj.GetComponent<AnimationSolver>().FadeIn(0f, 0.5f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0f, 1f);
	}

	public void FadeoutAnim()
	{
		if (!m_bClose)
		{
			m_bClose = true;
			blackBgobj.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 0.8f, 0f);
			MainObj.GetComponent<AnimationSolver>().FadeOut(0f, 0.3f, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), 1f, 0f);
			StartCoroutine(CloseWindow(bInit: false));
		}
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(0.5f);
		isEnableKey = true;
	}

	private void Update()
	{
		if (isEnableKey)
		{
			CheckKeyEvent();
		}
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		if (key == KEYS.A || key == KEYS.ALT_A)
		{
			FadeoutAnim();
		}
	}

	private IEnumerator CloseWindow(bool bInit)
	{
		yield return new WaitForSeconds(0.6f);
		isEnableKey = false;
		base.gameObject.SetActive(value: false);
		if (!bInit)
		{
			GameRes.g_GameRes.ShowSaveKifuMsgForRating();
		}
	}

	public void SetName(string strName)
	{
		// null becomes an empty label.
		if (strName == null)
		{
			NameTextObj.GetComponent<UILabel>().text = "";
		}
		else
		{
			NameTextObj.GetComponent<UILabel>().text = strName;
		}
	}

	public void SetLevel(int nLevel)
	{
		// Levels 2..17 map to images 01..16; for example, 5 loads "UI/I1/I1_certificateClass_04".
		// Other values keep the current texture.
		if (nLevel >= 2 && nLevel <= 17)
		{
			string path = "UI/I1/I1_certificateClass_" + (nLevel - 1).ToString("D2");
			LevelImgObj.GetComponent<UITexture>().mainTexture = Resources.Load(path) as Texture;
		}
	}
}
