using UnityEngine;

/// <summary>
/// Owns both player panels and the two-row move record, reachable through the static ME reference.
/// </summary>
public class PlayerInfoRootControl : MonoBehaviour {

	public static PlayerInfoRootControl ME;

	public PlayerInfoView playerInfo_1;
	public PlayerInfoView playerInfo_2;
	public GameObject kifu;
	public GameObject kifuText_1;
	public GameObject kifuText_2;


	private int m_nFirstPlayer;
	private int m_nTeaiHatsu;

	void Awake()
	{
		// ME is set in Awake, so other scripts can use it from their Start on; with more than one
		// instance, the last Awake to run wins.
		ME = this;

		// Alpha is forced to 1 before deactivating, so the panel is fully visible whenever another
		// script activates it.
		gameObject.GetComponent<UIPanel>().alpha = 1.0f;
		gameObject.SetActive(false);
	}

	void Start () {
	}

	public void Init() {
	}

	/// <summary>
	/// パネルの表示・非表示切り替え
	/// </summary>
	/// <param name="bShow"></param>
	public void ShowHidePanel(bool bShow)
	{
		// Hides by alpha only, so the object stays active and its labels can still be updated
		// while hidden.
		if(bShow)
			transform.GetComponent<UIPanel>().alpha = 1.0f;
		else
			transform.GetComponent<UIPanel>().alpha = 0.0f;
	}
	/// <summary>
	/// 1Pの名前をセット
	/// </summary>
	/// <param name="playerName"></param>
	public void SetPlayer1Name(string playerName) {
		playerInfo_1.GetComponent<PlayerInfoView>().SetName(playerName);
	}
	/// <summary>
	/// 2Pの名前をセット
	/// </summary>
	/// <param name="playerName"></param>
	public void SetPlayer2Name(string playerName) {
		playerInfo_2.GetComponent<PlayerInfoView>().SetName(playerName);
	}
	/// <summary>
	/// プレイヤーアイコンの表示切り替え
	/// </summary>
	/// <param name="bShow"></param>
	public void ShowPlayerIcon(bool bShow) {
		playerInfo_1.GetComponent<PlayerInfoView>().ShowIcon(bShow);
		playerInfo_2.GetComponent<PlayerInfoView>().ShowIcon(bShow);
	}
	/// <summary>
	/// 1P名アイコンのセット
	/// </summary>
	/// <param name="playerIcon"></param>
	public void SetPlayer1Icon(string playerIcon) {
		playerInfo_1.GetComponent<PlayerInfoView>().SetIcon(playerIcon);
	}
	/// <summary>
	/// 2P名のアイコンセット
	/// </summary>
	/// <param name="playerIcon"></param>
	public void SetPlayer2Icon(string playerIcon) {
		playerInfo_2.GetComponent<PlayerInfoView>().SetIcon(playerIcon);
	}
	/// <summary>
	/// 1Pの背景セット
	/// </summary>
	/// <param name="playerBack"></param>
	public void SetPlayer1Back(string playerBack) {
		playerInfo_1.GetComponent<PlayerInfoView>().SetBackground(playerBack);
	}
	/// <summary>
	/// 2Pの背景セット
	/// </summary>
	/// <param name="playerBack"></param>
	public void SetPlayer2Back(string playerBack) {
		playerInfo_2.GetComponent<PlayerInfoView>().SetBackground(playerBack);
	}
	/// <summary>
	/// 1Pの残時間をセット
	/// </summary>
	/// <param name="playerTime"></param>
	public void SetPlayer1Time(string playerTime) {
		playerInfo_1.GetComponent<PlayerInfoView>().SetTime(playerTime);
	}
	/// <summary>
	/// 2Pの残時間をセット
	/// </summary>
	/// <param name="playerTime"></param>
	public void SetPlayer2Time(string playerTime) {
		playerInfo_2.GetComponent<PlayerInfoView>().SetTime(playerTime);
	}
	/// <summary>
	/// 1P対策時間をセット
	/// </summary>
	/// <param name="playerYomi"></param>
	public void SetPlayer1Yomi(string playerYomi) {
		playerInfo_1.GetComponent<PlayerInfoView>().SetYomi(playerYomi);
	}
	/// <summary>
	/// 2P対策時間をセット
	/// </summary>
	/// <param name="playerYomi"></param>
	public void SetPlayer2Yomi(string playerYomi) {
		playerInfo_2.GetComponent<PlayerInfoView>().SetYomi(playerYomi);
	}
	/// <summary>
	/// 1P巡回回数をセット
	/// </summary>
	/// <param name="playerKouryo"></param>
	public void SetPlayer1Kouryo(string playerKouryo) {
		playerInfo_1.GetComponent<PlayerInfoView>().SetKouryo(playerKouryo);
	}
	/// <summary>
	/// 2P巡回回数をセット
	/// </summary>
	/// <param name="playerKouryo"></param>
	public void SetPlayer2Kouryo(string playerKouryo) {
		playerInfo_2.GetComponent<PlayerInfoView>().SetKouryo(playerKouryo);
	}


	/// <summary>
	/// ユーザー設定からプレイヤー情報をセット
	/// </summary>
	public void UpdateValueToSetting() {
		
	}


