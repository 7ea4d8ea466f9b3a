/*
 * Runs a game from start to end on the Unity main thread, with a new background thread for each
 * computer think. Turns pass through ChangeTurn, which posts WM_CHANGE_TURN. OnChangeTurn then
 * starts a pair or computer think, or hands input back to the human. Human moves (ProcHumanMove)
 * and computer moves (OnRecvMove) both go through PlayTurnMove, which charges the clock and plays
 * the move. The clock and replay stepping are coroutines on GameRes, and GameEnd stops them,
 * records the result as a final kifu move and shows the win, loss or draw message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using GameExtern;

namespace Game
{
    /// <summary>
    /// 対局の流れ: 手番、人と COM の着手、時計、終局
    /// </summary>
    public partial class GameEngine
    {
        // ジングル (jingleAudioClipStr の番号)
        public const int WSD_WIN = 1;
        public const int WSD_LOSE = 2;
        public const int WSD_DRAW = 3;

        /// <summary>
        /// 思考スレッドが受け取った COM の手。WM_RECV_MOVE で盤に置く
        /// </summary>
        static MOVE m_moveCom;
        /// <summary>
        /// There is one replay coroutine per timer id. StartTimer replaces an existing entry, and
        /// KillTimer(None) stops and clears them all. The game clock is kept separately in
        /// GameRes.cTimeProc.
        /// </summary>
        static Dictionary<TimeReplay, Coroutine> m_timers = new Dictionary<TimeReplay, Coroutine>();
        /// <summary>
        /// These are the option values captured by MenuOptionBackup. OnMenu_Option compares against
        /// them so it reloads only the background or BGM that changed.
        /// </summary>
        static int m_nBackupBgType;
        static int m_nBackupBgmType;

        #region 開始・手番
        public static void Start()
        {
            boardRoot = GameRes.g_GameRes.boardObj;
            GameRes.g_GameRes.LoadImg_Board();
            // KillTimer(None) also stops any running think and the game clock, so nothing from a
            // previous game keeps running.
            KillTimer(TimeReplay.None);
            m_eEngineUserMsg = EngineUserMessage.WM_NONE;
            m_bPick = 0;
            m_bNaruDlgEnabled = false;
            blockTouch = false;
            isMouseUp = true;
            ResetMainBoard();
            // 盤面編集は状態 3 (両者の駒を盤と駒台の間で動かせる)
            SS_SetStatus(Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_BOARD_EDIT ? 3 : 0, -1, 1);
        }

        /// <summary>
        /// 振り駒の表示の後、その結果で先手を決めて対局を始める
        /// </summary>
        static IEnumerator FuriKomaEnd(MM_SENTE result)
        {
            // The two-second wait leaves the furigoma result on screen before its messages under
            // gameMesRoot are destroyed.
            yield return new WaitForSeconds(2f);
            foreach (Transform mes in GameRes.g_GameRes.gameMesRoot.transform)
                UnityEngine.Object.Destroy(mes.gameObject);
            m_furikomaResult = result;
            Setting2Engine(1);
            StartNewGame1();
        }

        public static void ChangeTurn()
        {
            // m_nTurn is 0 when 1P is to move and 1 for 2P. The turn logic itself runs later, when
            // WM_CHANGE_TURN is handled by OnChangeTurn.
            m_nTurn = MM_GetTurn_1P2P() == MM_TURN_1P2P.MM_TURN_1P ? 0 : 1;
            GameRes.g_GameRes.UpdatePlayerFocus(m_nTurn);
            PostMessage(EngineUserMessage.WM_CHANGE_TURN, 0, 0);
        }

        /// <summary>
        /// WM_CHANGE_TURN: 終局の判定をしてから、COM なら思考を始め、人なら入力を戻す
        /// </summary>
        public static void OnChangeTurn()
        {
            int nPlayMode = 0;
            // Nothing happens once the status has left IN_GAME or when CheckBoard returns false,
            // so a stopped game starts no think and returns no input.
            if (ShogiDXLib.DoSS_GetStatus(ref nPlayMode) != (int)SS_STATUS.IN_GAME || !CheckBoard())
                return;
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            // In pair mode the pair turn order decides first, and control falls through to the
            // normal checks only on the human's pair turn.
            if (Global.IsPairMode() && Pair_ChangeTurn())
                return;
            if (MM_GetCurrentPlayer() == MM_PLAYER.MM_PLAYER_COM)
            {
                StartComThink();
                return;
            }
            // This is reached only on a human turn: the cursor is placed and the buttons
            // deactivated by StartComThink come back along with key input.
            ChangeCursorPos();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            ControlButton_Root.Instance.ActivateButtons();
            GameRes.g_GameRes.EnableKey(true);
        }

        static void StartComThink()
        {
            // m_thinkType is written under m_lockThink because OnComThinkFunc checks it from its
            // own thread to decide whether its result is still wanted.
            lock (m_lockThink)
            {
                m_thinkType = THINK_TYPE.THINK_NORM;
            }
            m_bThinking = 1;
            ControlButton_Root.Instance.DeactivateButtons(false);
            GameRes.g_GameRes.ShowCpuRootStatus();
            PostMessage(EngineUserMessage.WM_STARTTHINK, 0, 0);
            // Each think gets a new background thread, which waits on the engine and reports back
            // only through PostMessage.
            _thread = new Thread(OnComThinkFunc);
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// COM の思考を待つスレッド。ゲームを離れたか終局した (m_thinkType が変わった) ときは何も送らない
        /// </summary>
        static void OnComThinkFunc()
        {
            // Both players' main times and remaining counts are passed as they stand when the
            // thread starts.
            ShogiDXLib.DoSS_StartThink(m_mDownPlayer.m_cMainTime, m_mUpPlayer.m_cMainTime, m_mDownPlayer.m_nRemainKouryoCount, m_mUpPlayer.m_nRemainKouryoCount, 0);
            int[] mv = new int[11];
            int nRet = -1, nAttr = 0;
            // Polls every 10 ms while DoSS_GetMove returns non-zero and nRet is still -1. The loop
            // also exits as soon as StopComThink moves m_thinkType off THINK_NORM.
            while (ShogiDXLib.DoSS_GetMove(mv, null, ref nRet, ref nAttr) != 0 && nRet == -1 && m_thinkType == THINK_TYPE.THINK_NORM)
            {
                Thread.Sleep(10);
            }
            lock (m_lockThink)
            {
                // The flag is checked again under the lock, so a stop that arrives after the loop
                // still discards the result instead of posting it.
                if (m_thinkType != THINK_TYPE.THINK_NORM)
                    return;
                m_thinkType = THINK_TYPE.THINK_NONE;
                m_nThinkRet = nRet;
                // Only return codes 0 and 2 carry a move. Any other code leaves m_moveCom null,
                // which OnRecvMove treats as resignation by the side to move.
                m_moveCom = (nRet == 0 || nRet == 2) ? new MOVE { nSrcPos = mv[0], nDstPos = mv[1], nNaru = mv[2], nSrcKind = mv[3], nDstKind = mv[4] } : null;
                PostMessage(EngineUserMessage.WM_RECV_MOVE, nRet, 0);
            }
        }

        static void StopComThink()
        {
            lock (m_lockThink)
            {
                m_thinkType = THINK_TYPE.THINK_NONE;
            }
            ShogiDXLib.DoSS_StopThink(1, 0);
            m_bThinking = 0;
            // A pending start or received-move message is dropped so it is not handled after the
            // stop; other pending messages are kept.
            if (m_eEngineUserMsg == EngineUserMessage.WM_STARTTHINK || m_eEngineUserMsg == EngineUserMessage.WM_RECV_MOVE)
                m_eEngineUserMsg = EngineUserMessage.WM_NONE;
        }
        #endregion

        #region 着手
        /// <summary>
        /// 人の着手 (盤・駒台のクリックや A、成り確認の答え)。合法なら指し、成りは選べるなら聞き、
        /// 必ずなら成る。盤面編集では駒を置き換えるだけ
        /// </summary>
        public static void ProcHumanMove()
        {
            // When the TR_Root or TS_Root object is active, input goes to its own ProcHumanMove
            // and nothing below runs.
            if (TR_Root.Instance.gameObject.activeSelf) { TR_Root.Instance.ProcHumanMove(null); return; }
            if (TS_Root.Instance.gameObject.activeSelf) { TS_Root.Instance.ProcHumanMove(null); return; }
            int nPlayMode = 0;
            int nStatus = ShogiDXLib.DoSS_GetStatus(ref nPlayMode);
            MOVE move;
            // An open promotion dialog is answered first: the move saved before the dialog is
            // replayed with nNaru 8 for YES and 0 otherwise.
            if (m_bNaruDlgEnabled)
            {
                m_bNaruDlgEnabled = false;
                blockTouch = false;
                move = GameRes.g_GameRes.movePlayForHumanMove;
                move.nNaru = GameRes.g_GameRes.messageAnswer == MessageBoxButton.YES ? 8 : 0;
            }
            else if (nStatus == 3)
            {
                // In status 3 the move skips DoSS_CheckMoveable and the turn handling below, and
                // the piece is only placed.
                PlaceEditMove(GetHumanMove());
                ReleaseKoma(true);
                return;
            }
            else
            {
                move = GetHumanMove();
                int[] board, upDai, downDai;
                ShogiDXLib.DoSS_GetBoard(out board, out upDai, out downDai, 0);
                // A missing destination or a status other than IN_GAME gives -1, so the move is
                // rejected without asking the engine.
                int nMove = (m_ptDest == null || nStatus != (int)SS_STATUS.IN_GAME) ? -1
                    : ShogiDXLib.DoSS_CheckMoveable(board, upDai, downDai, move.nSrcPos, move.nDstPos, move.nSrcKind);
                // Results outside 0 to 2 reject the move: the picked piece is released, the
                // buttons come back, and the turn does not change.
                if (nMove < 0 || nMove > 2)
                {
                    ReleaseKoma(true);
                    ControlButton_Root.Instance.ActivateButtons();
                    return;
                }
                // A result of 1 stores the move in GameRes and returns. The method runs again
                // through the dialog branch once the player answers.
                if (nMove == 1)
                {
                    GameRes.g_GameRes.movePlayForHumanMove = move;
                    m_bNaruDlgEnabled = true;
                    GameRes.g_GameRes.ShowNaruConfirmWnd();
                    return;
                }
                // A result of 2 sets nNaru to 8 without asking, the same value a YES answer gives;
                // a result of 0 leaves it at 0.
                move.nNaru = nMove == 2 ? 8 : 0;
            }
            GameRes.g_GameRes.SetCancelKomaObj(false);
            BackCursorPos(true);
            PlayTurnMove(move);
            GameRes.g_GameRes.movePlayForHumanMove = move;
            // A move that gives check goes to DrawOuteAnime(false) instead of ProcHumanMove1; the
            // computer path calls it with true.
            if (ShogiDXLib.DoSS_CheckOute() != 0)
                DrawOuteAnime(false);
            else
                ProcHumanMove1(move);
        }

        /// <summary>
        /// 手番側の消費時間を記録してから指す
        /// </summary>
        static void PlayTurnMove(MOVE move)
        {
            // The move records the seconds counted on this turn. The same span is added to the
            // mover's elapsed time before the count is reset for the opponent.
            move.nTime = (int)m_CountTime.TotalSeconds;
            MM_GetTurnPlayer().AddElapseTime(m_CountTime);
            ResetTimeCount();
            MoveKoma(PLACE_TYPE.PLACE_MOVE, move, 1, 0);
        }

        public static void ProcHumanMove1(MOVE pMove)
        {
            // When ShowKakoiSenpo returns true, ProcHumanMove2 and its turn change are not run
            // from here.
            if (!ShowKakoiSenpo(pMove))
                ProcHumanMove2(pMove);
        }

        public static void ProcHumanMove2(MOVE pMove)
        {
            ChangeTurn();
        }

        /// <summary>
        /// WM_RECV_MOVE: COM の手を盤に置く。手が無ければ投了
        /// </summary>
        public static void OnRecvMove(int nParam)
        {
            GameRes.g_GameRes.HideCpuRootStatus();
            m_bThinking = 0;
            int nPlayMode = 0;
            // A move that arrives after the game has stopped is ignored, although the thinking
            // indicator has already been hidden.
            if (ShogiDXLib.DoSS_GetStatus(ref nPlayMode) != (int)SS_STATUS.IN_GAME)
                return;
            // curTurn is read before PlayComMove, so it names the side that is moving now.
            MM_TURN_1P2P curTurn = MM_GetTurn_1P2P();
            if (m_moveCom == null)
            {
                // With no move, the side to move resigns: 1P to move gives winner 1, and 2P to
                // move gives winner 0.
                GameEnd(curTurn == MM_TURN_1P2P.MM_TURN_1P ? 1 : 0, 0, -1);
                return;
            }
            PlayComMove();
            GameRes.g_GameRes.nRetCodeForComMove = m_nThinkRet;
            GameRes.g_GameRes.curTurnForComMove = curTurn;
            if (ShogiDXLib.DoSS_CheckOute() != 0)
                DrawOuteAnime(true);
            else
                ProcComputerMove2(m_nThinkRet, curTurn);
        }

        static void PlayComMove()
        {
            MOVE move = m_moveCom;
            // m_moveCom is cleared before the move is played, so GameEnd's check for a pending
            // move cannot play it a second time.
            m_moveCom = null;
            PlayTurnMove(move);
        }

        public static void ProcComputerMove2(int nRetCode, MM_TURN_1P2P curTurn)
        {
            ChangeTurn();
        }

        /// <summary>
        /// 指し手をエンジンに指し、音を鳴らして棋譜と盤を更新する (表示の向きの手)
        /// </summary>
        public static void PlaceMove(PLACE_TYPE placeMethod, MOVE pMove, bool bAnim)
        {
            ShogiDXLib.DoSS_PlayMove(pMove, 1, 1);
            InitDrawHintMoves();
            PlayKomaSound(pMove);
            AddKifuList();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }

        public static IEnumerator MoveKomaAniForReplay(MOVE pMove, PLACE_TYPE placeMethod, int bBlock, int bKomaAnim)
        {
            yield return null;
            // A forward method steps +1 and any other method -1 through MoveReplay_Rel. The yield
            // above delays this and the sound by one frame.
            SetKifuPos(MoveReplay_Rel(placeMethod == PLACE_TYPE.PLACE_KIFU_FORWORD ? 1 : -1));
            PlayKomaSound(pMove);
            ControlButton_Root.Instance.SetKifuReplaying(false);
        }

        /// <summary>
        /// 盤を回した後に呼ばれる: 残っている候補手の矢印を新しい向きで描き直す
        /// </summary>
        public static void DrawArrows()
        {
            foreach (MOVE[] moves in new[] { m_HintMoves, m_BestWorstMoves, m_DrawJongjokMoves })
            {
                // A list whose first entry has source 0 is treated as empty and skipped.
                if (moves[0].nSrcPos == 0)
                    continue;
                for (int i = 0; i < moves.Length; i++)
                {
                    MOVE m = moves[i];
                    // An entry is skipped when its source has a zero high or low four-bit part or
                    // is above 153, or when its destination is outside 17 to 153.
                    if (((m.nSrcPos >> 4) & 15) == 0 || (m.nSrcPos & 15) == 0 || m.nSrcPos > 153 || m.nDstPos < 17 || m.nDstPos > 153)
                        continue;
                    // Subtracting from 170 mirrors a position for the turned board: 17 becomes 153
                    // and 153 becomes 17.
                    m.nSrcPos = 170 - m.nSrcPos;
                    m.nDstPos = 170 - m.nDstPos;
                    // The colour follows the index within the list, so the i-th move of every list
                    // uses jongjokColors[i].
                    GameRes.g_GameRes.DrawArrow(GetXYFromPos(m.nSrcPos), GetXYFromPos(m.nDstPos), GameRes.g_GameRes.jongjokColors[i]);
                }
            }
        }

        public static void UpdateBackground()
        {
            // The resource name is built from m_nBgType; for example, type 2 loads UI/I1/I1_bg_2.
            GameRes.g_GameRes.boardBG.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_bg_" + m_nBgType) as Texture;
        }

        public static void SetBoardOption(BOARD_OPTION boardOption)
        {
            m_boardOption = boardOption;
        }

        /// <summary>
        /// 手番側の秒読み・考慮時間が残り 1 秒以下
        /// </summary>
        public static bool IsMustPlayBuza()
        {
            int nTick = (int)MM_GetTurnPlayer().GetTickResult();
            // The result type and the remaining time are both read from the same tick value.
            int nResult = MM_TICK_RESULT(nTick);
            return (nResult == (int)ETICK_RESULT.TICK_BYOYOMI || nResult == (int)ETICK_RESULT.TICK_KOURYO) && MM_TICK_REMAIN_TIME(nTick) <= 1;
        }
        #endregion

        #region 棋譜の保存用
        public static void SetMoveString(MOVE_ITEM[] pMoveArray)
        {
            // Copies m_nRealCount items at most, and never more than the kifu array holds,
            // whichever limit is reached first.
            for (int i = 0; i < m_nRealCount && i < m_pKifuData.m_MoveArray.Length; i++)
            {
                m_pKifuData.m_MoveArray[i] = pMoveArray[i];
            }
        }

        public static void SetKifuDataTitle(string szTitle)
        {
            m_szkifuDataTitle = szTitle;
        }

        public static void SetContentInfo(string szInfo)
        {
            m_szkifuContentInfo1 = szInfo;
        }

        /// <summary>
        /// 結果 (pdoc_m_InfoGame_sGameResult) を棋譜の一覧の最後に足す
        /// </summary>
        public static void AddGameResultToKifuList()
        {
            m_sKifuStrings.Add(pdoc_m_InfoGame_sGameResult);
            // The result line is numbered with m_nRealCount padded to three digits; for example,
            // 42 gives 042.
            AddMove(m_nRealCount.ToString("D3"), "", pdoc_m_InfoGame_sGameResult, "", 0, "", "", 0, 0, 1);
            // The kifu view moves to the last index, which is the result line just added.
            GameRes.g_GameRes.UpdateKifuInfo(m_sKifuStrings.Count - 1);
        }
        #endregion

        #region タイマー
        /// <summary>
        /// TM_THINK は対局時計 (GameRes.cTimeProc)、TM_AUTOPLAY / TM_AUTOBACK は 1 秒ごとに一手進める・戻す
        /// </summary>
        public static void StartTimer(TimeReplay nID)
        {
            if (nID == TimeReplay.TM_THINK)
            {
                // The clock restarts through StartTimer_ and is never stored in m_timers.
                StartTimer_();
                return;
            }
            // Any coroutine already running for this id is stopped first, so each id has at most
            // one running.
            KillTimer(nID);
            // AUTOPLAY drives controller 6, and every other id drives controller 2.
            m_timers[nID] = GameRes.g_GameRes.StartCoroutine(ReplayTimer(nID == TimeReplay.TM_AUTOPLAY ? 6 : 2));
        }

        static IEnumerator ReplayTimer(int nController)
        {
            // Waits one second before each step and ends once OnController returns a negative
            // value.
            do
            {
                yield return new WaitForSeconds(1f);
            } while (OnController(nController, true) >= 0);
        }

        public static void StartTimer_()
        {
            GameRes res = GameRes.g_GameRes;
            // A running clock is stopped before the new one starts, so a restart does not leave
            // two clocks counting.
            if (res.cTimeProc != null)
                res.StopCoroutine(res.cTimeProc);
            res.cTimeProc = res.StartCoroutine(TimeCountProc());
        }

        /// <summary>
        /// None は全部 (思考も止める)。時計は TM_THINK、REPLAY_GAME_MODE、ID_TIMER_GAMETIME で止まる
        /// </summary>
        public static void KillTimer(TimeReplay nID)
        {
            GameRes res = GameRes.g_GameRes;
            if (nID == TimeReplay.None)
            {
                // None is the full stop: the think flag and engine think, every replay coroutine,
                // and then the clock below.
                StopComThink();
                foreach (Coroutine c in m_timers.Values)
                    res.StopCoroutine(c);
                m_timers.Clear();
            }
            else if (m_timers.TryGetValue(nID, out Coroutine c))
            {
                res.StopCoroutine(c);
                m_timers.Remove(nID);
            }
            // Only these ids also stop the game clock; killing TM_AUTOPLAY or TM_AUTOBACK leaves
            // it running.
            if ((nID == TimeReplay.None || nID == TimeReplay.TM_THINK || nID == TimeReplay.REPLAY_GAME_MODE || nID == TimeReplay.ID_TIMER_GAMETIME) && res.cTimeProc != null)
            {
                res.StopCoroutine(res.cTimeProc);
                res.cTimeProc = null;
            }
        }

        public static void EndTimer(TimeReplay nID)
        {
            KillTimer(nID);
        }

        /// <summary>
        /// 対局時計: 1 秒ごとに手番側の時間を進め、秒読みを読み、時間が切れたら手番側の負け
        /// </summary>
        public static IEnumerator TimeCountProc()
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);
                int nPlayMode = 0;
                // Ticks outside IN_GAME, with m_bMustCountTime at 0, or while IsPauseThinkTimer is
                // non-zero are skipped without counting, so the clock pauses rather than ends.
                if (ShogiDXLib.DoSS_GetStatus(ref nPlayMode) != (int)SS_STATUS.IN_GAME || m_bMustCountTime == 0 || IsPauseThinkTimer() != 0)
                    continue;
                GameRes.g_GameRes.nCountSec++;
                // m_CountTime is rebuilt from the whole-second counter, so after 3 counted ticks
                // it is 3 seconds.
                m_CountTime = TimeSpan.FromSeconds(GameRes.g_GameRes.nCountSec);
                // The turn player's info is compared with m_Player1's; any other result means
                // m_Player2.
                PlayerInfo pPlayer = MM_GetTurnPlayer() == m_Player1.GetInfo() ? m_Player1 : m_Player2;
                int nTick = (int)pPlayer.TickTime(m_CountTime);
                UpdatePlayerInfo_MotiJikan(pPlayer);
                int nTickType = MM_TICK_RESULT(nTick);
                if (nTickType == (int)ETICK_RESULT.TICK_BYOYOMI || nTickType == (int)ETICK_RESULT.TICK_KOURYO)
                    ProcByoyomiYomiage(pPlayer, nTickType, MM_TICK_REMAIN_TIME(nTick), pPlayer.GetInfo().m_cByoyomi);
                if (pPlayer.GetInfo().IsTimeOutted() != 0)
                {
                    // Counting is switched off and the coroutine ends, so the timeout is posted
                    // once; wParam 1 means m_Player1 ran out of time.
                    m_bMustCountTime = 0;
                    PostMessage(EngineUserMessage.WM_THINK_TIMEOUTTED, pPlayer == m_Player1 ? 1 : 0, (int)BOOL.TRUE);
                    yield break;
                }
            }
        }

        /// <summary>
        /// 棋譜の nPos 手目までの消費時間を先手・後手に付け直す
        /// </summary>
        public static void CalculateTimeOnPos(int nPos)
        {
            TimeSpan up = TimeSpan.Zero, down = TimeSpan.Zero;
            MOVE move = new MOVE();
            // Moves 1 through nPos are summed. A source kind with the MASK_GOTE bit adds to the up
            // player, and any other adds to the down player. nPos 0 sets both totals to zero.
            for (int i = 1; i <= nPos; i++)
            {
                ShogiDXLib.DoSS_GetKifuMove(move, i, 0, 0);
                if ((move.nSrcKind & MASK_GOTE) != 0)
                    up += TimeSpan.FromSeconds(move.nTime);
                else
                    down += TimeSpan.FromSeconds(move.nTime);
            }
            m_mUpPlayer.m_ElapsedTime = up;
            m_mDownPlayer.m_ElapsedTime = down;
            UpdatePlayerInfo_MotiJikan(null);
        }
        #endregion

        #region 終局
        /// <summary>
        /// nWinner 0: 1P の勝ち 1: 2P の勝ち 2: 引き分け。nReason -1 投了 -2 打ち歩詰め -3 詰み -4 連続王手 -5 時間切れ 4 千日手
        /// </summary>
        public static void GameEnd(int nWinner, int bTimeOut, int nReason)
        {
            int nPlayMode = 0;
            // A second call after SS_STOP returns here, so the result is written to the kifu only
            // once.
            if (ShogiDXLib.DoSS_GetStatus(ref nPlayMode) != (int)SS_STATUS.IN_GAME)
                return;
            // 千日手を完成させる COM の手は、結果より先に指す
            if (m_moveCom != null && m_nThinkRet == 2)
                PlayComMove();
            // Every replay timer, the clock and any think are stopped before the status leaves
            // IN_GAME.
            KillTimer(TimeReplay.None);
            GameRes.g_GameRes.HideCpuRootStatus();
            ReleaseKoma();
            SS_SetStatus((int)SS_STATUS.SS_STOP, -1, 1);
            // Reasons -3, -5, 4 and -1 map to their own results. Any other reason, including -2
            // and -4, becomes HANSOKUMAKE.
            RESULT result = nReason == -3 ? RESULT.TSUMI : nReason == -5 ? RESULT.TIMEOUTMAKE : nReason == 4 ? RESULT.SENNICHITE
                : nReason == -1 ? RESULT.TORYO : RESULT.HANSOKUMAKE;
            // The result is played as a move with source and destination -1 and the result in
            // nDstKind. It enters the engine's kifu, and GetResultMoveText turns it into text.
            MOVE move = new MOVE { nSrcPos = -1, nDstPos = -1, nDstKind = (int)result };
            ShogiDXLib.DoSS_PlayMove(move, 1, 0);
            pdoc_m_InfoGame_sGameResult = GetResultMoveText(move);
            AddGameResultToKifuList();
            m_nVicType = (int)(bTimeOut != 0 ? VICTORY_TYPE__.VIC_TIMEOUT : VICTORY_TYPE__.VIC_WIN);
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            GameRes.g_GameRes.EnableKey(false);
            m_bShowGameMessage = 1;
            // 1P は常に人。人同士なら勝った方を示す
            bool bHumans = m_mPlayer1.m_nPlayerType == 0 && m_mPlayer2.m_nPlayerType == 0;
            // m_nEndResult is 2 for a draw, and 0 when 1P wins or both players are human; any
            // other case is 1. For example, a computer win with nWinner 1 gives 1.
            m_nEndResult = nWinner == 2 ? 2 : (bHumans || nWinner == 0) ? 0 : 1;
            if (m_nEndResult == 2)
            {
                PlayWinLoseJingle(WSD_DRAW);
                GameRes.g_GameRes.ShowGameDrawMes();
            }
            else if (m_nEndResult == 0)
            {
                PlayWinLoseJingle(WSD_WIN);
                // Between humans the message gets nWinner + 1, so a 2P win shows 2; against the
                // computer it gets 0.
                GameRes.g_GameRes.ShowGameWinMes(bHumans ? nWinner + 1 : 0);
            }
            else
            {
                PlayWinLoseJingle(WSD_LOSE);
                GameRes.g_GameRes.ShowGameLoseMes();
            }
        }

        /// <summary>
        /// 連続王手の千日手: 王手をかけ続けた側の反則負け
        /// </summary>
        public static void GameEnd_SenititeOte(int nWinner)
        {
            // The player who kept giving check loses: if that is 1P the winner is 1, otherwise 0,
            // with reason -4.
            GameEnd(MM_GetContinueOtePlayer_1P2P() == MM_TURN_1P2P.MM_TURN_1P ? 1 : 0, 0, -4);
        }

        /// <summary>
        /// 終局メッセージを閉じた後 (OnAnimEnd 12)
        /// </summary>
        public static void PostGameEnd()
        {
            // Rating, dojo and pair games each pass m_nEndResult to their own end handling. Other
            // games return to the board with BGM and keys enabled.
            if (Global.IsRatingMode())
                OnGameEnd_Rating(m_nEndResult);
            else if (Global.IsDojoMode())
                OnGameEnd_Dojo(m_nEndResult);
            else if (Global.IsPairMode())
                OnGameEnd_Pair(m_nEndResult);
            else
            {
                PlayBGM_ByState(true);
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
                GameRes.g_GameRes.EnableKey(true);
            }
        }

        /// <summary>
        /// 終局の確認 (1007) に答えた後: 入力を終えて再生に移る
        /// </summary>
        public static void OnGameEnd1()
        {
            InputEndProc();
            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
        }

        public static void OnGameStop(bool bSave, bool bShowMessage)
        {
            // Same shutdown as GameEnd, but without writing a result. With bSave set, the game
            // state is prepared for saving afterwards.
            KillTimer(TimeReplay.None);
            ReleaseKoma();
            SS_SetStatus((int)SS_STATUS.SS_STOP, -1, 1);
            if (bSave)
                PreSaveGameState();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }

        /// <summary>
        /// 投了: COM 戦では人 (1P)、人同士では手番側の負け
        /// </summary>
        public static void OnToryo()
        {
            // Against the computer, 1P loses by resigning even on the computer's turn; between
            // humans, the side to move loses.
            bool b1PLoses = Global.IsCpuGame() || MM_GetTurn_1P2P() == MM_TURN_1P2P.MM_TURN_1P;
            GameEnd(b1PLoses ? 1 : 0, 0, -1);
        }

        /// <summary>
        /// メニューの「盤面回転」: 回した向きを以後も保つ
        /// </summary>
        public static void OnMenu_Rotate(bool bRotateForAI)
        {
            OnRotateBoard();
            m_bRotateable = 0;
            m_nUserRotateDownPlayNo = GetBottomPlayer().GetInfo().m_nPlayerNum;
            UpdatePlayerIcon();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }

        /// <summary>
        /// 対局中に設定画面で決定したとき: 盤の表示、背景、BGM を新しい設定にする
        /// </summary>
        public static void OnMenu_Option()
        {
            UpdateBoardOption();
            if (Global.g_optionSetInfo.GetBgType() != m_nBackupBgType)
            {
                // A background type of 0, or any change made in dojo mode, keeps the current
                // m_nBgType but still reloads it.
                m_nBgType = Global.g_optionSetInfo.GetBgType() > 0 && !Global.IsDojoMode() ? Global.g_optionSetInfo.GetBgType() : m_nBgType;
                UpdateBackground();
            }
            if (Global.g_optionSetInfo.GetBgmType() != m_nBackupBgmType)
            {
                // A BGM type of 0 keeps the current m_nBgmType, but the music is still restarted
                // for the current state.
                m_nBgmType = Global.g_optionSetInfo.GetBgmType() > 0 ? Global.g_optionSetInfo.GetBgmType() : m_nBgmType;
                PlayBGM_ByState(true);
            }
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }

        public static void MenuOptionBackup()
        {
            m_nBackupBgType = Global.g_optionSetInfo.GetBgType();
            m_nBackupBgmType = Global.g_optionSetInfo.GetBgmType();
        }

        /// <summary>
        /// 棋譜入力の完了: 入力を止めて再生の状態にする
        /// </summary>
        public static void InputEndProc()
        {
            ReleaseKoma();
            SS_SetStatus((int)SS_STATUS.SS_STOP, -1, 1);
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            GameRes.g_GameRes.HideCursor();
        }
        #endregion
    }
}
