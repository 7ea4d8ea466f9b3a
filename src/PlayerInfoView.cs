using UnityEngine;

/// <summary>
/// One player's panel. The numeric fields hold the values given at setup, and the labels show text
/// passed in as strings.
/// </summary>
public class PlayerInfoView : MonoBehaviour {

	public int playerState;
	public float time;
	public float yomi;
	public int kouryo;

	public GameObject infoBgObj;
	public GameObject nameIconObj;
	public GameObject nameObj;
	public GameObject timeObj;
	public GameObject yomiObj;
	public GameObject kouryoObj;

	private float yomiVal;
	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Only the name label is refreshed here; the time, reading and count labels keep their old
	/// text until the matching setter or the string overload runs.
	/// </summary>
	public void InitPlayerInfo(int _playerState, string _playerName, int _time, int _yomi, int _kouryo, bool _bDecCount = false) {
		playerState = _playerState;
		playerName = _playerName;
		time = _time;
		yomi = _yomi;
		kouryo = _kouryo;

		// yomiVal starts as a copy of the initial reading time.
		yomiVal = yomi;

		nameObj.GetComponent<UILabel>().text = playerName;
	}
	
	public string playerName = "";

	private string[] nameTextureNames = new string[4]{"I1_playerInfoIcon_1_1", "I1_playerInfoIcon_1_2", "I1_playerInfoIcon_2_1", "I1_playerInfoIcon_2_2"};

	public void SetName(string name) {
		nameObj.GetComponent<UILabel>().text = name;
	}

	public void SetIcon(string iconName) {
		nameIconObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + iconName) as Texture;
	}

	public void ShowIcon(bool bShow) {
		nameIconObj.SetActive(bShow);
	}

	public void SetBackground(string backName) {
		infoBgObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + backName) as Texture;
	}

	public void SetTime(string playerTime) {
		timeObj.GetComponent<UILabel>().text = playerTime;
	}

	public void SetYomi(string playerYomi) {
		yomiObj.GetComponent<UILabel>().text = playerYomi;
	}

	public void SetKouryo(string playerKouryo) {
		kouryoObj.GetComponent<UILabel>().text = playerKouryo;
	}

	/// <summary>
	/// プレイヤー情報の表示の更新
	/// </summary>
	/// <param name="_playerState"></param>
	/// <param name="_playerName"></param>
	/// <param name="_time"></param>
	/// <param name="_yomi"></param>
	/// <param name="_kouryo"></param>
	public void InitPlayerInfo(int _playerState, string _playerName, string _time, string _yomi, string _kouryo) {
		// State selects the icon as row state/2+1 and column state%2+1, e.g. 0→"_1_1", 1→"_1_2",
		// 2→"_2_1", 3→"_2_2".
		string idx1 = (_playerState / 2 + 1).ToString();
		string idx2 = (_playerState % 2 + 1).ToString();
		
		nameIconObj.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_playerInfoIcon_" + idx1 + "_" + idx2) as Texture;
		nameObj.GetComponent<UILabel>().text = _playerName;
		timeObj.GetComponent<UILabel>().text = _time;
		yomiObj.GetComponent<UILabel>().text = _yomi;
		kouryoObj.GetComponent<UILabel>().text = _kouryo;
	}
}