	//	情報バーでのプレイヤー情報エリア表示非表示操作
	//------------------------------------------------------
	public void ShowHidePlayerInfo1(bool bShow){
		if(bShow){
			// Only this panel's widget alpha changes; the other panel and the record stay as they
			// are.
			playerInfo_1.GetComponent<UIWidget>().alpha = 1.0f;
		}else{
			playerInfo_1.GetComponent<UIWidget>().alpha = 0.0f;
		}
	}
	public void ShowHidePlayerInfo2(bool bShow){
		if(bShow){
			playerInfo_2.GetComponent<UIWidget>().alpha = 1.0f;
		}else{
			playerInfo_2.GetComponent<UIWidget>().alpha = 0.0f;
		}
	}


	//	棋譜情報表示
	//------------------------------------------------------
	public void EmptyKifuInfo() {
		// Each record row must have children named "kifuText_1", "kifuIcon" and "kifuText_2";
		// otherwise Find returns null and these lines throw.
		kifuText_1.transform.Find("kifuText_1").GetComponent<UILabel>().text = "";
		kifuText_1.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = null;
		kifuText_1.transform.Find("kifuText_2").GetComponent<UILabel>().text = "";

		kifuText_2.transform.Find("kifuText_1").GetComponent<UILabel>().text = "";
		kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = null;
		kifuText_2.transform.Find("kifuText_2").GetComponent<UILabel>().text = "";
	}
	/// <summary>
	/// Sets both record rows at once; row 2 holds the latest move. A null or empty text clears its
	/// label, and a first text gets "手" appended, e.g. "12" shows as "12手". Icon 1 or 2 loads one
	/// of two piece icons, and any other value clears the icon.
	/// </summary>
	public void UpdateKifuInfo(string moveNum1, int icon1, string moveText1, string moveNum2, int icon2, string moveText2) {
		if(string.IsNullOrEmpty( moveNum1 ) == true) {
			kifuText_1.transform.Find("kifuText_1").GetComponent<UILabel>().text = "";
		}
		else {
			kifuText_1.transform.Find("kifuText_1").GetComponent<UILabel>().text = moveNum1 + "手";
		}

		if(icon1 == 1) {
			kifuText_1.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_kifuWindKomaIcon1") as Texture;
		}
		else if(icon1 == 2) {
			kifuText_1.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_kifuWindKomaIcon2") as Texture;
		}
		else {
			kifuText_1.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = null;
		}

		if(string.IsNullOrEmpty( moveText1 ) == true) {
			kifuText_1.transform.Find("kifuText_2").GetComponent<UILabel>().text = "";
		}
		else {
			kifuText_1.transform.Find("kifuText_2").GetComponent<UILabel>().text = moveText1;
		}


		if(string.IsNullOrEmpty( moveNum2 ) == true) {
			kifuText_2.transform.Find("kifuText_1").GetComponent<UILabel>().text = "";
		}
		else {
			kifuText_2.transform.Find("kifuText_1").GetComponent<UILabel>().text = moveNum2 + "手";
		}

		if(icon2 == 1) {
			kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_kifuWindKomaIcon1") as Texture;
		}
		else if(icon2 == 2) {
			kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_kifuWindKomaIcon2") as Texture;
		}
		else {
			kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = null;
		}

		if(string.IsNullOrEmpty( moveText2 ) == true) {
			kifuText_2.transform.Find("kifuText_2").GetComponent<UILabel>().text = "";
		}
		else {
			kifuText_2.transform.Find("kifuText_2").GetComponent<UILabel>().text = moveText2;
		}
	}
	/// <summary>
	/// Records one new move. Row 2 is copied into row 1 before row 2 is overwritten, so the last
	/// two moves stay on screen; swapping the order would lose the earlier move.
	/// </summary>
	public void UpdateKifuInfo(string moveNum2, int icon2, string moveText2) {

		kifuText_1.transform.Find("kifuText_1").GetComponent<UILabel>().text = kifuText_2.transform.Find("kifuText_1").GetComponent<UILabel>().text;
		// The texture is moved across as-is, without loading it again.
		kifuText_1.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture;
		kifuText_1.transform.Find("kifuText_2").GetComponent<UILabel>().text = kifuText_2.transform.Find("kifuText_2").GetComponent<UILabel>().text;

		if(string.IsNullOrEmpty( moveNum2 ) == true) {
			kifuText_2.transform.Find("kifuText_1").GetComponent<UILabel>().text = "";
		}
		else {
			kifuText_2.transform.Find("kifuText_1").GetComponent<UILabel>().text = moveNum2 + "手";
		}

		if(icon2 == 1) {
			kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_kifuWindKomaIcon1") as Texture;
		}
		else if(icon2 == 2) {
			kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_kifuWindKomaIcon2") as Texture;
		}
		else {
			kifuText_2.transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = null;
		}

		if(string.IsNullOrEmpty( moveText2 ) == true) {
			kifuText_2.transform.Find("kifuText_2").GetComponent<UILabel>().text = "";
		}
		else {
			kifuText_2.transform.Find("kifuText_2").GetComponent<UILabel>().text = moveText2;
		}
	}
	/// <summary>
	/// Hidden by alpha, not SetActive, so the record can still be updated while out of view.
	/// </summary>
	public void ShowHideKifuContainer(bool bShow){
		if(bShow){
			kifu.GetComponent<UIWidget>().alpha = 1.0f;
		}else{
			kifu.GetComponent<UIWidget>().alpha = 0.0f;
		}
	}
}
