/*
 * Turns the shogi library's clock ticks, moves and state into sound, and keeps the mapping between
 * 1P/2P, the library's up/down sides and the on-screen top/bottom. The seconds-countdown handler
 * chooses a sound effect or a spoken clip and stores the previous tick type and clip ID so the
 * next tick can react to the switch into seconds countdown. The sound-effect helpers share
 * m_nSeExIdx, which marks the sound last started by PlayEM_Ex. MM_SetPlayInfo and MM_CalcMMSetting
 * convert settings in opposite directions and assign m_mUpPlayer/m_mDownPlayer, which the turn and
 * player queries read afterwards. The strategy and castle helpers turn flag sets into one display
 * or animation index.
 */
using System;

namespace Game
{
    /// <summary>将棋エンジン制御</summary>
    public partial class GameEngine
    {
        #region 変数
        /// <summary>
        /// Called on each clock tick with the tick kind, remaining seconds and seconds-countdown
        /// length. It announces nothing unless a human is to move and no hint search is running.
        /// Option type 0 plays countdown effects, and types 1–3 play spoken clips.
        /// </summary>
        public static void ProcByoyomiYomiage(PlayerInfo pPlayer, int nTickType, int nRemainTime, int nByoyomiCount)
        {
            // The lock covers only the check of the current player and think type. The sound work
            // below runs outside it.
            lock (m_lockThink)
            {
                // 人の手番以外、またはヒント思考中は読み上げない
                if (GameExtern.ShogiDXLib.DoSS_GetCurrentPlayer() != 0
                    || m_thinkType == GameEngine.THINK_TYPE.THINK_HINT)
                {
                    return;
                }
            }

            // 秒読み音声タイプ別処理
            int yomiageType = Global.g_optionSetInfo.GetYomiageType( );
            // Any voice type other than 0–3 falls through to default and plays nothing. In that
            // case the saved previous-tick state is not updated either.
            switch( yomiageType )
            {
                // Effects only: these play only when seconds countdown is enabled in the options.
                case 0: // 読み上げ音声なしの場合は効果音
                {
                    // 秒読みOFF
                    if (!Global.g_optionSetInfo.IsBoyomiEnable())
                    {
                        return;
                    }
                    // カウント音
                    if (nRemainTime == 30 || nRemainTime == 20 || nRemainTime == 10 || (nRemainTime < 10 && nRemainTime > 5))
                    {
                        // The countdown tick sounds at 30, 20 and 10 seconds and on each of 9, 8,
                        // 7 and 6.
                        PlayEM(WSD_SE_CHESCLOCK_COUNTDOWN);
                    }
                    // 残り5秒以下
                    if (nTickType != 1)
                    {
                        // Tick type 1 never gets the time-up sound. The other tick types get it
                        // once 5 or fewer seconds remain.
                        if (nRemainTime <= 5)
                        {
                            // PlayEM_Ex skips a sound that equals m_nSeExIdx, so repeated ticks at
                            // 5, 4, 3… seconds start this sound once until StopEM_Ex clears the
                            // index.
                            PlayEM_Ex(WSD_SE_CHESCLOCK_TIMEUP);
                        }
                    }
                }
                break;

                // All three voice sets share this logic, which picks one clip ID. The voice set
                // itself is presumably applied by PlayByoyomiJingle.
                case 1: // 標準音声
                case 2: // 漫才(男性)
                case 3: // 漫才(女性)
                {
                    int nResID = -1;
                    // nResID stays -1 when no clip applies, and that -1 is what gets stored as the
                    // previous clip.
                    int nByoyomiSec = 60;

                    // 秒読み中
                    if (nTickType == 3 || nTickType == 4)
                    {
                        // 秒読み時間
                        if (nTickType == 3)
                        {
                            // Tick type 3 measures the period with the caller's seconds-countdown
                            // length, and type 4 always uses 60.
                            nByoyomiSec = nByoyomiCount;
                        }
                        else
                        {
                            nByoyomiSec = 60;
                        }
                        // 残り1分から秒読みへの切り替わり直後
                        if (nTickType == 4 
                            && m_nPreTickType == 3
                            && nRemainTime == 60
                            && (m_nPreByoyomiID >= WSD_BYOYOMI_SEC_01 && m_nPreByoyomiID <= WSD_BYOYOMI_SEC_09))
                        {
                            // When the tick type changes from 3 to 4 and shows 60 seconds while
                            // the last clip was one of SEC_01..SEC_09, the SEC_10 clip plays
                            // instead of an elapsed-time call.
                            nResID = WSD_BYOYOMI_SEC_10;
                        }
                        // 秒読み(1-9)
                        else if (nRemainTime <= 9)
                        {
                            // Remaining 9 gives SEC_01 + 0 and remaining 1 gives SEC_01 + 8, so
                            // this relies on the clip IDs being consecutive. This branch is
                            // checked before the elapsed-time ones.
                            nResID = WSD_BYOYOMI_SEC_01 + (9 - nRemainTime);
                        }
                        else if (nByoyomiSec - nRemainTime == 10)
                        {
                            // Elapsed time is the period length minus the remaining time. For
                            // example, a 30-second period with 20 remaining gives 10 elapsed,
                            // which plays PAST_10.
                            nResID = WSD_BYOYOMI_PAST_10;
                        }
                        else if (nByoyomiSec - nRemainTime == 20)
                        {
                            nResID = WSD_BYOYOMI_PAST_20;
                        }
                        else if (nByoyomiSec - nRemainTime == 30)
                        {
                            nResID = WSD_BYOYOMI_PAST_30;
                        }
                        else if (nByoyomiSec - nRemainTime == THRESHOLD_LONG_THINK_TIME)
                        {
                            // The 40-second clip fires when the elapsed time equals
                            // THRESHOLD_LONG_THINK_TIME rather than a literal.
                            nResID = WSD_BYOYOMI_PAST_40;
                        }
                        else if (nByoyomiSec - nRemainTime == 50)
                        {
                            nResID = WSD_BYOYOMI_PAST_50;
                        }

                        // Remaining times that match no rule leave nResID at -1, and nothing
                        // plays.
                        if (nResID >= 0)
                        {
                            PlayByoyomiJingle(nResID);
                        }
                    }
                    else if (nTickType == 0)
                    {
                        // Tick type 0 always plays the SEC_10 clip without looking at the
                        // remaining time.
                        nResID = WSD_BYOYOMI_SEC_10;
                        PlayByoyomiJingle(nResID);
                    }
                    // This is stored for every tick in cases 1–3, including tick types 1 and 2
                    // where no clip plays, so the switch-over rule above only sees the immediately
                    // preceding tick.
                    m_nPreTickType = nTickType;
                    m_nPreByoyomiID = nResID;
                }
                break;
                default:
                    break;

            }
            return;
        }

