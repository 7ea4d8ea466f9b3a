/*
 * A settings tab that edits one rule value, nTeaihatsu, which left and right keys step through 0
 * to 7 and which is shown as a loaded texture. Initialize points the global ruleset at the
 * engine's system rules and copies their values into fields. OnInitWindow writes back nTeaihatsu
 * and zeroes every other rule field. OnShowWindow fades the tab in and unlocks keys one second
 * later, and MyDestroy locks keys, fades out and hides it. Update polls keys only while unlocked.
 */
using System.Collections;
using UnityEngine;

public class RuleSetTab : KeyEventHandler
{
	private void Start()
	{
		// FadeInAnim and FadeOutAnim fetch this component directly, so it is added when absent.
		if (base.transform.GetComponent<AnimationSolver>() == null)
		{
			base.gameObject.AddComponent<AnimationSolver>();
		}
	}

	private void Init()
	{
		this.SetParamTex1();
		// These are the scale and alpha FadeInAnim starts from, so the tab stays invisible until
		// OnShowWindow.
		base.transform.localScale = Vector3.one * 0.875f;
		base.transform.GetComponent<UIWidget>().alpha = 0f;
	}

	public void GetparamsFromRuleSetInfo()
	{
		RuleSetTab.rule_kifuInput = Global.g_ruleSetInfo.ruleset_kifuInput;
		this.nCpuLevel = RuleSetTab.rule_kifuInput.nCpuLevel;
		this.nFirstPlayer = RuleSetTab.rule_kifuInput.nFirstPlayer;
		this.nTeaihatsu = RuleSetTab.rule_kifuInput.nTeaihatsu;
		this.n1PHaveTime = RuleSetTab.rule_kifuInput.n1PHaveTime;
		this.n1PBoyomi = RuleSetTab.rule_kifuInput.n1PBoyomi;
		this.n1PTimeCount = RuleSetTab.rule_kifuInput.n1PTimeCount;
		this.n2PHaveTime = RuleSetTab.rule_kifuInput.n2PHaveTime;
		this.n2PBoyomi = RuleSetTab.rule_kifuInput.n2PBoyomi;
		this.n2PTimeCount = RuleSetTab.rule_kifuInput.n2PTimeCount;
	}

	public void SetparamsToRuleSetInfo()
	{
		RuleSetTab.rule_kifuInput = Global.g_ruleSetInfo.ruleset_kifuInput;
		// Only nTeaihatsu keeps the tab's edited value; the other rule fields are all reset to 0.
		RuleSetTab.rule_kifuInput.nCpuLevel = 0;
		RuleSetTab.rule_kifuInput.nFirstPlayer = 0;
		RuleSetTab.rule_kifuInput.nTeaihatsu = this.nTeaihatsu;
		RuleSetTab.rule_kifuInput.n1PHaveTime = 0;
		RuleSetTab.rule_kifuInput.n1PBoyomi = 0;
		RuleSetTab.rule_kifuInput.n1PTimeCount = 0;
		RuleSetTab.rule_kifuInput.n2PHaveTime = 0;
		RuleSetTab.rule_kifuInput.n2PBoyomi = 0;
		RuleSetTab.rule_kifuInput.n2PTimeCount = 0;
	}

	public void SetCurrentSelectedItemIdx(int idx)
	{
	}

	public void OnChange1(int direction)
	{
		// Direction 0 steps down and 1 steps up, wrapping within 0..7: 0 down gives 7 and 7 up
		// gives 0. Any other direction only refreshes the texture.
		if (direction == 0)
		{
			this.nTeaihatsu--;
			if (this.nTeaihatsu < 0)
			{
				this.nTeaihatsu = 7;
			}
		}
		else if (direction == 1)
		{
			this.nTeaihatsu++;
			if (this.nTeaihatsu > 7)
			{
				this.nTeaihatsu = 0;
			}
		}
		this.SetParamTex1();
	}

	private void SetParamTex1()
	{
		this.SetTexture(3, this.nTeaihatsu);
	}

	public void SetTexture(int parentIdx, int childIdx)
	{
		if (parentIdx == 3)
		{
			// childIdx indexes RuleConfig.ruleSetContent_3. For any parentIdx other than 3, the
			// previously loaded tex is reapplied.
			this.tex = (Resources.Load("UI/D1/" + RuleConfig.ruleSetContent_3[childIdx]) as Texture);
		}
		this.itemObj.transform.Find("SetParamParam_1").GetComponent<UITexture>().mainTexture = this.tex;
	}

