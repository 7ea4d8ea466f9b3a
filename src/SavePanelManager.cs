/*
 * Shows the saved game record slots stored as files in a SaveKifu folder under the data path, lets
 * the player pick one with keys or clicks, and passes the chosen file path to the game engine to
 * save. RefreshSaveItems reads the numbered info files in order and builds one grid item per file,
 * then pads the grid with empty slots. Key presses move selectedBtnFocus and step the scrollbar
 * one page of five items, and onScrollBarValueChange snaps the scrollbar to a page and moves the
 * focus there. An occupied slot needs confirmation through MessageControl, whose answer comes back
 * in OnClick_MessageControl. MyDestroy fades the panel out and reactivates the menu picked by
 * Game.GameEngine.m_nOpenSaveKifu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class SavePanelManager : KeyEventHandler, MessageControlEvent {

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	public static SavePanelManager Instance;

	//上書き確認メッセージ
	public string IDS_OVERWRITE_TITLE = "プレイデータを上書きしますか？\n（プレイデータが初期化されます）";

    /// <summary>
    /// Gates both Update and OnCommand; it is false while the overwrite dialog is open, while
    /// closing, and until one second after OnShowWindow.
    /// </summary>
    private bool isEnableKey = false;

	public GameObject dispTitle_Root;
	public GameObject ScrollRootObj;
	public GameObject saveItem_View;
	public GameObject save_Scrollbar;
	public GameObject saveGrid;
	public GameObject saveItem;

	public GameObject m_btnSelect;
	public GameObject m_btnB;

	/// <summary>
	/// Zero-based index into saveGrid's children; its page is selectedBtnFocus / 5.
	/// </summary>
	private int selectedBtnFocus = 0;
	/// <summary>
	/// Values 1 and 3 choose the window that btnB returns to, and are reset to 0 once used.
	/// </summary>
	public int codeNumber;
	/// <summary>
	/// Zero-based slot chosen by GetSavePos; the matching file index is savePos + 1, also used by
	/// UpdateSaveItem and OnClick_MessageControl.
	/// </summary>
	public int savePos;

	/// <summary>
	/// Lets the formatter build only string[]; any other type named in the stream throws
	/// SerializationException inside RefreshSaveItems.
	/// </summary>
	private sealed class KifuInfoBinder : SerializationBinder {
		public override Type BindToType(string assemblyName, string typeName) {
			if (typeName == typeof(string[]).FullName) {
				return typeof(string[]);
			}
			throw new SerializationException("Unexpected type: " + typeName);
		}
	}

	// Use this for initialization
	void Awake () {
		// Creating the folder here lets the later File.Exists and File.Create calls run without a
		// missing directory.
		if (!Directory.Exists (Application.dataPath + "/SaveKifu/")) {
			Directory.CreateDirectory (Application.dataPath + "/SaveKifu/");
		}
		Instance = this;

		// FadeIn and SetInit later fetch AnimationSolver with no null check, so these objects must
		// have one.
		if (dispTitle_Root.GetComponent<AnimationSolver>() == null) {
			dispTitle_Root.AddComponent<AnimationSolver>();
		}
		if (dispTitle_Root.transform.GetChild (1).gameObject.GetComponent<AnimationSolver>() == null) {
			dispTitle_Root.transform.GetChild (1).gameObject.AddComponent<AnimationSolver>();
		}
		if (dispTitle_Root.transform.GetChild (2).gameObject.GetComponent<AnimationSolver>() == null) {
			dispTitle_Root.transform.GetChild (2).gameObject.AddComponent<AnimationSolver>();
		}
		if (ScrollRootObj.GetComponent<AnimationSolver>() == null) {
			ScrollRootObj.AddComponent<AnimationSolver>();
		}

		// Replaces any Inspector value with the first child of saveItem_View.
		saveGrid = saveItem_View.transform.GetChild (0).gameObject;

		// With the default IDs HidePanel only deactivates the panel and restores its alpha.
		StartCoroutine (HidePanel (0.33f));

	}

	// Use this for initialization
	void Start () {
    }

	public void EnableKey(bool enable)
	{
		isEnableKey = enable;
	}

	// Update is called once per frame
	void Update () {
		// An alpha of zero means the panel is hidden, so input is ignored.
		if (GetComponent<UIPanel>().alpha == 0.0f) {
			return;
		}
		if(!isEnableKey) {
            return;
        }

        CheckKeyEvent();
    }

	// 長押し
	public override void OnKeyHold(KEYS key, int nController)  {
	}

	// key press
	public override void OnKeyPress(KEYS key, int nController) {
		switch (key) {
		case KEYS.UP:
		case KEYS.ALT_UP:
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			selectedBtnFocus--;
			if (selectedBtnFocus < 0) {
				selectedBtnFocus = 0;
			}
			UpdateBtnFocus ();

			// One page step, less a tiny amount, so that an exact page value divides to a hair
			// over the page number instead of truncating one page low. With 15 items the step is
			// 0.5; a value of 0.5 gives page 1, and a focus of 7 (page 1) needs no scroll.
			float rangeUp = (1.0f / ((saveGrid.transform.childCount-5) / 5.0f)) - 0.00001f;
			if((int)(save_Scrollbar.GetComponent<UIScrollBar>().value / rangeUp) == (selectedBtnFocus / 5)) {
				break;
			}
			OnCommand ("ArrowUp");
			break;
		case KEYS.DOWN:
		case KEYS.ALT_DOWN:
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			selectedBtnFocus++;
			// Clamps to the last item.
			if (selectedBtnFocus >= saveGrid.transform.childCount) {
				selectedBtnFocus = saveGrid.transform.childCount - 1;
			}
			UpdateBtnFocus ();

			float rangeDown = (1.0f / ((saveGrid.transform.childCount-5) / 5.0f)) - 0.00001f;
			if((int)(save_Scrollbar.GetComponent<UIScrollBar>().value / rangeDown) == (selectedBtnFocus / 5)) {
				break;
			}
			OnCommand ("ArrowDown");
			break;
		// R and L scroll a whole page without moving the focus.
		case KEYS.R:
			OnCommand ("ArrowDown");
			break;
		case KEYS.L:
			OnCommand ("ArrowUp");
			break;
		case KEYS.ALT_B:
		case KEYS.B:
			OnCommand ("btnB");
			break;
		case KEYS.ALT_A:
		case KEYS.A:
			OnCommand ("btnSelect");
			break;
		}
	}

	/// <summary>
	/// Picks the "_2P" button textures when IsExistLeftRightKeyPad reports true.
	/// </summary>
	public void ChangeControlBtnTextrure () {
		if(IsExistLeftRightKeyPad()){
			m_btnB.GetComponent<UITexture>().mainTexture = Resources.Load ("UI/COMMON/COMN_btnC_02_2P") as Texture;
			m_btnSelect.GetComponent<UITexture>().mainTexture = Resources.Load ("UI/COMMON/COMN_btnC_05_2P") as Texture;
			
		}else {
			m_btnB.GetComponent<UITexture>().mainTexture = Resources.Load ("UI/COMMON/COMN_btnC_02") as Texture;
			m_btnSelect.GetComponent<UITexture>().mainTexture = Resources.Load ("UI/COMMON/COMN_btnC_05") as Texture;
		}
	}

	/// <summary>
	/// Resets the visuals and rebuilds the item list; it sets the start state that OnShowWindow
	/// animates from.
	/// </summary>
	public void OnInitWindow () {
		ChangeControlBtnTextrure ();

		ScrollRootObj.GetComponent<UIWidget> ().alpha = 0;

        RefreshSaveItems();

		dispTitle_Root.GetComponent<AnimationSolver>().SetInit(new Vector3(100,0,0),0);
		ScrollRootObj.GetComponent<AnimationSolver>().SetInit(0,Vector3.one*0.9f);

		// Zero alpha keeps ShowCmdButton from skipping the fade-in, since it returns early at
		// alpha 1.
		m_btnB.GetComponent<UITexture> ().alpha = 0;
		m_btnSelect.GetComponent<UITexture> ().alpha = 0;
	}

	public void OnShowWindow () {
		StartCoroutine (FadeInAnim (0.3f));
		// Keys turn on after one second, once the 0.3 second delay and the fades have run.
		StartCoroutine (ChangeLockState ());

		UpdateBtnFocus ();
	}

	IEnumerator FadeInAnim(float delay) {
		yield return new WaitForSeconds (delay);
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f,0.33f,new Vector3(100,0,0),new Vector3(0,0,0),0,1);
		ScrollRootObj.GetComponent<AnimationSolver>().FadeIn(0.1f,0.5f,0,1,Vector3.one*0.9f,Vector3.one);

		ShowCmdButton (m_btnSelect, new Vector3 (700, -485, 0), new Vector3(700, -465, 0), true);
		ShowCmdButton (m_btnB, new Vector3(-700, -485, 0), new Vector3(-700, -465, 0), true);
	}

	IEnumerator ChangeLockState () {
		yield return new WaitForSeconds (1f);
		isEnableKey = true;
	}

	/// <summary>
	/// Returns early when the button already has the target alpha; otherwise it fades in while
	/// sliding from startPos to targetPos, or fades out.
	/// </summary>
	void ShowCmdButton (GameObject target, Vector3 startPos, Vector3 targetPos, bool bShow) {
		if (bShow==true&&target.GetComponent<UITexture> ().alpha == 1.0f) {
			return;
		}
		if (bShow==false&&target.GetComponent<UITexture> ().alpha == 0) {
			return;
		}

		if (bShow) {
			target.GetComponent<AnimationSolver> ().FadeIn (0, 0.33f, startPos, targetPos, 0, 1);
		} else if (!bShow) {
			target.GetComponent<AnimationSolver> ().FadeIn (0, 0.33f, 1, 0);
		}
	}

	public void FadeOutAnim(int nTaskID, int nNextWnd)
	{
		dispTitle_Root.GetComponent<AnimationSolver>().FadeIn(0f,0.3f,new Vector3(0,0,0),new Vector3(0,20,0),1,0);
		ScrollRootObj.GetComponent<AnimationSolver>().FadeIn(0f,0.3f,1,0,Vector3.one,Vector3.one);
		m_btnB.GetComponent<UITexture> ().alpha = 0;
		m_btnSelect.GetComponent<UITexture> ().alpha = 0;

        StartCoroutine(HidePanel(0.33f, nTaskID, nNextWnd));
    }

    IEnumerator HidePanel(float delay, int nTaskID = -1, int nWnd = -1)
    {
        yield return new WaitForSeconds(delay);
        // Both IDs must be non-negative, so MyDestroy(-1, -1) closes without switching windows.
        if (nTaskID >= 0 && nWnd >= 0)
        {
            ShogiWndMgr.Instance.SwitchWindow(nTaskID, nWnd);
            yield return new WaitForSeconds(0.2f);
        }
        // Alpha is restored after deactivation so that Update does not treat the panel as hidden
        // when it is next enabled.
        gameObject.SetActive(false);
        transform.GetComponent<UIPanel>().alpha = 1.0f;
    }

    public void MyDestroy(int nTaskID, int nNextWnd)
	{
		// Keys go off first so that no command runs against the items being destroyed.
		isEnableKey = false;

		DeleteAllItems ();
		FadeOutAnim (nTaskID, nNextWnd);

		// Values 1, 2 and 3 each reactivate and focus a different menu; any other value
		// reactivates none, and the board is shown in every case.
		if (Game.GameEngine.m_nOpenSaveKifu == 1) {
			GameRes.g_GameRes.dMenu_Root.SetActive (true);
			GameRes.g_GameRes.dMenu_Root.GetComponent<DMenu_Root> ().EnableKey ();
			GameRes.g_GameRes.dMenu_Root.GetComponent<DMenu_Root> ().SetFocus ();

		}
		else if (Game.GameEngine.m_nOpenSaveKifu == 2) {
			GameObject objPMenu_Root = GameRes.g_GameRes.pMenu_Root;
			objPMenu_Root.SetActive (true);
			objPMenu_Root.GetComponent<PMenu_Root> ().EnableKey ();
			objPMenu_Root.GetComponent<PMenu_Root> ().SetFocus ();
		}
		// 終了対局メニュー（観戦プレイ時）
		else if (Game.GameEngine.m_nOpenSaveKifu == 3) {
			GameObject objPMenuWin_Root = GameRes.g_GameRes.pMenuWin_Root;
			objPMenuWin_Root.SetActive (true);
			objPMenuWin_Root.GetComponent<PMenuWin_Root> ().EnableKey ();
			objPMenuWin_Root.GetComponent<PMenuWin_Root> ().SetFocus ();
		}

		Game.GameEngine.ShowGameBoard();
    }

    public void OnCommand(string objName)
    {
		if (!isEnableKey) {
            return;
        }

		float scrollValue = 0.0f;
			
		switch (objName) {
		case "btnB":
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CANCEL);
			if (codeNumber == 1) {
				codeNumber = 0;
				MyDestroy (0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_MAINMENU);
			} else if (codeNumber == 3) {
				codeNumber = 0;
				MyDestroy (0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_RAITING);
			} else {
				MyDestroy (-1, -1);
			}
			break;
		case "btnSelect":
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
			// For example, savePos 0 maps to Kifu001.dat.
			savePos = GetSavePos ();
			string sKifuFileName = GetKifuFileName (savePos+1);
			// An existing file opens the confirmation dialog with message ID 1001 and keys stay
			// off until it answers.
			if (File.Exists (sKifuFileName)) {
				isEnableKey = false;
				MessageControl.OnShowWindow (IDS_OVERWRITE_TITLE, 0, 1001, this);
			} else {
				Game.GameEngine.OnMenu_Save (sKifuFileName);
			}
			break;
		case "ArrowDown":
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			// Five or fewer items fit on one page, so the scrollbar stays at 0.
			if (saveGrid.transform.childCount <= 5) {
				save_Scrollbar.GetComponent<UIScrollBar> ().value = 0;
				break;
			}
			// With 20 items there are 3 pages past the first, so one step is 1/3 and a value of 0
			// moves to about 0.333.
			float onceRate = 1.0f / ((saveGrid.transform.childCount - 5) / 5.0f);
			scrollValue = save_Scrollbar.GetComponent<UIScrollBar> ().value + onceRate;
			if (scrollValue > 1.0f) {
				scrollValue = 1.0f;
			}
			save_Scrollbar.GetComponent<UIScrollBar> ().value = scrollValue;
			break;
		case "ArrowUp":
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
			if (saveGrid.transform.childCount <= 5) {
				save_Scrollbar.GetComponent<UIScrollBar> ().value = 0;
				break;
			}
			float onceRate2 = 1.0f / ((saveGrid.transform.childCount - 5) / 5.0f);
			scrollValue = save_Scrollbar.GetComponent<UIScrollBar> ().value - onceRate2;
			if (scrollValue < 0.0f) {
				scrollValue = 0.0f;
			}
			save_Scrollbar.GetComponent<UIScrollBar> ().value = scrollValue;
			break;
		}
    }

    public void PressedButton(GameObject obj)
    {
		// Only these four names are command buttons; any other object is taken as a slot whose
		// name is its 1-based number, as set by RefreshSaveItems and MakeExtraItems.
		switch (obj.name) {
		case "btnB":
			obj.GetComponent<AnimationSolver> ().ClickCmdButton ();
			OnCommand("btnB");
			return;
		case "btnSelect":
			obj.GetComponent<AnimationSolver> ().ClickCmdButton ();
			OnCommand("btnSelect");
			return;
		case "ArrowUp":
			OnCommand("ArrowUp");
			return;
		case "ArrowDown":
			OnCommand("ArrowDown");
			return;
		}

		int slotNo = int.Parse (obj.name);
		if(slotNo > 0 && slotNo <= saveGrid.transform.childCount)
		{
			SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_CURSOR);
		    selectedBtnFocus = slotNo - 1;
			UpdateBtnFocus ();
		}
    }

	/// <summary>
	/// The focused item's first child pulses through its TweenAlpha and the item grows to 1.1
	/// scale; every other item has its highlight hidden and its scale reset.
	/// </summary>
	public void UpdateBtnFocus () {
		for (int i = 0; i < saveGrid.transform.childCount; i++) {
			GameObject item = saveGrid.transform.GetChild (i).gameObject;
			if (i == selectedBtnFocus) {
				item.transform.GetChild (0).gameObject.GetComponent<TweenAlpha>().enabled = true;
				item.transform.GetChild (0).gameObject.GetComponent<TweenAlpha>().ResetToBeginning ();
				item.transform.GetChild (0).gameObject.GetComponent<TweenAlpha>().PlayForward ();
				item.transform.localScale = Vector3.one * 1.1f;
			} else {
				item.transform.GetChild (0).gameObject.GetComponent<TweenAlpha>().enabled = false;
				item.transform.GetChild (0).gameObject.GetComponent<UITexture> ().alpha = 0;
				item.transform.localScale = Vector3.one;
			}
		}
	}

    /// <summary>
    /// Writes the two info lines to the labels of slot savePos and to that slot's info file.
    /// </summary>
    public void UpdateSaveItem(string sTeaihatsu, string sInfoLine1, string sInfoLine2) {

		Game.GameEngine.SHOGI_PLAY_SETTING pPlaySetting = new Game.GameEngine.SHOGI_PLAY_SETTING ();
		Game.GameEngine.MM_GetPlayInfo (ref pPlaySetting);

		DateTime date = DateTime.Now;
		string sDate = date.ToString ("yyyy/MM/dd HH:mm");

		string[] lines = new string[2] {"",""};
		lines [0] = sInfoLine1;
		saveGrid.transform.GetChild (savePos).gameObject.transform.GetChild (1).gameObject.GetComponent<UILabel> ().text = lines [0];
		lines [1] = sInfoLine2;
		saveGrid.transform.GetChild (savePos).gameObject.transform.GetChild (2).gameObject.GetComponent<UILabel> ().text = lines [1];

		string sKifuInfoName = GetKifuInfoFileName (savePos+1);
		FileStream fs;
		// File.Create truncates an existing info file, so the old lines are replaced.
		if (File.Exists (sKifuInfoName)) {
			fs = File.Create (sKifuInfoName);
		} else {
			fs = File.Create (sKifuInfoName);
		}

		// The two-element string[] is the format that RefreshSaveItems reads back through
		// KifuInfoBinder.
		BinaryFormatter bf = new BinaryFormatter ();
		bf.Serialize (fs, lines);
		fs.Close ();

        // If the last grid slot now has a record file, another page of empty slots is added.
        if (IsHaveToMakeExtra())
        {
            MakeExtraItems();
        }

		saveGrid.GetComponent<UIGrid> ().Reposition ();
    }

    /// <summary>
    /// childCount used as a 1-based index names the last slot; with 10 items it checks Kifu010.dat.
    /// </summary>
    private bool IsHaveToMakeExtra() {
		int idx = saveGrid.transform.childCount;
		string sKifuFileName = GetKifuFileName (idx);
		if (File.Exists (sKifuFileName)) {
			return true;
		}
		return false;
    }

    public void RefreshSaveItems()
    {
		// 保存しているファイルを読んでアイテムを作成
		int infocounter = 0;
		GameObject item;

		infocounter = 0;
		// Reads Kifu001_info.dat, Kifu002_info.dat and so on, stopping at the first missing file,
		// so files after a gap are not listed.
		while (true){
			string sKifuInfoName = GetKifuInfoFileName (infocounter + 1);
			if (File.Exists (sKifuInfoName)) {
				FileStream fs = File.OpenRead (sKifuInfoName);
				BinaryFormatter bf = new BinaryFormatter ();
				bf.Binder = new KifuInfoBinder ();

				string[] lines = (string[])bf.Deserialize (fs);
				fs.Close ();

				item = NGUITools.AddChild (saveGrid, saveItem);
				item.transform.GetChild (1).gameObject.GetComponent<UILabel> ().text = lines [0];
				item.transform.GetChild (2).gameObject.GetComponent<UILabel> ().text = lines [1];
				// The name is the 1-based slot number that PressedButton parses.
				item.transform.name = (infocounter + 1).ToString ();
				item.SetActive (true);

				infocounter += 1;
			} else {
				break;
			}
		}
		MakeExtraItems ();
		saveGrid.GetComponent<UIGrid> ().Reposition ();
    }

	private void MakeExtraItems () {
		int beforeCounter = saveGrid.transform.childCount;
		// 7 items get 3 more, making 10; a multiple of five, including 0, gets a full page of 5;
		// creation stops at 100 items.
		int makeCount = 5-(saveGrid.transform.childCount%5);
		for (int i = 0; i < makeCount; i++) {
			if (saveGrid.transform.childCount >= 100) {
				return;
			}
			GameObject item = NGUITools.AddChild (saveGrid, saveItem);
			item.transform.name = (beforeCounter+i+1).ToString ();
			item.SetActive (true);
		}
	}

	public void DeleteAllItems () {
		for (int i = saveGrid.transform.childCount-1; i >= 0; i--) {
			// Destroy takes effect at the end of the frame, so the children still count until
			// then.
			Destroy (saveGrid.transform.GetChild (i).gameObject);
		}
	}

    public string GetKifuFileName(int index)
    {
		// Pads the index to three digits, so 7 becomes Kifu007.dat.
		string path = Application.dataPath + "/SaveKifu/Kifu" + index.ToString ("D3") + ".dat";
		return path;
    }

    private string GetKifuInfoFileName(int index) {
		return Application.dataPath + "/SaveKifu/Kifu" + index.ToString("D3") + "_info.dat";
    }

    /// <summary>
    /// Finds the first slot with no record file, or slot 100. Focus at or before it is kept; focus
    /// past it is pulled back to it. With files 1 to 3, focus 6 gives 3 (Kifu004) and focus 1 gives
    /// 1 (Kifu002, which asks to overwrite). If no slot qualifies, it returns 0.
    /// </summary>
    private int GetSavePos ()
    {
		for (int i = 0; i < saveGrid.transform.childCount; i++) {
			if (!File.Exists (GetKifuFileName (i+1)) || i+1==100) {
				if (i>=selectedBtnFocus) {
					return selectedBtnFocus;
				} else {
					return i;
				}
			}
		}
		return 0;
    }

	public void onScrollBarValueChange() {
		int page = 0;			
		int newValueCount = 0;

		float value = save_Scrollbar.GetComponent<UIScrollBar> ().value;
		float eachRange = 0f;

		if (saveGrid.transform.childCount <= 5) {
			save_Scrollbar.GetComponent<UIScrollBar> ().value = 0;
			return;
		}
		// Same page step as in the key handler. The loop below snaps the value to the nearest
		// page. Each page owns the range of half a step either side of page*eachRange; with a step
		// of 0.5, a value of 0.3 falls in 0.25 to 0.75 and snaps to 0.5.
		eachRange = 1.0f / ((saveGrid.transform.childCount-5) / 5.0f);

		// With 15 items the pages are 0, 1 and 2, at values 0, 0.5 and 1.0. Page 0 covers -0.25 to
		// 0.25 because underRange goes negative.
		for (page = 0; page <= (saveGrid.transform.childCount-5) / 5; page++) {
			// value範囲内であるかチェック
			float range2 = eachRange * page;
			float range = range2 + (eachRange/2.0f);
			float underRange2 = eachRange * (page-1);
			float underRange = underRange2 + (eachRange/2.0f);

			if (value <= range && value >= underRange) {
				save_Scrollbar.GetComponent<UIScrollBar> ().value = (page) * eachRange;
				newValueCount = page;
				break;
			}
		}

		// Forces tiny non-zero values to exactly 0.
		if (save_Scrollbar.GetComponent<UIScrollBar> ().value < 0.01 && save_Scrollbar.GetComponent<UIScrollBar> ().value != 0) {
			save_Scrollbar.GetComponent<UIScrollBar> ().Set (0, true);
		}

		// 下部ツマミをフォーカスする
		if (newValueCount != selectedBtnFocus / 5) {
			// newValueCount stays 0 when no page matched; page 2 moves the focus to item 10.
			selectedBtnFocus = 5 * newValueCount;
			UpdateBtnFocus ();
		}
	}

	public void OnClick_MessageControl(int messageID, int btnIndex)
	{
		// Only button 0 saves to the savePos file; keys come back on for any button.
		if (messageID == 1001){
			switch( btnIndex ) {
			case 0:
				Game.GameEngine.OnMenu_Save(GetKifuFileName(savePos+1));
				break;
			case 1:
				break;
			case 2:
				break;
			}
			isEnableKey = true;
		}
	}
}
