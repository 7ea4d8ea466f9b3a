/*
 * Holds the shared static state of the partial GameEngine: numbers matched to the engine, sound
 * indexes, message and talk tables, enums, and the kifu, pause and system data classes. Almost
 * everything is static, so every part of GameEngine works on one board, one kifu and one set of
 * flags. Static initializers run in textual order. m_pKifuData can alias m_stopData.m_kifuData
 * only because m_stopData is declared above it, and the talk tables use g_szTalkLines, which is
 * also declared earlier. SYSTEM_DATA writes and reads its settings through Global.ByteSerialize,
 * in one fixed field order shared by Load and Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// GameEngine の状態と定数、棋譜・中断・システムデータの型
    /// </summary>
    public partial class GameEngine
    {
        #region 定数
        // エンジンと合わせる値
        public const int SS_DOWN = 0;
        public const int SS_UP = 1;
        /// <summary>
        /// A single bit, 0x80.
        /// </summary>
        public const int MASK_GOTE = 128;
        public const int SS_KIFU_ONLY = 0;
        public const int SS_KIFU_NUM = 1;
        public const int SS_INIT_KIFU = 0;
        public const int SS_DEL_KIFU = 1;
        /// <summary>
        /// The magnitude 10000 exceeds every kifu array length in this file (400 or 410).
        /// </summary>
        public const int SS_REPLAY_START = -10000;
        public const int SS_REPLAY_END = 10000;
        public const int SS_ENGINE_NORM = 0;
        public const int SS_NO_JOSEKI = 0;
        public const int SS_USE_JOSEKI = 1;
        public const int SS_NO_PATTERN = 0;
        public const int SS_USE_PATTERN = 1;
        public const int SS_EDIT_POS_BOARD = 256;
        public const int SS_TEAIHATU_HIRATE = 0;

        /// <summary>
        /// Sizes m_MoveArray and m_pKifu, while the kifu data classes hold 410 entries.
        /// </summary>
        public const int MAX_SAVE_KIFU_SIZE = 400;
        public const int MAX_HINT_COUNT_MAX = 3;
        public const int THRESHOLD_LONG_THINK_TIME = 40;

        // BGM (SoundManager.bgmAudioClipStr の番号)
        public const int WSD_BGM_TITLE = 0;
        public const int WSD_BGM_SETTING = 1;
        public const int WSD_BGM_GAME_ROOM = 2;
        /// <summary>
        /// Shares index 2 with WSD_BGM_GAME_ROOM, so both play the same clip.
        /// </summary>
        public const int WSD_BGM_REPLAY = 2;
        public const int WSD_BGM_GAME_DOJO = 3;
        public const int WSD_BGM_GAME_RATING = 4;
        public const int WSD_BGM_TSUME = 5;
        // ジングル
        public const int WSD_START = 0;
        // 効果音 (seAudioClipStr)
        public const int WSD_SE_CHESCLOCK_COUNTDOWN = 0;
        public const int WSD_SE_CHESCLOCK_TIMEUP = 1;
        /// <summary>
        /// CR_Root uses CANCEL, CURSOR and SET from this list.
        /// </summary>
        public const int WSD_SE_SYOGI_CANCEL = 2;
        public const int WSD_SE_SYOGI_CURSOR = 3;
        public const int WSD_SE_SYOGI_GAMECURSOR = 4;
        public const int WSD_SE_SYOGI_MENUOPEN = 5;
        public const int WSD_SE_SYOGI_NO = 6;
        public const int WSD_SE_SYOGI_SET = 7;
        public const int WSD_SE_OK = 8;
        public const int WSD_SE_NG = 9;
        public const int WSD_SE_OUTE = 10;
        // 駒音 (komaAudioClipStr)
        public const int SEQ_SE_SYOGI_KOMA_BIG_01 = 0;
        public const int SEQ_SE_SYOGI_KOMA_SMALL_01 = 5;
        public const int SEQ_SE_SYOGI_KOMA_DOUBLE_01 = 8;
        // 秒読み音声 (PlayByoyomi: 4 が 01 番)
        public const int WSD_BYOYOMI_SEC_01 = 4;
        /// <summary>
        /// Second n is index 3 + n, so 09 gives 12 and 10 gives 13.
        /// </summary>
        public const int WSD_BYOYOMI_SEC_09 = 12;
        public const int WSD_BYOYOMI_SEC_10 = 13;
        /// <summary>
        /// The past-time calls continue straight on from 14 to 18.
        /// </summary>
        public const int WSD_BYOYOMI_PAST_10 = 14;
        public const int WSD_BYOYOMI_PAST_20 = 15;
        public const int WSD_BYOYOMI_PAST_30 = 16;
        public const int WSD_BYOYOMI_PAST_40 = 17;
        public const int WSD_BYOYOMI_PAST_50 = 18;
        // その他ジングル (otherjingleAudioClipStr)
        public const int WSD_BYOYOMI_TIMEOVER_01 = 0;
        public const int WSD_BYOYOMI_KAKOISENPO = 3;
        public const int WSD_BYOYOMI_NINTEIJO = 4;

        // メッセージ
        public const string IDS_TORYO = "投了";
        public const string IDS_TUMI = "詰み";
        public const string IDS_BANCHIK_MAKE = "反則負け";
        public const string IDS_SENICHITE = "千日手";
        /// <summary>
        /// Two names for the same text.
        /// </summary>
        public const string IDS_SENNITITE = "千日手";
        public const string IDS_JISHOGI = "持将棋";
        public const string IDS_TIMEOUT_MAKE = "切れ負け";
        public const string IDS_FUZUMI = "不詰";
        public const string IDS_ERROR = "エラー";
        public const string IDS_KACHI = "勝ち";
        public const string IDS_HIKIWAKE = "引き分け";
        public const string IDS_KIFUOVER_DRAW = "手数制限引き分け";
        public const string IDS_KIFU_START = "開始局面";
        public const string IDS_OTE = "王手がかかっています";
        public const string IDS_NIHU = "二歩です";
        public const string IDS_NOOU = "玉がありません";
        public const string IDS_CANTMOVE = "動けない駒があります";
        public const string IDS_BOARDERROR = "盤面が正しくありません";
        public const string IDS_SENTEKOMA = "▲";
        /// <summary>
        /// The same marks as senteChar and goteChar below, as strings.
        /// </summary>
        public const string IDS_GOTEKOMA = "△";
        public const string IDS_SURENARU = "成りますか？";
        /// <summary>
        /// The \n breaks the dialog text into two lines.
        /// </summary>
        public const string IDS_RATING_DRAW = "引き分けのため、\nポイントは変わりませんでした。";
        public const string IDS_TUMI_WARN = "詰みがありますよ。";
        public const string IDS_PAIR_PASS = "ここはおまかせします。";
        public const string IDS_CONFIRM_TORYO_GAME = "投了します。\nよろしいですか？";
        public const string IDS_CONFIRM_END_GAME = "対局を終了します。\nよろしいですか？";
        public const string IDS_MSG_APPLICATION_QUIT = "ゲームを終了します。\nよろしいですか？";

        public const string SZ_PLAYER = "プレイヤー";
        public const string SZ_PLAYER1 = "プレイヤー１";
        public const string SZ_PLAYER2 = "プレイヤー２";
        /// <summary>
        /// Nine names, the same count as the characters that MakeTalk builds for g_sz_dojo_talk.
        /// </summary>
        public static string[] SZ_DOJO_NAMES = { "門下生一", "門下生二", "門下生三", "門下生四", "門下生五", "門下生六", "門下生七", "師範代", "師範" };

        /// <summary>
        /// Copies the reference, so this name and Global._szLevel share one array.
        /// </summary>
        public static string[] G_SZ_LEVEL = Global._szLevel;
        // 段級 i になる点数の下限 (Global.RATING_UP_SCORE の一つ下の段から)
        public static int[] G_RATING_DAN = { 0, 0, 40, 70, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1200, 1400, 1600 };

        // 棋譜読み上げの解析表
        public static string[] g_sArabiNum1 = { "１", "２", "３", "４", "５", "６", "７", "８", "９" };
        /// <summary>
        /// Index 0 is the digit one. g_sKomaName leaves indexes 0 and 13 empty.
        /// </summary>
        public static string[] g_sKanjiNumJP = { "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        public static string[] g_sKomaName = { "", "歩", "香", "桂", "銀", "金", "角", "飛", "玉", "と", "成香", "成桂", "成銀", "", "馬", "龍" };
        public static string[] g_sControlString = { "右", "左", "打", "引", "寄", "直", "行", "成", "上" };

        // 会話 [キャラ, 場面, 3通り]。場面: 0 開始 1 待った 2 投了 3 千日手 4 勝ち 5 負け 6 引き分け
        // 7 劣勢 8 大差の劣勢 9 優勢 10 大差の優勢 11 互角 12 王手をかけた 13 王手をかけられた
        static readonly string[,] g_szTalkLines = {
            { "よろしくお願いします。", "よろしくお願いします。", "よろしくお願いします。" },
            { "待ったですね。", "一手戻しましょう。", "もう一度考えましょう。" },
            { "投了ですね。", "ありがとうございました。", "またお願いします。" },
            { "千日手になりました。", "千日手です。", "指し直しですね。" },
            { "ありがとうございました。", "今回は私の勝ちです。", "またお願いします。" },
            { "参りました。", "お見事です。", "強いですね。" },
            { "引き分けですね。", "いい勝負でした。", "またお願いします。" },
            { "うーん、苦しいです。", "困りました。", "形勢が悪いです。" },
            { "これは厳しいです。", "まいりましたね。", "大変です。" },
            { "いい感じです。", "少し良くなりました。", "このまま行きます。" },
            { "もう負けませんよ。", "勝ちが見えてきました。", "絶好調です。" },
            { "いい勝負ですね。", "互角ですね。", "どちらも譲りません。" },
            { "王手です。", "王手ですよ。", "王手！" },
            { "王手されました。", "王手ですか。", "うまいですね。" },
        };

        /// <summary>
        /// Every character gets the same lines copied from g_szTalkLines. nLines cannot exceed that
        /// table's 14 rows, or the copy throws.
        /// </summary>
        static string[,,] MakeTalk(int nChara, int nLines)
        {
            string[,,] talk = new string[nChara, nLines, 3];
            for (int c = 0; c < nChara; c++)
                for (int i = 0; i < nLines; i++)
                    for (int k = 0; k < 3; k++)
                        talk[c, i, k] = g_szTalkLines[i, k];
            return talk;
        }

        /// <summary>
        /// Nine characters, all 14 scenes, three variants each.
        /// </summary>
        public static string[,,] g_sz_dojo_talk = MakeTalk(9, 14);
        /// <summary>
        /// With 13 scenes, the last row, scene 13 of the table, is left out of the pair talk.
        /// </summary>
        public static string[,,] g_sz_pair_talk = MakeTalk(9, 13);

        /// <summary>
        /// Character forms of IDS_SENTEKOMA and IDS_GOTEKOMA.
        /// </summary>
        public static char senteChar = '▲';
        public static char goteChar = '△';
        #endregion

        #region 列挙
        public enum SS_STATUS
        {
            /// <summary>
            /// IN_GAME is the same value as SS_PLAY. Value 2 is what OnHint and onMataBtnClicked
            /// require.
            /// </summary>
            SS_STOP = 1,
            SS_PLAY = 2,
            IN_GAME = 2
        };

        public enum BOOL
        {
            FALSE = 0,
            TRUE = 1
        };

        /// <summary>
        /// OnController の番号: 左 一手戻す、右 一手進む、上 最初へ、下 最後へ
        /// </summary>
        public enum CONTROLLER
        {
            /// <summary>
            /// The values are not contiguous: 1, 2, 6 and 9.
            /// </summary>
            CO_UP = 1,
            CO_LEFT = 2,
            CO_RIGHT = 6,
            CO_DOWN = 9
        };

        public enum SHIFT_OPERATION
        {
            CONTROL_REPLAY_STOP = 4
        };

        /// <summary>
        /// SHOGI_PLAYER_INFO.m_nPlayerType と先手番号 (MM_SENTE と同じ 0/1)
        /// </summary>
        public enum PLAYER_TYPE
        {
            USER_PLAYER = 0,
            COM_PLAYER = 1,
            REPLAY = 2,
            /// <summary>
            /// PLAYER1 and PLAYER2 reuse the values of USER_PLAYER and COM_PLAYER.
            /// </summary>
            PLAYER1 = 0,
            PLAYER2 = 1
        };

        /// <summary>
        /// 中断データの番号 (0 通常対局, 1/2 道場)
        /// </summary>
        public enum GAME_KIND
        {
            /// <summary>
            /// Only the value 0 has a name here.
            /// </summary>
            GAME_MODE_TRAIN = 0
        };

        public enum VICTORY_TYPE__
        {
            VIC_WIN = 0,
            /// <summary>
            /// Implicitly 1.
            /// </summary>
            VIC_TIMEOUT
        };

        public enum TOP_BOTTOM
        {
            TURN_TOP = 0,
            TURN_BOTTOM
        };

        /// <summary>
        /// TickTime の上位バイト。MM_TICK と同じ並び
        /// </summary>
        public enum ETICK_RESULT
        {
            /// <summary>
            /// The members that follow are implicitly 1 to 4.
            /// </summary>
            TICK_NOMORETIME = 0,
            TICK_TIMEUNLMT,
            TICK_NOCHANGE,
            TICK_BYOYOMI,
            TICK_KOURYO
        };

        /// <summary>
        /// 終局結果。棋譜の結果手の nDstKind に入る (保存時は下位4ビット)
        /// </summary>
        public enum RESULT
        {
            /// <summary>
            /// The first block runs from 1 to 10. RESULT_TORYO restarts at 16 (0x10), so
            /// RESULT_LOSE is 25. RESULT_TORYO_EN restarts at 32 (0x20), so RESULT_CHUDAN_EN is 40.
            /// Only the first block fits in four bits.
            /// </summary>
            TSUMI = 1,
            HANSOKUMAKE,
            SENNICHITE,
            JISHOGI,
            TIMEOUTMAKE,
            TORYO,
            HUZUMI,
            ERROR,
            KACHI,
            HIKIWAKE,
            RESULT_TORYO = 16,
            RESULT_HANSOKU,
            RESULT_TIME_ERR,
            RESULT_TSUMI,
            RESULT_WIN,
            RESULT_DRAW,
            RESULT_SENNITITE,
            RESULT_JISHOGI,
            RESULT_CHUDAN,
            RESULT_LOSE,
            RESULT_TORYO_EN = 32,
            RESULT_HANSOKU_EN,
            RESULT_TIME_ERR_EN,
            RESULT_TSUMI_EN,
            RESULT_WIN_EN,
            RESULT_DRAW_EN,
            RESULT_SENNITITE_EN,
            RESULT_JISHOGI_EN,
            RESULT_CHUDAN_EN
        };
        #endregion

        #region 変数
        public static SYSTEM_DATA m_sysData = new SYSTEM_DATA();
        public static GAME_STOP_DATA m_stopData = new GAME_STOP_DATA();
        /// <summary>
        /// Bound once at startup. Replacing m_stopData.m_kifuData later would not update this
        /// reference.
        /// </summary>
        public static KIFU_DATA m_pKifuData = m_stopData.m_kifuData;
        /// <summary>
        /// Its elements start as null, unlike the arrays filled by NewArray.
        /// </summary>
        public static MOVE_ITEM[] m_MoveArray = new MOVE_ITEM[MAX_SAVE_KIFU_SIZE];
        public static MOVE[] m_pKifu = NewArray<MOVE>(MAX_SAVE_KIFU_SIZE);
        public static MOVE[] m_HintMoves = NewArray<MOVE>(3);
        /// <summary>
        /// Index 0 holds the best move and index 2 the worst, as graded in OnRecvSituation.
        /// </summary>
        public static MOVE[] m_BestWorstMoves = NewArray<MOVE>(3);
        public static MOVE[] m_DrawJongjokMoves = NewArray<MOVE>(3);
        public static MOVE m_moveKomaAnim;
        public static MOVE DrawLastMove_Mark_move;
        public static MOVE_KAISEKI m_moveKaiSeki;
        public static BOARD_OPTION m_boardOption = new BOARD_OPTION();
        public static SHOGI_PLAY_SETTING m_setInfo = new SHOGI_PLAY_SETTING();
        /// <summary>
        /// Restored to the engine by OnKaisekiEnd.
        /// </summary>
        public static PLAY_SETTING g_nSavePlaySetting = new PLAY_SETTING();
        public static SHOGI_PLAYER_INFO m_mUpPlayer = new SHOGI_PLAYER_INFO();
        public static SHOGI_PLAYER_INFO m_mDownPlayer = new SHOGI_PLAYER_INFO();
        public static SHOGI_PLAYER_INFO mm_Player1 = new SHOGI_PLAYER_INFO();
        public static SHOGI_PLAYER_INFO mm_Player2 = new SHOGI_PLAYER_INFO();
        public static PlayerInfo mmm_Player1 = new PlayerInfo();
        public static PlayerInfo mmm_Player2 = new PlayerInfo();

        public static List<string> m_sKifuStrings = new List<string>();
        public static List<string> m_sShowKifuStrings = new List<string>();
        public static string m_szkifuContentInfo1 = "";
        public static string m_szkifuContentInfo2 = "";
        public static string m_szkifuDataTitle = "";
        public static string pdoc_m_InfoGame_sGameResult = "";

        public static GAME_STATE m_state = GAME_STATE.STATE_NONE;
        public static THINK_TYPE m_thinkType = THINK_TYPE.THINK_NONE;
        public static THINK_TYPE m_thinkType_Prev = THINK_TYPE.THINK_NONE;
        /// <summary>
        /// Polled by the analysis thread, which starts a round only on WM_STARTTHINK.
        /// </summary>
        public static EngineUserMessage m_eEngineUserMsg = EngineUserMessage.WM_NONE;
        public static MM_SENTE m_furikomaResult = MM_SENTE.MM_FURIKOMA;
        /// <summary>
        /// Guards the writes to m_thinkType made by the hint, analysis and candidate handlers.
        /// </summary>
        public static object m_lockThink = new object();
        /// <summary>
        /// The analysis thread. OnKaisekiEnd joins it and sets it back to null.
        /// </summary>
        public static Thread _thread;
        public static TimeSpan m_CountTime = TimeSpan.Zero;

        // 盤と駒台の選択
        public static GameObject boardRoot;
        public static KomaBoard m_ptSelBoxPos;
        public static KomaBoard m_ptCurSelPos;
        public static KomaBoard m_ptMouseDown;
        public static KomaBoard m_ptMousePos;
        public static KomaBoard m_ptMouseUp;
        public static KomaBoard m_ptSource;
        public static KomaBoard m_ptDest;
        public static KomaBoard m_LastClicked;
        public static KomaBoard m_ptBackBoardPos;
        public static KomaBoard[] m_ptCursor = new KomaBoard[2];
        public static Vector2 m_ptSelBoxPos_;
        public static Vector2 m_ptBackBoardPos_;
        public static Vector2 m_ptEatAnimStart;
        public static Vector2 m_ptKomaAnimStart;
        public static Vector2[] m_ptDaiPos = new Vector2[2];
        public static int[] DrawAllBoard_nKikiBoard = new int[256];
        public static int[] mUpDai = new int[8];
        public static int[] mDownDai = new int[8];
        public static byte[] m_byRoadPos = new byte[256];
        public static int m_nRoadCnt;
        public static byte m_byKomaPick;
        public static int m_wStartBoard;
        public static int m_wEndBoard;
        public static int nPlayMode;

        public static bool blockTouch;
        public static bool isContinueGame;
        public static bool isMouseUp;
        public static bool g_bRightGifu;
        public static bool m_bMovingKoma;
        public static bool m_bNaruDlgEnabled;
        public static bool m_bPairStoryGame;
        public static bool m_bPass2Pair;
        public static bool m_bRatingLevelUp;
        public static bool m_bKifuKaiSekiStart;
        public static bool m_bVisible;
        public static bool m_bVisiblingFlag;
        public static bool m_bKaokoiChecked_1;
        public static bool m_bKaokoiChecked_2;
        public static bool m_bSenpoChecked_1;
        public static bool m_bSenpoChecked_2;

        /// <summary>
        /// These int flags hold 0 or 1 in the shown code, and are compared with 0.
        /// </summary>
        public static int m_bAnimThink;
        public static int m_bAutoPlay;
        public static int m_bComInStartThinkFunc;
        public static int m_bDontShowMes;
        public static int m_bFirstClick;
        public static int m_bFirstInited;
        public static int m_bFromDaiToBoard;
        public static int m_bHintUse;
        public static int m_bInBoardRect;
        public static int m_bIsMe1P;
        public static int m_bKifuKaiseki;
        public static int m_bKifuReplayMode;
        public static int m_bMustCountTime;
        public static int m_bMustPlayTitleBgm;
        public static int m_bNo3Mode;
        public static int m_bNoHint;
        public static int m_bNoMata;
        public static int m_bOtherMovable;
        public static int m_bOtherMoving;
        public static int m_bPauseThinkTimer;
        public static int m_bPick;
        public static int m_bRightKifu;
        public static int m_bRomKifu;
        public static int m_bRotateable;
        public static int m_bShowGameMessage;
        public static int m_bShowGameMessageStart;
        public static int m_bShowJongjok;
        public static int m_bSwitching;
        public static int m_bThinking;
        public static int m_bTimerEvent;
        public static int m_fShowedApplet;

        public static int g_nErrorRet;
        /// <summary>
        /// The position being analysed. OnRecvSituation moves it forward by one each round.
        /// </summary>
        public static int g_nKifuCurNumber;
        public static int g_nLastPos;
        public static int m_nAutoSaveSlotID = -1;
        public static int m_nBgmType;
        public static int m_nBgType;
        public static int m_nCItem;
        public static int m_nCurSetPos;
        public static int m_nSItem;
        public static int m_nViewCount = 10;
        public static int m_nRealCount;
        public static int m_nDojoBackScoreFace;
        public static int m_nDojoPrevScoreFace;
        public static int m_nDojoSetFace = -1;
        public static int m_nPairBackScoreFace;
        public static int m_nPairPrevScoreFace;
        public static int m_nPairSetFace = -1;
        public static int m_nPairCom1_Level;
        public static int m_nPairCom2_Level;
        public static int m_nPairFirend_Level;
        public static int m_nEndResult;
        public static int m_nJosekiRandID;
        public static int m_nOldShowKifuNo;
        public static int m_nShowKifuNo;
        public static int m_nOpenSaveKifu;
        public static int m_nPreByoyomiID;
        public static int m_nPreTickType;
        public static int m_nSeExIdx = -1;
        public static int m_nStartStatus;
        public static int m_nThinkCounter;
        public static int m_nThinkingDots;
        public static int m_nThinkRet;
        public static int m_nThinkTimerCounter;
        public static int m_nTurn;
        public static int m_nUserRotateDownPlayNo;
        public static int m_nVicType;

        /// <summary>
        /// Unlike new T[n], every slot gets its own instance, so callers can write fields without a
        /// null check.
        /// </summary>
        static T[] NewArray<T>(int n) where T : new()
        {
            T[] arr = new T[n];
            for (int i = 0; i < n; i++) arr[i] = new T();
            return arr;
        }
        #endregion

        #region 棋譜データ
        /// <summary>
        /// 盤面オプション (1:有り 0:無し)
        /// </summary>
        public class BOARD_OPTION
        {
            public int bKomaAnim;
            public int bRotateBoard;
            public int bShowKiki;
            public int bShowLastMoveMark;
            public int bShowMovablePos;
            public int bShowSujiDan;
            public int nKomaType;
            public int nKomaAnimFrames;
        }

        /// <summary>
        /// 棋譜一覧の一行
        /// </summary>
        public class MOVE_ITEM
        {
            /// <summary>
            /// The string fields stay null until they are assigned.
            /// </summary>
            public string szNo;
            public string szWho;
            public string szMoves;
            public string szProp;
            public string szBranch;
            public string szValue;
            public int nValue;
            public int nProperty;
            public int nNotGraph;
        }

        /// <summary>
        /// 保存用の一手: [移動元, 移動先, 駒種 (0x10 成) または結果, 時間下位, 時間上位]
        /// </summary>
        public class MOVE_DATA
        {
            /// <summary>
            /// The time is split over two bytes, so one move can record 0 to 65535.
            /// </summary>
            public byte[] data = new byte[5];
        }

        [Serializable]
        public class MOVE_DATA_FOR_WIN
        {
            /// <summary>
            /// The same five-byte layout, in a form that can be serialized.
            /// </summary>
            public byte[] data = new byte[5];
        }

        /// <summary>
        /// 棋譜の見出し部 (初期局面、対局者、持ち時間)
        /// </summary>
        [Serializable]
        public class KIFU_INFO
        {
            /// <summary>
            /// byIniBoardX2 holds 81 cells (9 x 9). Each hand array holds 8 counts.
            /// </summary>
            public uint dwCheckSum;
            public byte byDifficulty;
            public byte byDiverCount;
            public byte chUpPlayer;
            public byte chDownPlayer;
            public byte[] byIniBoardX2 = new byte[81];
            public byte[] byIniUpDai = new byte[8];
            public byte[] byIniDownDai = new byte[8];
            public byte byIniTurn;
            public byte chUpLevel;
            public byte chDownLevel;
            public byte chTeai;
            public byte chUpTime;
            public byte chDownTime;
            public byte chUpByoyomi;
            public byte chDownByoyomi;
            public byte chUpKouryo;
            public byte chDownKouryo;
            public byte byUnUsed;
            public int nMoves;
        }

        /// <summary>
        /// 中断データの棋譜 (moveData の要素は使う時に作る)
        /// </summary>
        public class KIFU_PAUSE_DATA : KIFU_INFO
        {
            /// <summary>
            /// All 410 slots start as null.
            /// </summary>
            public MOVE_DATA[] moveData = new MOVE_DATA[410];
        }

        /// <summary>
        /// UserSaveKifu.dat に書く形。空きの中断データも全手を持つ
        /// </summary>
        [Serializable]
        public class KIFU_PAUSE_DATA_FOR_WIN : KIFU_INFO
        {
            public MOVE_DATA_FOR_WIN[] moveData = NewArray<MOVE_DATA_FOR_WIN>(410);
        }

        /// <summary>
        /// 対局中の棋譜。byIniBoardX2 は段 x、筋 y の 9x9
        /// </summary>
        public class KIFU_DATA : KIFU_PAUSE_DATA
        {
            /// <summary>
            /// Pre-filled with 410 rows.
            /// </summary>
            public MOVE_ITEM[] m_MoveArray = NewArray<MOVE_ITEM>(410);

            /// <summary>
            /// Fills the inherited moveData, so a KIFU_DATA never holds null move entries.
            /// </summary>
            public KIFU_DATA()
            {
                for (int i = 0; i < moveData.Length; i++) moveData[i] = new MOVE_DATA();
            }

            /// <summary>
            /// Both indexes must be from 0 to 8. For example, x 2 and y 5 give cell 23.
            /// </summary>
            public byte byIniBoard(int x, int y) { return byIniBoardX2[x * 9 + y]; }
            /// <summary>
            /// The setter overload, using the same indexing.
            /// </summary>
            public void byIniBoard(int x, int y, byte v) { byIniBoardX2[x * 9 + y] = v; }
        }

        /// <summary>
        /// 公開棋譜ファイル
        /// </summary>
        public class ROOM_DATA : KIFU_DATA
        {
            /// <summary>
            /// Two extra bytes on top of KIFU_DATA.
            /// </summary>
            public byte[] byNoUse = new byte[2];
        }

        /// <summary>
        /// 詰将棋ファイル
        /// </summary>
        public class TUMI_DATA : KIFU_DATA
        {
        }

        public class GAME_STOP_DATA
        {
            public Global.StRuleSetInfo m_rule = new Global.StRuleSetInfo();
            public Global.GAME_MODE m_gameMode;
            public MM_SENTE m_furikomaResult;
            /// <summary>
            /// The static m_pKifuData points at this instance.
            /// </summary>
            public KIFU_DATA m_kifuData = new KIFU_DATA();
            public int m_fNoMata;
            public int m_fNoHint;
            public int m_fNo3Mode;
            public int m_nJongjokRand;
        }

        /// <summary>
        /// 中断データ一つ。記録がなければ m_rule と m_kifuData は null
        /// </summary>
        public class GAME_PAUSE_DATA
        {
            public Global.StRuleSetInfo m_rule;
            public Global.GAME_MODE m_gameMode;
            public MM_SENTE m_furikomaResult;
            public KIFU_PAUSE_DATA m_kifuData;
        }

        [Serializable]
        public class GAME_PAUSE_DATA_FOR_WIN
        {
            /// <summary>
            /// Every member is created, unlike GAME_PAUSE_DATA, so serializing meets no nulls.
            /// </summary>
            public Global.StRuleSetInfo_FOR_WIN m_rule = new Global.StRuleSetInfo_FOR_WIN();
            public Global.GAME_MODE m_gameMode;
            public MM_SENTE m_furikomaResult;
            public KIFU_PAUSE_DATA_FOR_WIN m_kifuData = new KIFU_PAUSE_DATA_FOR_WIN();
        }

        [Serializable]
        public partial class GameData
        {
            public uint dwCheckSum;
            public byte byDifficulty, byDiverCount, chUpPlayer, chDownPlayer, byIniTurn, chUpLevel, chDownLevel, chTeai;
            public byte chUpTime, chDownTime, chUpByoyomi, chDownByoyomi, chUpKouryo, chDownKouryo, byUnUsed;
            public int nMoves;
            public int nCpuLevel;
            public int nFirstPlayer;
            public int nTeaihatsu;
            public int n1PHaveTime;
            public int n1PBoyomi;
            public int n1PTimeCount;
            public int n2PHaveTime;
            public int n2PBoyomi;
            public int n2PTimeCount;
            public Global.GAME_MODE m_gameMode;
            public MM_SENTE furiKomaResult;
        }
        #endregion

        #region システムデータ
        /// <summary>
        /// スロット 8 に保存する設定一式。末尾 32 バイトは SwitchIO のチェックサム用。
        /// 中断データの棋譜 (m_kifuPause) は UserSaveKifu.dat に別に保存される
        /// </summary>
        public class SYSTEM_DATA : Global.ByteSerialize
        {
            public Global.StOptionSetInfo m_option;
            public Global.StRuleSetInfos m_InfoRule;
            public Global.StRatingInfo m_infoRating;
            public Global.StUserInfo m_infoUser;
            public string m_chPlayerName;
            /// <summary>
            /// Three entries, one per element of m_kifuPause.
            /// </summary>
            public int[] m_bPauseData = new int[3];
            public GAME_PAUSE_DATA[] m_kifuPause = new GAME_PAUSE_DATA[3];

            public SYSTEM_DATA()
            {
                // Starts from the defaults set by Reset.
                Reset();
            }

            public override void Reset()
            {
                m_option = new Global.StOptionSetInfo();
                m_InfoRule = new Global.StRuleSetInfos();
                m_infoRating = new Global.StRatingInfo();
                m_infoUser = new Global.StUserInfo();
                m_chPlayerName = "";
                Fill(m_bPauseData);
                // Each pause slot gets a fresh object whose rule and kifu are null.
                for (int i = 0; i < m_kifuPause.Length; i++) m_kifuPause[i] = new GAME_PAUSE_DATA();
            }

            override public BinaryReader Load(BinaryReader binReader)
            {
                // Reads in the same order that Save writes. base.Load runs both before and after
                // the fields, just as base.Save does.
                binReader = base.Load(binReader);
                m_option.Load(binReader);
                m_InfoRule.Load(binReader);
                m_infoRating.Load(binReader);
                m_infoUser.Load(binReader);
                Read(binReader, ref m_chPlayerName, 32);
                // The name is read as 32 characters padded with NULs, and the padding is trimmed.
                m_chPlayerName = m_chPlayerName.TrimEnd('\0');
                Read(binReader, ref m_bPauseData);
                return base.Load(binReader);
            }

            override public BinaryWriter Save(BinaryWriter binWriter = null)
            {
                binWriter = base.Save(binWriter);
                m_option.Save(binWriter);
                m_InfoRule.Save(binWriter);
                m_infoRating.Save(binWriter);
                m_infoUser.Save(binWriter);
                Write(binWriter, m_chPlayerName, 32);
                Write(binWriter, m_bPauseData);
                // 32 zero bytes of checksum room. Load reads no field for them.
                Write(binWriter, new byte[32]);
                return base.Save(binWriter);
            }
        }
        #endregion
    }
}