        /// <summary>効果音を鳴らす</summary>
        public static void PlayEM(int nSeID)
        {
            // 秒読み音の再生中はカーソル音・メニュー音を鳴らさない
            if (m_nSeExIdx == WSD_SE_CHESCLOCK_COUNTDOWN || m_nSeExIdx == WSD_SE_CHESCLOCK_TIMEUP)
            {
                // While the Ex slot holds the countdown or time-up sound, only the cursor and
                // menu-open sounds are dropped. Other sounds still play.
                if (nSeID == WSD_SE_SYOGI_GAMECURSOR || nSeID == WSD_SE_SYOGI_MENUOPEN)
                {
                    return;
                }
            }
            // Any sound except the cursor sound first stops the current effect and resets
            // m_nSeExIdx to -1. After that, PlayEM_Ex will play a repeated sound again.
            if (nSeID != WSD_SE_SYOGI_GAMECURSOR)
            {
                StopEM_Ex();
            }
            SoundManager.m_pYomiSound.PlaySE(nSeID);
        }

        /// <summary>効果音を鳴らす（同じ音の連続再生はしない）</summary>
        public static void PlayEM_Ex(int nSeID)
        {
            // A request equal to the sound last started here is ignored until StopEM_Ex resets the
            // index.
            if (m_nSeExIdx == nSeID)
            {
                return;
            }
            m_nSeExIdx = nSeID;
            SoundManager.m_pYomiSound.PlaySE(nSeID);
        }

        /// <summary>
        /// Stops the playing effect and clears the Ex index to -1, which no real sound ID matches,
        /// so the next PlayEM_Ex always plays.
        /// </summary>
        public static void StopEM_Ex()
        {
            SoundManager.m_pYomiSound.StopSE();
            m_nSeExIdx = -1;
        }

        /// <summary>駒音を鳴らす</summary>
        public static void PlayKomaSound(MOVE pMove)
        {
            // No piece sound when the option is off or while the analysis or certificate screen is
            // active.
            if (!Global.g_optionSetInfo.IsKomaSeEnable())
            {
                return;
            }
            if (GameRes.g_GameRes.analysis_Root.activeSelf)
            {
                return;
            }
            if (GameRes.g_GameRes.ninteijo_Root.activeSelf)
            {
                return;
            }
            int[] board, stand1, stand2;
            // Reads the board from the library. The index arithmetic below treats a row as 16
            // cells.
            GameExtern.ShogiDXLib.DoSS_GetBoard(out board, out stand1, out stand2, 0);
            int turn = GameExtern.ShogiDXLib.DoSS_GetTurn();
            // On a rotated board the turn value is flipped, so side SS_UP here matches the layout
            // of the board returned above.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
                turn = 1 - turn;
            }
            int seID = 0;
            // For the SS_UP side, the cell 16 below the destination holding a value 1–15 selects
            // the double sound. The other side checks 16 above for values 129–143, which are the
            // same range plus 128.
            if (turn == SS_UP)
            {
                // The nDstPos < 144 guard keeps nDstPos + 16 below 160. The other side's nDstPos
                // >= 32 keeps nDstPos - 16 at 16 or more.
                if (pMove.nDstPos < 144 && board[pMove.nDstPos + 16] >= 1 && board[pMove.nDstPos + 16] <= 15)
                {
                    // Random.Range(0, 100) returns 0–99, so % 4 picks one of four variants, 0–3,
                    // after SEQ_SE_SYOGI_KOMA_DOUBLE_01. Big-piece sounds use % 5 and small-piece
                    // sounds use % 3.
                    seID = SEQ_SE_SYOGI_KOMA_DOUBLE_01 + UnityEngine.Random.Range(0, 100) % 4;
                }
                else if (pMove.nSrcKind == 6 || pMove.nSrcKind == 7 || pMove.nSrcKind == 14 || pMove.nSrcKind == 15)
                {   // 大駒
                    seID = SEQ_SE_SYOGI_KOMA_BIG_01 + UnityEngine.Random.Range(0, 100) % 5;
                }
                else
                {
                    seID = SEQ_SE_SYOGI_KOMA_SMALL_01 + UnityEngine.Random.Range(0, 100) % 3;
                }
            }
            else if (pMove.nDstPos >= 32 && board[pMove.nDstPos - 16] >= 129 && board[pMove.nDstPos - 16] <= 143)
            {
                // Same double-sound choice for the other side, using the mirrored neighbour cell
                // and the 129–143 value range.
                seID = SEQ_SE_SYOGI_KOMA_DOUBLE_01 + UnityEngine.Random.Range(0, 100) % 4;
            }
            else if (pMove.nSrcKind == 134 || pMove.nSrcKind == 135 || pMove.nSrcKind == 142 || pMove.nSrcKind == 143)
            {   // 大駒
                // The kinds 134, 135, 142 and 143 are the big-piece kinds 6, 7, 14 and 15 plus
                // 128.
                seID = SEQ_SE_SYOGI_KOMA_BIG_01 + UnityEngine.Random.Range(0, 100) % 5;
            }
            else
            {
                seID = SEQ_SE_SYOGI_KOMA_SMALL_01 + UnityEngine.Random.Range(0, 100) % 3;
            }
            SoundManager.m_pYomiSound.PlayKoma(seID);
        }