	public void ChangeFoucsTexture(int focusIndex)
	{
		// focusIndex is not read, so every call passes the same focusText. The tab's parent must
		// hold a GameSettingWnd.
		base.transform.parent.GetComponent<GameSettingWnd>().SetFocusTexture(this.focusText);
	}

	public void OnInitWindow()
	{
		this.SetparamsToRuleSetInfo();
		this.Init();
	}

	public void Initialize()
	{
		this.ChangeFoucsTexture(0);
		// Must run before GetparamsFromRuleSetInfo, which reads through Global.g_ruleSetInfo.
		Global.g_ruleSetInfo = Game.GameEngine.m_sysData.m_InfoRule;
		this.GetparamsFromRuleSetInfo();
		this.Init();
	}

	public void OnShowWindow()
	{
		this.FadeInAnim();
		this.ChangeFoucsTexture(1);
		// Keys stay locked until ChangeLockState sets isEnableKey one second later.
		base.StartCoroutine(this.ChangeLockState());
	}

	private IEnumerator ChangeLockState()
	{
		yield return new WaitForSeconds(1f);
		this.isEnableKey = true;
		yield break;
	}

	public void EnableKey(bool enable)
	{
		this.isEnableKey = enable;
	}

	private void FadeInAnim()
	{
		base.transform.GetComponent<AnimationSolver>().FadeIn(0.3f, 0.5f, 0f, 1f, Vector3.one * 0.875f, Vector3.one);
	}

	private void FadeOutAnim()
	{
		base.transform.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 0.9f);
	}

	public void MyDestroy()
	{
		this.isEnableKey = false;
		this.FadeOutAnim();
		// After 0.33 s, alpha is forced to 0 regardless of the animation's end state.
		base.StartCoroutine(this.HidePanel(0.33f));
	}

	private IEnumerator HidePanel(float delay)
	{
		yield return new WaitForSeconds(delay);
		base.transform.GetComponent<UIWidget>().alpha = 0f;
		yield break;
	}

	private void OnCommand(int nCommand)
	{
	}

	private void Update()
	{
		// This flag is the only gate on CheckKeyEvent, so clearing it blocks all key handling
		// during transitions.
		if (!this.isEnableKey)
		{
			return;
		}
		this.CheckKeyEvent();
	}

	public override void OnKeyHold(KEYS key, int nController)
	{
	}

	public override void OnKeyPress(KEYS key, int nController)
	{
		switch (key)
		{
		case KEYS.LEFT:
		case KEYS.ALT_LEFT:
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			this.PressedLRButton(true);
			break;
		case KEYS.RIGHT:
		case KEYS.ALT_RIGHT:
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			this.PressedLRButton(false);
			break;
		case KEYS.A:
		case KEYS.ALT_A:
			GameSettingWnd.Instance.m_btnStart.GetComponent<AnimationSolver>().ClickCmdButton();
			// Confirm goes through the singleton window with the same "btnSelect" command its
			// button handler sends.
			GameSettingWnd.Instance.OnCommand("btnSelect");
			break;
		}
	}

	private void PressedLRButton(bool isLeft)
	{
		int direction;
		if (isLeft)
		{
			direction = 0;
		}
		else
		{
			direction = 1;
		}
		this.OnChange1(direction);
	}

	public bool isEnableKey;

	public GameObject pageRootObj;

	public GameObject itemObj;

	[HideInInspector]
	public int nCpuLevel;

	[HideInInspector]
	public int nFirstPlayer;

	/// <summary>
	/// This is the only value the tab edits. OnChange1 keeps it in 0..7, and it is used as the
	/// texture index.
	/// </summary>
	[HideInInspector]
	public int nTeaihatsu;

	[HideInInspector]
	public int n1PHaveTime;

	[HideInInspector]
	public int n1PBoyomi;

	[HideInInspector]
	public int n1PTimeCount;

	[HideInInspector]
	public int n2PHaveTime;

	[HideInInspector]
	public int n2PBoyomi;

	[HideInInspector]
	public int n2PTimeCount;

	/// <summary>
	/// Because the field is static, every RuleSetTab instance shares it.
	/// </summary>
	public static Global.StRuleSetInfo rule_kifuInput;

	private Texture tex;

	private string focusText = "D4_FocusElementText_03_01";
}
