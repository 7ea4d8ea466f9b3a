/*
 * Gathers GameEngine's nested constants: board regions to draw, game, think and turn states, menu
 * modes, timer and window ids, engine message codes above a base of 0x0400, and a struct holding
 * one analysed move. Several enums chain each member to the one before plus one, so inserting a
 * member shifts every later value and any number stored from it.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game {
public partial class GameEngine
{
	public enum DRAW_OBJ    {
		DRAW_PICTURE = 0,
		DRAW_PANE = DRAW_PICTURE + 1
	};

	public enum DRAW_TYPE
	{   
        /// <summary>
        /// NO_BOARD sits at -1 outside the chain, so ALL_BOARD stays 0, MAIN_BOARD is 1 and
        /// DOWN_INFO ends at 6.
        /// </summary>
        NO_BOARD = -1,
		ALL_BOARD = 0,
		MAIN_BOARD = ALL_BOARD + 1,
		UP_DAI = MAIN_BOARD + 1,
		DOWN_DAI = UP_DAI + 1,
		KOMA_BAKO = DOWN_DAI + 1,
		UP_INFO = KOMA_BAKO + 1,
		DOWN_INFO = UP_INFO + 1
	};

	public enum DIRECT
	{
        DIRECT_LEFT,
		DIRECT_RIGHT,
		DIRECT_UP,
		DIRECT_DOWN
	};

	public enum EXP_FACE
	{
		EXP_FACE_NEW,           // ゲーム解説 初期状態
		EXP_FACE_WAIT,          // ゲーム解説 待機
		EXP_FACE_WIN,           // ゲーム解説 勝ち
		EXP_FACE_LOSE,          // ゲーム解説 負け
		EXP_FACE_DRAW,          // ゲーム解説 引き分け
		EXP_FACE_OUTE_CPU,      // ゲーム解説 受けに詰む by CPU
		EXP_FACE_OUTE_MAN,      // ゲーム解説 受けに詰む by MAN
		EXP_FACE_MENU_WIN,      // ゲーム解説 思考中右メニュー Win
		EXP_FACE_MENU_LOSE,     // ゲーム解説 思考中右メニュー Lose
		EXP_FACE_MENU_DRAW,     // ゲーム解説 思考中右メニュー Draw
		EXP_FACE_BACK           // ゲーム解説 バック
	};

	public enum EngineUserMessage
	{
		WM_NONE				= 0,
		/// <summary>
		/// WM_USER is 0x0400 (1024); the members after it count up by one, so WM_HINT_TIMEOUTTED is
		/// 1025, WM_RECV_MOVE 1029 and WM_CHANGE_TESUJI_TURN 1044.
		/// </summary>
		WM_USER				= 0x0400,
		WM_HINT_TIMEOUTTED 	= WM_USER + 1,
		WM_THINK_TIMEOUTTED,
		WM_CHANGE_TURN,
		WM_CHANGE_TUME_TURN,
		WM_RECV_MOVE,
		WM_RECV_MOVE_TUMI,
		WM_RECV_MOVE_TESUJI,
		WM_RECV_HINT,
		WM_SHOWCANDI,
		WM_SHOWCANDI_END,
		WM_SHOWJONGJOK,
		WM_SHOWJONGJOK_END,
		WM_RECV_SITUATION,
		WM_STARTTHINK,
		WM_STARTHINT,
		WM_STARTCANDI,
		WM_TUMI_THINK,
		WM_TESUJI_THINK,
		WM_START_SITUATION,
		WM_CHANGE_TESUJI_TURN
	};

	public enum FACE
	{
		FACE_VERY_GOOD,
		FACE_GOOD,
		FACE_NORMAL,
		FACE_BAD,
		FACE_VERY_BAD,
		FACE_WIN,
		FACE_LOSE,
		FACE_WAIT
	};

	public enum GAME_RESULT
	{
        TUMI,           // 詰み
        UTIFU_TUMI,     // 打歩詰め
        SENNICHITE,     // 千日手
        CONTINUE_OUTE,  // 連続王手の千日手
        KIFU_NUM_OVER,  // 棋譜の限界
        /// <summary>
        /// NONE is set to -1 explicitly, so the results before it keep 0 to 4 and
        /// default(GAME_RESULT) is TUMI, not NONE.
        /// </summary>
        NONE = -1       // 未定
	};

	public enum GAME_STATE
	{
		STATE_NONE,
		STATE_PREVIEW,
		STATE_MAIN,
		STATE_KEISEI_GRAPH
	};

    public enum GameWndId
    {
        /// <summary>
        /// Values are explicit and run 5 to 13, so no member holds 0, the default of an unset
        /// GameWndId.
        /// </summary>
        IDA_BTN_KIFU_STOP = 5,   // 棋譜とめる
        IDA_BTN_GRAPH_OPEN = 6,   // グラフウィンドウ表示
        IDA_TM_AUTOBACK = 7,   // 自動後ろに進める
        IDA_CMDBTN_SHOWANI2 = 8,   // 2枚のPicture利用アニメーション起動
        IDA_GAMEMESSTART_ANIM = 9,   // 対局開始メッセージのアニメーション用
        IDA_GAMEMESSTARTEND_ANIM = 10,  // 対局開始メッセージ完了用
        IDA_GAMEMESA_ANIM = 11,    // 終局メッセージのアニメーション用
        IDA_GAMEMESCLOSE_ANIM = 12,  // 終局メッセージのクローズ用
        IDA_ENDGAME = 13   // 終局
    };

    public enum MENU_TYPE
    {
		MENU_DEFAULT = 0,
		/// <summary>
		/// MENU_PLAY is another name for 0, the same value as MENU_DEFAULT, so MENU_REPLAY is 1 and
		/// MENU_EXPLAY 4; a switch cannot list both 0 names as separate cases.
		/// </summary>
		MENU_PLAY = MENU_DEFAULT,
		MENU_REPLAY = MENU_PLAY + 1,
		MENU_INPUT = MENU_REPLAY + 1,
		MENU_REINPUT = MENU_INPUT + 1,
		MENU_EXPLAY = MENU_REINPUT + 1
    };

    public enum MM
    {
	    /// <summary>
	    /// MM repeats MM_TICK's member names and values 0 to 4 but is a separate type, so a value
	    /// of one needs a cast to pass as the other.
	    /// </summary>
	    MM_TICK_TIMEOUT = 0,
	    MM_TICK_IN_INFINITE,
	    MM_TICK_IN_MAIN,
	    MM_TICK_IN_BYOYOMI,
	    MM_TICK_IN_KOURYO
    };

    public enum MM_PAIR_TURN
    {
	    ID_PAIR_TURN_NONE = 0,
	    ID_PAIR_TURN_HUMAN,
	    ID_PAIR_TURN_COMl,
	    ID_PAIR_TURN_FRIEND,
	    ID_PAIR_TURN_COM2
    };

    public enum MM_PLAYER
    {
	    MM_PLAYER_HUMAN = 0,
	    MM_PLAYER_COM,
	    MM_PLAYER_NET
    };

    public enum MM_SENTE
    {
	    MM_1P = 0,
	    MM_2P,
	    MM_FURIKOMA
    };

    public enum MM_TICK
    {
	    MM_TICK_TIMEOUT = 0,
	    MM_TICK_IN_INFINITE = MM_TICK_TIMEOUT + 1,
	    MM_TICK_IN_MAIN = MM_TICK_IN_INFINITE + 1,
	    MM_TICK_IN_BYOYOMI = MM_TICK_IN_MAIN + 1,
	    MM_TICK_IN_KOURYO = MM_TICK_IN_BYOYOMI + 1
    };

    public enum MM_TURN_1P2P
    {
	    MM_TURN_1P = 0,
	    MM_TURN_2P
    };

    public enum MM_TURN_TOPBOTTOM
    {
	    MM_TURN_TOP = 0,
	    MM_TURN_BOTTOM
    };

    public enum MM_TURN_UPDOWN
    {
	    MM_TURN_UP = 0,
	    MM_TURN_DOWN
    };

    public enum PLACE_TYPE
    {
	    PLACE_MOVE = 0,
	    PLACE_KIFU_FORWORD,
	    PLACE_KIFU_BACKWORD
    };

    public enum RESTART_TYPE
    {
	    IDCANCEL = 0,
	    ID_DIFF_RESTART,
	    ID_SAME_RESTART
    };

    public enum SEL
    {
	    SEL_DOWNDAI = 0,
	    SEL_UPDAI,
	    SEL_KOMABAKO
    };

    public enum THINK_TYPE
    {
	    THINK_NONE = 0,
	    THINK_NORM,
	    THINK_HINT,
	    THINK_SEL3,
	    THINK_CANDI,
	    THINK_CHANGETURN
    };

    public enum TimeReplay
    {
	    /// <summary>
	    /// The replay and think timers start at 1; None (0) names no timer.
	    /// </summary>
	    None = 0,
	    /// <summary>
	    /// The remaining members count up from here, so TR_GAME is 11.
	    /// </summary>
	    TM_AUTOPLAY = 1,
	    TM_AUTOBACK,
	    TM_THINK,
	    TV_AUTO_REPLAY,
	    REPLAY_GAME_MODE,
	    TIMER_START,
	    ReachMaxMove,
	    TimerID,
	    ID_TIMER_GAMETIME,
	    ePair,
	    TR_GAME
    };

    public enum YomiageSound
    {
	    /// <summary>
	    /// YOMIAGI_GAME is fixed at 0 and the rest follow as 1 to 6.
	    /// </summary>
	    YOMIAGI_GAME = 0,

	    YOMIAGI_BYOYOMI,
	    YOMIAGI_COUNTTIME,
	    YOMIAGI_PASTTIME,
	    YOMIAGI_RULE,
	    YOMIAGI_NUMBER,
	    YOMIAGI_REMAINTIME
    };

    public enum EStartGameStatus
    {
	    EGS_NONE = 0,
	    EGS_START_NEWGAME,
	    EGS_START_CONTGAME,
	    EGS_RESTART_GAME
    };

	/// <summary>
	/// Keeps each evaluation twice, as display text in sValue and as nValue for calculation; as a
	/// struct it is copied whole on assignment, and its strings stay null until set.
	/// </summary>
	public struct MOVE_KAISEKI
	{
		public string strNo;
		public string strWho;
		public string strMoves;
		public string sGoodAndBad;
		public string sReadComputer;	// 読み筋
		public string sValue;			// 評価値
		public int nValue;				// 計算用評価値
		public int nGoodAndBad;
	};

} // end of class GameEngine

}