        /// <summary>状態に応じたBGMを鳴らす</summary>
        public static void PlayBGM_ByState(bool random = true)
        {
            // This default stays in effect when the status is 2 and m_nBgmType is not 1–3.
            int bgmID = WSD_BGM_GAME_ROOM;
            int nSub = 0;
            int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nSub);
            // In preview state, BGM is left unchanged unless a game is being continued.
            if (m_state == GameEngine.GAME_STATE.STATE_PREVIEW && !Global.IsContinueGame())
            {
                return;
            }
            // BGMなし
            if (m_nBgmType == 4)
            {
                // BGM type 4 means no music. The current track is stopped only in the listed
                // modes, and in any other mode it keeps playing.
                if (Global.IsDojoMode() || Global.IsRatingMode() || Global.IsTumeMode() || Global.IsTesujiMode() || Global.IsGeneralMode() || Global.IsKifuInput())
                {
                    SoundManager.m_pYomiSound.StopBGM();
                }
                return;
            }
            switch (nStatus)
            {
                // Status 2 picks one of three consecutive room tracks for BGM types 1–3. Every
                // other status plays the replay track.
                case 2:
                    switch (m_nBgmType)
                    {
                        case 1:
                            bgmID = WSD_BGM_GAME_ROOM;
                            break;
                        case 2:
                            bgmID = WSD_BGM_GAME_ROOM + 1;
                            break;
                        case 3:
                            bgmID = WSD_BGM_GAME_ROOM + 2;
                            break;
                    }
                    break;
                // Status values 1 and 3 take the same path as default.
                case 1:
                case 3:
                default:
                    bgmID = WSD_BGM_REPLAY;
                    break;
            }
            // Mode checks run last and override the status-based choice. Dojo wins over rating,
            // and rating wins over tsume/tesuji.
            if (Global.IsDojoMode())
            {
                bgmID = WSD_BGM_GAME_DOJO;
            }
            else if (Global.IsRatingMode())
            {
                bgmID = WSD_BGM_GAME_RATING;
            }
            else if (Global.IsTumeMode() || Global.IsTesujiMode())
            {
                bgmID = WSD_BGM_TSUME;
            }
            SoundManager.m_pYomiSound.PlayBGM(bgmID);
        }

        /// <summary>段位の文字列を取得</summary>
        public static string GetLevelTxt(int nLevel)
        {
            // Valid levels are 0–16, and any other value returns an empty string instead of
            // indexing G_SZ_LEVEL.
            if (nLevel < 0 || nLevel >= 17)
            {
                return "";
            }
            return G_SZ_LEVEL[nLevel];
        }
        #endregion //変数

        #region プレイヤー情報
        /// <summary>
        /// Tick values pack a result in the top 8 bits and the remaining time in the low 24 bits.
        /// </summary>
        static int MM_TICK_RESULT(int val) { return ((val) >> 24); }
        static int MM_TICK_REMAIN_TIME(int val) { return ((val) & 0xffffff); }
        /// <summary>
        /// For example, MM_TICK_MAKE(2, 45) = (2 &lt;&lt; 24) | 45 = 33554477, which unpacks to
        /// result 2 and time 45. time must fit in 0–0xFFFFFF, or it overwrites the result bits.
        /// </summary>
        public static int MM_TICK_MAKE(int result, int time) { return (((result) << 24) | time); }

        /// <summary>
        /// Wraps mm_Player1. MM_SetPlayInfo, MM_CalcMMSetting and the turn queries read player 1
        /// through this property.
        /// </summary>
        public static SHOGI_PLAYER_INFO m_mPlayer1
        {
            get
            {
                return mm_Player1;
            }
            set
            {
                mm_Player1 = value;
            }
        }

        public static SHOGI_PLAYER_INFO m_mPlayer2
        {
            get
            {
                return mm_Player2;
            }
            set
            {
                mm_Player2 = value;
            }
        }

        /// <summary>
        /// Same as the three-argument form with the 1P viewpoint (bIsMe1P = 1).
        /// </summary>
        public static void MM_SetPlayerInfos(SHOGI_PLAYER_INFO pPlayer1, SHOGI_PLAYER_INFO pPlayer2)
        {
            MM_SetPlayerInfos(pPlayer1, pPlayer2, 1);
        }

        /// <summary>受け取ったPLAYER_INFOのアドレスを保存</summary>
        /// <param name="pPlayer1">プレイヤー１情報のポインタ</param>
        /// <param name="pPlayer2">プレイヤー２情報のポインタ</param>
        /// <param name="bIsMe1P">1P視点かどうか</param>
        public static void MM_SetPlayerInfos(SHOGI_PLAYER_INFO pPlayer1, SHOGI_PLAYER_INFO pPlayer2, int bIsMe1P)
        {
            // Stores the passed objects for the MM_* queries and also hands them to
            // m_Player1/m_Player2 through SetInfo. Both sets are replaced together.
            GameEngine.m_mPlayer1 = pPlayer1;
            GameEngine.m_mPlayer2 = pPlayer2;
            m_Player1.SetInfo(pPlayer1);
            m_Player2.SetInfo(pPlayer2);
            m_bIsMe1P = bIsMe1P;
        }

        /// <summary>
        /// Stores the game setting and builds the library's PLAY_SETTING from it. It assigns
        /// up/down players from nFirstPlayer and converts main times from seconds to minutes before
        /// passing everything to DoSS_SetPlayInfo. The players must already be set through
        /// MM_SetPlayerInfos.
        /// </summary>
        public static void MM_SetPlayInfo(SHOGI_PLAY_SETTING pPlaySetting, int nNewGame, string sJongJokName, string sPatternName)
        {
            m_setInfo = pPlaySetting;
            PLAY_SETTING setting = new PLAY_SETTING();
            setting.nTeaiHatu = m_setInfo.nTeaiHatu;
            setting.nWho = m_setInfo.nWho;
            setting.nPlayToEnd = m_setInfo.nPlayToEnd;
            setting.nUseJoseki = m_setInfo.nUseJoseki;
            setting.nPatternUse = m_setInfo.nPatternUse;
            setting.nViewJongJok = m_setInfo.nViewJongJok;
            setting.nViewKiki = m_setInfo.nViewKiki;
            setting.nRandomize = m_setInfo.nRandomize;
            // set up/down
            int who = m_setInfo.nFirstPlayer;
            // In a handicap game 0 and 1 are swapped before choosing up/down. Value 2 (COM vs COM)
            // is left alone.
            if (m_setInfo.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                if (who == 0)
                {
                    who = 1;
                }
                else if (who == 1)
                {
                    who = 0;
                }
            }
            // who 0, 2 and any unknown value put player 2 on the up side and player 1 on the down
            // side. Only who 1 reverses that.
            switch (who)
            {
                case 0: // 1P先手
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
                case 1: // 2P先手
                    m_mUpPlayer = m_mPlayer1;
                    m_mDownPlayer = m_mPlayer2;
                    break;
                case 2: // COM同士
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
                default:
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
            }

            // 上下を元に戻す代わりに先後を変える
            switch (m_setInfo.nFirstPlayer)
            {
                // SenGoTe comes from the unswapped nFirstPlayer. For example, a handicap game with
                // nFirstPlayer 0 gets who 1 (player 1 up) while player 1 keeps SenGoTe 0.
                case 0:
                    m_mPlayer1.m_nSenGoTe = 0;
                    m_mPlayer2.m_nSenGoTe = 1;
                    break;
                case 1:
                    m_mPlayer1.m_nSenGoTe = 1;
                    m_mPlayer2.m_nSenGoTe = 0;
                    break;
                case 2:
                    m_mPlayer1.m_nSenGoTe = 2;
                    m_mPlayer2.m_nSenGoTe = 2;
                    break;
                default:
                    m_mPlayer1.m_nSenGoTe = 0;
                    m_mPlayer2.m_nSenGoTe = 1;
                    break;
            }
            // The up and down fields are copied from whichever player object was chosen above, so
            // the order of these two steps matters.
            setting.nUpPlayer = m_mUpPlayer.m_nPlayerType;
            setting.nUpLevel = m_mUpPlayer.m_nPlayerLevel;
            // A negative main time is passed through as is. Otherwise seconds become whole
            // minutes, so 90 seconds gives 1 and 59 seconds gives 0.
            if (m_mUpPlayer.m_cMainTime < 0)
            {
                setting.nUpTime = m_mUpPlayer.m_cMainTime;
            }
            else
            {
                setting.nUpTime = m_mUpPlayer.m_cMainTime / 60;
            }
            setting.nUpByoyomi = m_mUpPlayer.m_cByoyomi;
            setting.nUpKouryo = m_mUpPlayer.m_cKouryoCount;
            setting.nUpTimeSet = m_mUpPlayer.m_cTimeSet;
            setting.nDownPlayer = m_mDownPlayer.m_nPlayerType;
            setting.nDownLevel = m_mDownPlayer.m_nPlayerLevel;
            if (m_mDownPlayer.m_cMainTime < 0)
            {
                setting.nDownTime = m_mDownPlayer.m_cMainTime;
            }
            else
            {
                setting.nDownTime = m_mDownPlayer.m_cMainTime / 60;
            }

            setting.nDownByoyomi = m_mDownPlayer.m_cByoyomi;
            setting.nDownKouryo = m_mDownPlayer.m_cKouryoCount;
            setting.nDownTimeSet = m_mDownPlayer.m_cTimeSet;
            // nNewGame is forwarded to the library unchanged.
            GameExtern.ShogiDXLib.DoSS_SetPlayInfo(setting, nNewGame);
        }

        public static SHOGI_PLAYER_INFO MM_Get1stPlayer()
        {
            return m_mPlayer1;
        }

        public static SHOGI_PLAYER_INFO MM_Get2ndPlayer()
        {
            return m_mPlayer2;
        }

        public static SHOGI_PLAYER_INFO MM_GetUpPlayer()
        {
            return m_mUpPlayer;
        }

        public static SHOGI_PLAYER_INFO MM_GetDownPlayer()
        {
            return m_mDownPlayer;
        }

        /// <summary>
        /// An unrotated board shows the up player at the top, and a rotated board shows the down
        /// player there.
        /// </summary>
        public static SHOGI_PLAYER_INFO MM_GetTopPlayer()
        {
            int rotate = GameExtern.ShogiDXLib.DoSS_IsRotated();
            int isUp;
            if (rotate != 0)
            {
                isUp = 0;
            }
            else
            {
                isUp = 1;
            }
            SHOGI_PLAYER_INFO pTopPlayer;
            if (isUp != 0)
            {
                pTopPlayer = m_mUpPlayer;
            }
            else
            {
                pTopPlayer = m_mDownPlayer;
            }
            return pTopPlayer;
        }

        /// <summary>
        /// Mirror of MM_GetTopPlayer: an unrotated board shows the down player at the bottom.
        /// </summary>
        public static SHOGI_PLAYER_INFO MM_GetBottomPlayer()
        {
            int rotate = GameExtern.ShogiDXLib.DoSS_IsRotated();
            int isUp;
            if (rotate != 0)
            {
                isUp = 0;
            }
            else
            {
                isUp = 1;
            }
            SHOGI_PLAYER_INFO pBottomPlayer;
            if (isUp != 0)
            {
                pBottomPlayer = m_mDownPlayer;
            }
            else
            {
                pBottomPlayer = m_mUpPlayer;
            }
            return pBottomPlayer;
        }

        /// <summary>
        /// Any turn value other than SS_UP is treated as the down side.
        /// </summary>
        public static SHOGI_PLAYER_INFO MM_GetTurnPlayer()
        {
            int turn = GameExtern.ShogiDXLib.DoSS_GetTurn();
            if (turn == SS_UP)
            {
                return m_mUpPlayer;
            }
            else
            {
                return m_mDownPlayer;
            }
        }
        #endregion プレイヤー情報

        #region 対局設定
        /// <summary>対局設定を取得</summary>
        public static void MM_GetPlayInfo(ref SHOGI_PLAY_SETTING pPlaySetting)
        {
            // Returns the stored setting through the ref argument. Nothing is recomputed here.
            pPlaySetting = m_setInfo;
        }

        /// <summary>
        /// Instance overload that assumes the 1P viewpoint.
        /// </summary>
        public void MM_CalcMMSetting(int nFirstPlayer)
        {
            MM_CalcMMSetting(nFirstPlayer, 1);
        }

        /// <summary>
        /// SS用対局設定を作る
        /// </summary>
        /// <param name="nFirstPlayer">先後</param>
        /// <param name="bIsMe1P">1P視点かどうか</param>
        static public void MM_CalcMMSetting(int nFirstPlayer, int bIsMe1P)
        {
            // Rebuilds m_setInfo and both players' fields from the library's current PLAY_SETTING,
            // reversing MM_SetPlayInfo. Main times go from minutes back to seconds, and the
            // remaining kouryo count is reset to the full count.
            PLAY_SETTING setting = new PLAY_SETTING();

            /* 今の設定を取得してみる */
            GameExtern.ShogiDXLib.DoSS_GetPlayInfo(setting);

            /* 現在の設定に基づきSS設定を作成する */
            m_setInfo.nTeaiHatu = setting.nTeaiHatu;
            m_setInfo.nWho = setting.nWho;
            m_setInfo.nPlayToEnd = setting.nPlayToEnd;
            m_setInfo.nUseJoseki = setting.nUseJoseki;
            m_setInfo.nPatternUse = setting.nPatternUse;
            m_setInfo.nViewJongJok = setting.nViewJongJok;
            m_setInfo.nViewKiki = setting.nViewKiki;
            m_setInfo.nRandomize = setting.nRandomize;
            // どちらかが人間以外の場合は、人間側を基準に先後を決める
            if(((setting.nDownPlayer != 0) || (setting.nUpPlayer != 0))){
                // When either side is not human, the human side decides: a human down player gives
                // 0, a human up player gives 1, and two non-humans give 0. With two humans the
                // caller's value is kept.
                if(setting.nDownPlayer == 0){
                    nFirstPlayer = 0;
                } else if(setting.nUpPlayer == 0){
                    nFirstPlayer = 1;
                } else {
                    nFirstPlayer = 0;
                }
            }
            // 1P視点で見えてないなら反転
            if (bIsMe1P == 0)
            {
                // From the 2P viewpoint 0 and 1 are exchanged. A value of 2 here would become -1.
                nFirstPlayer = 1 - nFirstPlayer;
            }
            // 駒落ちの場合は反転
            if (setting.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                // Handicap swaps 0 and 1 again before storing. MM_SetPlayInfo undoes this swap
                // when it reads the value back.
                if (nFirstPlayer == 0)
                {
                    nFirstPlayer = 1;
                }
                else if (nFirstPlayer == 1)
                {
                    nFirstPlayer = 0;
                }
            }
            // This value is stored with the handicap swap applied, and the up/down selection below
            // unswaps it.
            m_setInfo.nFirstPlayer = nFirstPlayer;

            // set up/down
            int who = m_setInfo.nFirstPlayer;
            // For handicap games this second swap cancels the one above, so who equals the value
            // before the handicap step. For example, a human down player gives 0, then 1 stored,
            // then who 0: player 2 up and player 1 down.
            if (m_setInfo.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                if (who == 0)
                {
                    who = 1;
                }
                else if (who == 1)
                {
                    who = 0;
                }
            }
            // Same mapping as in MM_SetPlayInfo, so both directions agree on which player is up.
            switch (who)
            {
                case 0: // 1P先手
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
                case 1: // 2P先手
                    m_mUpPlayer = m_mPlayer1;
                    m_mDownPlayer = m_mPlayer2;
                    break;
                case 2: // COM同士
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
                default:
                    m_mUpPlayer = m_mPlayer2;
                    m_mDownPlayer = m_mPlayer1;
                    break;
            }

            // 上下を元に戻す代わりに先後を変える
            switch (m_setInfo.nFirstPlayer)
            {
                case 0:
                    m_mPlayer1.m_nSenGoTe = 0;
                    m_mPlayer2.m_nSenGoTe = 1;
                    break;
                case 1:
                    m_mPlayer1.m_nSenGoTe = 1;
                    m_mPlayer2.m_nSenGoTe = 0;
                    break;
                case 2:
                    m_mPlayer1.m_nSenGoTe = 2;
                    m_mPlayer2.m_nSenGoTe = 2;
                    break;
                default:
                    m_mPlayer1.m_nSenGoTe = 0;
                    m_mPlayer2.m_nSenGoTe = 1;
                    break;
            }

            // This runs after up/down are chosen, so the library's up/down values land in the
            // matching player objects.
            m_mUpPlayer.m_nPlayerType = setting.nUpPlayer;
            m_mUpPlayer.m_nPlayerLevel = setting.nUpLevel;
            // Negative minute values stay as they are, and others become seconds, so 5 minutes
            // gives 300.
            if (setting.nUpTime < 0)
            {
                m_mUpPlayer.m_cMainTime = setting.nUpTime;
            }
            else
            {
                m_mUpPlayer.m_cMainTime = setting.nUpTime * 60;
            }
            m_mUpPlayer.m_cByoyomi = setting.nUpByoyomi;
            m_mUpPlayer.m_cKouryoCount = setting.nUpKouryo;
            m_mUpPlayer.m_cTimeSet = setting.nUpTimeSet;
            // A fresh setting starts each side with its whole kouryo allowance.
            m_mUpPlayer.m_nRemainKouryoCount = setting.nUpKouryo;
            m_mDownPlayer.m_nPlayerType = setting.nDownPlayer;
            m_mDownPlayer.m_nPlayerLevel = setting.nDownLevel;
            if (setting.nDownTime < 0)
            {
                m_mDownPlayer.m_cMainTime = setting.nDownTime;
            }
            else
            {
                m_mDownPlayer.m_cMainTime = setting.nDownTime * 60;
            }
            m_mDownPlayer.m_cByoyomi = setting.nDownByoyomi;
            m_mDownPlayer.m_cKouryoCount = setting.nDownKouryo;
            m_mDownPlayer.m_cTimeSet = setting.nDownTimeSet;
            m_mDownPlayer.m_nRemainKouryoCount = setting.nDownKouryo;

            // Stored for MM_IsMyTurn and its 1P/2P viewpoint test.
            m_bIsMe1P = bIsMe1P;
        }

        /// <summary>
        /// Returns the stored value, which MM_CalcMMSetting has already swapped for handicap games.
        /// </summary>
        public static int MM_GetFirstPlayer()
        {
            return m_setInfo.nFirstPlayer;
        }

        public void MM_SetFirstPlayer(int nFirstPlayer)
        {
            m_setInfo.nFirstPlayer = nFirstPlayer;
        }

        /// <summary>現在対局中のプレイヤーが自分かどうか取得（セットからの戻り値）</summary>
        /// <returns>自分:1/相手:0</returns>
        public static int MM_IsMyTurn()
        {
            // 両プレイヤーが指し手を入力できる場合は常に自分とする。
            if (m_mPlayer1.m_nPlayerType == m_mPlayer2.m_nPlayerType
                && m_mPlayer1.m_nPlayerType == 0)
            {
                // When both players have type 0, every turn counts as the local player's.
                return 1;
            }
            // Otherwise the side to move counts as "mine" when it is player 1 from the 1P
            // viewpoint or player 2 from the 2P viewpoint. The comparison uses ==, so it depends
            // on the objects MM_SetPlayInfo or MM_CalcMMSetting assigned to up/down.
            if ((MM_GetTurnPlayer() == m_mPlayer1 && m_bIsMe1P != 0)    // １Ｐ視点で１Ｐを参照
                || (MM_GetTurnPlayer() == m_mPlayer2 && m_bIsMe1P == 0) // ２Ｐ視点で２Ｐを参照
                )
            {
                return 1;
            }

            return 0;
        }

        /// <summary>現在の手番を取得</summary>
        /// <returns>0:上　1:下</returns>
        public static MM_TURN_UPDOWN MM_GetTurn_Updown()
        {
            // Returns up only for SS_UP, and every other value maps to down.
            int turn = GameExtern.ShogiDXLib.DoSS_GetTurn();
            if (turn == SS_UP)
            {
                return MM_TURN_UPDOWN.MM_TURN_UP;
            }
            else
            {
                return MM_TURN_UPDOWN.MM_TURN_DOWN;
            }
        }

        /// <summary>現在の手番を取得</summary>
        /// <returns>0:1P　1:2P</returns>
        public static MM_TURN_1P2P MM_GetTurn_1P2P()
        {
            MM_TURN_1P2P turn1P2P = MM_TURN_1P2P.MM_TURN_1P;
            if (MM_GetTurn_Updown() == MM_TURN_UPDOWN.MM_TURN_UP)
            {   // 上のターン
                // This compares m_Player1 with m_pUpPlayer/m_pDownPlayer, not the
                // m_mUpPlayer/m_mDownPlayer fields used by the other turn queries.
                if (m_Player1 == m_pUpPlayer)
                {
                    turn1P2P = MM_TURN_1P2P.MM_TURN_1P;
                }
                else
                {
                    turn1P2P = MM_TURN_1P2P.MM_TURN_2P;
                }
            }
            else
            {   // 下のターン
                if (m_Player1 == m_pDownPlayer)
                {
                    turn1P2P = MM_TURN_1P2P.MM_TURN_1P;
                }
                else
                {
                    turn1P2P = MM_TURN_1P2P.MM_TURN_2P;
                }
            }

            return turn1P2P;
        }

        /// <summary>現在の手番を取得</summary>
        /// <returns>0:上プレイヤー　1:下プレイヤー</returns>
        public static MM_TURN_TOPBOTTOM MM_GetTurn_TopBottom()
        {
            int turn = GameExtern.ShogiDXLib.DoSS_GetTurn();
            int rotate = GameExtern.ShogiDXLib.DoSS_IsRotated();
            // The mover is at the top on an unrotated board when up is to move, or on a rotated
            // board when down is to move.
            if ((turn == SS_UP && rotate == 0)
                || (turn == SS_DOWN && rotate != 0))
            {

                return MM_TURN_TOPBOTTOM.MM_TURN_TOP;
            }
            else
            {
                return MM_TURN_TOPBOTTOM.MM_TURN_BOTTOM;
            }
        }

        /// <summary>現在のプレイヤーを取得</summary>
        /// <returns>プレイヤー種別</returns>
        public static MM_PLAYER MM_GetCurrentPlayer()
        {
            // Library values 0, 1 and 2 map to human, computer and network.
            int player = GameExtern.ShogiDXLib.DoSS_GetCurrentPlayer();

            // Any other value keeps this human default.
            MM_PLAYER retPlayer = MM_PLAYER.MM_PLAYER_HUMAN;

            // People, Computer, Network, unknown
            switch (player)
            {
                case 0:
                    retPlayer = MM_PLAYER.MM_PLAYER_HUMAN;
                    break;
                case 1:
                    retPlayer = MM_PLAYER.MM_PLAYER_COM;
                    break;
                case 2:
                    retPlayer = MM_PLAYER.MM_PLAYER_NET;
                    break;
            }
            return retPlayer;
        }

        public static MM_TURN_1P2P MM_GetContinueOtePlayer_1P2P()
        {
            int ue1p;
            // Reads which side is giving continuous check, not the side to move.
            int turn = GameExtern.ShogiDXLib.DoSS_GetContinueOuteTurn();
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() == 1)
            {
                // SS_UP + SS_DOWN - turn swaps the two side values, which undoes rotation. This
                // path runs only when the library reports exactly 1.
                turn = SS_UP + SS_DOWN - turn;
            }

            // The side found is mapped to 1P or 2P by comparing it with the stored up/down player
            // objects.
            if (turn == SS_UP)
            {   // 上のターン
                if (m_mUpPlayer == m_mPlayer1)
                {
                    ue1p = 1; //1P
                }
                else
                {
                    ue1p = 0; //2P
                }
            }
            else
            {   // 下のターン
                if (m_mDownPlayer == m_mPlayer1)
                {
                    ue1p = 1; //1P
                }
                else
                {
                    ue1p = 0; //2P
                }
            }
            if (ue1p == 1)
            {
                return MM_TURN_1P2P.MM_TURN_1P;
            }
            return MM_TURN_1P2P.MM_TURN_2P;
        }

        /// <summary>平手の対局かどうか</summary>
        /// <returns>平手:1/駒落ち:0</returns>
        public static int MM_IsHirate()
        {
            // Any setting other than SS_TEAIHATU_HIRATE counts as handicap.
            if (GameEngine.m_setInfo.nTeaiHatu != GameEngine.SS_TEAIHATU_HIRATE)
            {
                return 0;	//平手以外
            }
            return 1;	//平手
        }

        /// <summary>現在の手番を設定</summary>
        /// <param name="nTurn">0:上　1:下</param>
        public static void MM_SetTurn(int nTurn)
        {
            // The turn is written straight to the library. The 0 = up / 1 = down meaning comes
            // from the library.
            GameExtern.ShogiDXLib.DoSS_SetTurn(nTurn);
        }

        /// <summary>初期局面の手番を設定する</summary>
        public static void MM_SetIniTurn(int nIniTurn)
        {
            // Sets the turn of the starting position in the library, separate from the current
            // turn.
            GameExtern.ShogiDXLib.DoSS_SetIniTurn(nIniTurn);
        }

        /// <summary>情報表示等を他方のプレイヤーの操作として扱う</summary>
        public static void MM_SetOtherMoving(int bOtherMoving)
        {
            // Stores the flag that MM_IsOtherMoving returns. Nothing in this code reads it
            // otherwise.
            m_bOtherMoving = bOtherMoving;
        }
        public static int MM_IsOtherMoving()
        {
            return m_bOtherMoving;
        }

        /// <summary>現在どちらの組が手番かを返す</summary>
        public static MM_PAIR_TURN MM_GetPairTurn()
        {
            int pos;
            {
                // Move number 0–3 within each cycle of four picks the pair member: remainders 0–1
                // mean the first member and 2–3 the second.
                pos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
            }
            // The local-turn test chooses between the human/friend pair and the two COM entries.
            if (MM_IsMyTurn() != 0)
            {
                // For example, pos 5 gives 5 % 4 = 1, the first member (HUMAN, or COMl off-turn).
                // pos 6 gives 2, the second (FRIEND or COM2).
                if ((pos % 4) < 2)
                {
                    return MM_PAIR_TURN.ID_PAIR_TURN_HUMAN;
                }
                else
                {
                    return MM_PAIR_TURN.ID_PAIR_TURN_FRIEND;
                }
            }
            else
            {
                if ((pos % 4) < 2)
                {
                    return MM_PAIR_TURN.ID_PAIR_TURN_COMl;
                }
                else
                {
                    return MM_PAIR_TURN.ID_PAIR_TURN_COM2;
                }
            }
        }
        #endregion //対局設定

        #region 戦法型
        /// <summary>
        /// Converts a strategy flag set to a display index 1–8, with 0 for none. Each later
        /// matching flag overwrites the earlier result, so the flag tested last wins. For example,
        /// NAKABISHA together with BOUGIN gives 6.
        /// </summary>
        public static int SS_GetSenpoIndex(Global.SENPO_TYPE nType)
        {
            int nSenpoIndex = 0; // 戦法無シ
            // 戦法無しの場合
            if (nType == Global.SENPO_TYPE.SHAPE_SENPO_NONE)
            {
                return 0;
            }
            // The (nType & flag) == flag test needs every bit of the flag, so a flag made of
            // several bits matches only when all of them are set.
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_NAKABISHA) == Global.SENPO_TYPE.SHAPE_SENPO_NAKABISHA)
            {
                nSenpoIndex = 1;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_SANGEN) == Global.SENPO_TYPE.SHAPE_SENPO_SANGEN)
            {
                nSenpoIndex = 2;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_SHIKEN) == Global.SENPO_TYPE.SHAPE_SENPO_SHIKEN)
            {
                nSenpoIndex = 3;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_MUKAIBISHA) == Global.SENPO_TYPE.SHAPE_SENPO_MUKAIBISHA)
            {
                nSenpoIndex = 4;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_CHOSOKU_SANNANAGIN) == Global.SENPO_TYPE.SHAPE_SENPO_CHOSOKU_SANNANAGIN)
            {
                nSenpoIndex = 5;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_BOUGIN) == Global.SENPO_TYPE.SHAPE_SENPO_BOUGIN)
            {
                nSenpoIndex = 6;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_AIGAKARI) == Global.SENPO_TYPE.SHAPE_SENPO_AIGAKARI)
            {
                nSenpoIndex = 7;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_YOKOFUTORI) == Global.SENPO_TYPE.SHAPE_SENPO_YOKOFUTORI)
            {
                nSenpoIndex = 8;
            }
            // Returns 0 when no listed flag matches, as well as for SHAPE_SENPO_NONE.
            return nSenpoIndex;
        }
        /// <summary>
        /// Same flag order and last-wins rule as SS_GetSenpoIndex, but it returns animation indices
        /// 1, 2, 3, 4, 8, 12, 13 and 14 instead of 1–8.
        /// </summary>
        public static int SS_GetSenpoAnimIndex(Global.SENPO_TYPE nType)
        {
            int nSenpoIndex = 0; // 戦法無シ
            // 戦法無しの場合
            if (nType == Global.SENPO_TYPE.SHAPE_SENPO_NONE)
            {
                return 0;
            }

            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_NAKABISHA) == Global.SENPO_TYPE.SHAPE_SENPO_NAKABISHA)
            {
                nSenpoIndex = 1;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_SANGEN) == Global.SENPO_TYPE.SHAPE_SENPO_SANGEN)
            {
                nSenpoIndex = 2;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_SHIKEN) == Global.SENPO_TYPE.SHAPE_SENPO_SHIKEN)
            {
                nSenpoIndex = 3;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_MUKAIBISHA) == Global.SENPO_TYPE.SHAPE_SENPO_MUKAIBISHA)
            {
                nSenpoIndex = 4;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_CHOSOKU_SANNANAGIN) == Global.SENPO_TYPE.SHAPE_SENPO_CHOSOKU_SANNANAGIN)
            {
                // The animation indices are not consecutive. Each flag maps to its own fixed
                // number.
                nSenpoIndex = 8;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_BOUGIN) == Global.SENPO_TYPE.SHAPE_SENPO_BOUGIN)
            {
                nSenpoIndex = 12;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_AIGAKARI) == Global.SENPO_TYPE.SHAPE_SENPO_AIGAKARI)
            {
                nSenpoIndex = 13;
            }
            if ((nType & Global.SENPO_TYPE.SHAPE_SENPO_YOKOFUTORI) == Global.SENPO_TYPE.SHAPE_SENPO_YOKOFUTORI)
            {
                nSenpoIndex = 14;
            }
            return nSenpoIndex;
        }
        #endregion

        #region 囲い型
        /// <summary>
        /// Converts a castle flag set to a display index 1–7, with 0 for none. The flag tested last
        /// wins, so MINO together with YAGURA gives 6.
        /// </summary>
        public static int SS_GetKakoiIndex(Global.KAKOI_TYPE nType)
        {
            int nKakoiIndex = 0; // 囲い無シ

            // 囲い無しの場合
            if (nType == Global.KAKOI_TYPE.SHAPE_KAKOI_NONE)
            {
                return 0;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_MINO) == Global.KAKOI_TYPE.SHAPE_KAKOI_MINO)
            {
                nKakoiIndex = 1;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_ANAGUMA) == Global.KAKOI_TYPE.SHAPE_KAKOI_ANAGUMA)
            {
                nKakoiIndex = 2;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_IBISHAANAGUMA) == Global.KAKOI_TYPE.SHAPE_KAKOI_IBISHAANAGUMA)
            {
                nKakoiIndex = 3;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_GANGI) == Global.KAKOI_TYPE.SHAPE_KAKOI_GANGI)
            {
                nKakoiIndex = 4;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_TENSHUKAKU_MINO) == Global.KAKOI_TYPE.SHAPE_KAKOI_TENSHUKAKU_MINO)
            {
                nKakoiIndex = 5;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_YAGURA) == Global.KAKOI_TYPE.SHAPE_KAKOI_YAGURA)
            {
                nKakoiIndex = 6;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_FUNAGAKOI) == Global.KAKOI_TYPE.SHAPE_KAKOI_FUNAGAKOI)
            {
                nKakoiIndex = 7;
            }
            // Returns 0 for no match or SHAPE_KAKOI_NONE.
            return nKakoiIndex;
        }
        /// <summary>
        /// Animation version of SS_GetKakoiIndex with the same order and last-wins rule. It maps
        /// MINO through FUNAGAKOI to 5, 6, 7, 9, 10, 11 and 15.
        /// </summary>
        public static int SS_GetKakoiAnimIndex(Global.KAKOI_TYPE nType)
        {
            int nKakoiIndex = 0; // 囲い無シ
            // 囲い無しの場合
            if (nType == Global.KAKOI_TYPE.SHAPE_KAKOI_NONE)
            {
                return 0;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_MINO) == Global.KAKOI_TYPE.SHAPE_KAKOI_MINO)
            {
                // For example, MINO alone gives 5, and MINO with GANGI gives 9 because GANGI is
                // tested later.
                nKakoiIndex = 5;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_ANAGUMA) == Global.KAKOI_TYPE.SHAPE_KAKOI_ANAGUMA)
            {
                nKakoiIndex = 6;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_IBISHAANAGUMA) == Global.KAKOI_TYPE.SHAPE_KAKOI_IBISHAANAGUMA)
            {
                nKakoiIndex = 7;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_GANGI) == Global.KAKOI_TYPE.SHAPE_KAKOI_GANGI)
            {
                nKakoiIndex = 9;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_TENSHUKAKU_MINO) == Global.KAKOI_TYPE.SHAPE_KAKOI_TENSHUKAKU_MINO)
            {
                nKakoiIndex = 10;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_YAGURA) == Global.KAKOI_TYPE.SHAPE_KAKOI_YAGURA)
            {
                nKakoiIndex = 11;
            }
            if ((nType & Global.KAKOI_TYPE.SHAPE_KAKOI_FUNAGAKOI) == Global.KAKOI_TYPE.SHAPE_KAKOI_FUNAGAKOI)
            {
                nKakoiIndex = 15;
            }
            return nKakoiIndex;
        }
        #endregion
    }
}
