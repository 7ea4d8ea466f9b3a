/*
 * Engine actions behind hint, take-back (mata), kifu analysis, opening and candidate arrows, the
 * saved kifu list and move arrows. Results travel through PostMessage. OnHint thinks synchronously
 * and posts WM_RECV_HINT, and OnRecvHint reads and draws the hint move. Analysis runs on a
 * background thread in OnThreadFunc, which polls the shared m_eEngineUserMsg for WM_STARTTHINK.
 * OnRecvSituation records each result, steps the replay and requests the next round, until the
 * kifu ends and OnKaisekiEnd stops and joins the thread. Moves from the native library arrive as
 * 11-int arrays, which ArrayToMove converts.
 */
using System.Threading;
using UnityEngine;
using GameExtern;

namespace Game
{
    /// <summary>
    /// ヒント・待った・棋譜解析
    /// </summary>
    public partial class GameEngine
    {
        /// <summary>
        /// Labels put in front of the value in the kifu list, e.g. "好手 120".
        /// </summary>
        private const string SZ_GOOD_MOVE = "好手";
        private const string SZ_BAD_MOVE = "悪手";

        #region ヒント
        /// <summary>
        /// 人の手番で次の一手を読む (同期)。結果は WM_RECV_HINT で盤に出す
        /// </summary>
        public static void OnHint()
        {
            // Returns unless the engine reports status 2 (SS_STATUS.SS_PLAY) and player 0 is to
            // move.
            int nPlayMode = 0;
            if (ShogiDXLib.DoSS_GetStatus(ref nPlayMode) != 2 || ShogiDXLib.DoSS_GetCurrentPlayer() != 0)
                return;
            // Every write to m_thinkType in these handlers is made under m_lockThink.
            lock (m_lockThink)
            {
                m_thinkType = THINK_TYPE.THINK_HINT;
            }
            m_bNoHint = 0;
            m_bHintUse = 1;
            // DoSS_ThinkHint blocks inside this call, so buttons and keys are turned off before it
            // runs.
            ControlButton_Root.Instance.DeactivateButtons();
            GameRes.g_GameRes.EnableKey(false);
            InitDrawHintMoves();
            // The return value of DoSS_ThinkHint is sent as the first message parameter.
            PostMessage(EngineUserMessage.WM_RECV_HINT, ShogiDXLib.DoSS_ThinkHint(), 0);
        }

        public static void OnRecvHint()
        {
            lock (m_lockThink)
            {
                m_thinkType = THINK_TYPE.THINK_NONE;
            }
            // The 11 slots match the layout that ArrayToMove reads.
            int[] pMove = new int[11];
            ShogiDXLib.DoGetHintMove(0, pMove);
            ArrayToMove(pMove, m_HintMoves[0]);
            // Only the first hint is drawn, as a blue arrow (0x0080FF).
            DrawMoveArrow(m_HintMoves[0], new Color32(0x00, 0x80, 0xFF, 0xFF));
        }
        #endregion

        #region 待った
        /// <summary>
        /// 対局中、人の手番で最後の手を戻す。CPU 戦は相手の手と自分の手の二手
        /// </summary>
        public static void onMataBtnClicked()
        {
            int nPlayMode = 0;
            // In a CPU game outside kifu input, two plies are taken back (the CPU's reply and the
            // user's own move); otherwise one. For example, a CPU game at position 1 needs 2 and
            // is refused.
            int nMata = (Global.IsCpuGame() && !Global.IsKifuInput()) ? 2 : 1;
            // Also refused while a piece is picked up.
            if (ShogiDXLib.DoSS_GetStatus(ref nPlayMode) != 2 || ShogiDXLib.DoSS_GetCurrentPlayer() != 0
                || IsKomaPickked() != 0 || ShogiDXLib.DoSS_GetCurrentPos(0) < nMata)
                return;
            m_bNoMata = 0;
            ShogiDXLib.DoSS_Mata(nMata);
            // The position is read again after the take-back. The kifu list is cut there, the hint
            // arrows are cleared and the kifu cursor is moved before the turn changes.
            int nPos = ShogiDXLib.DoSS_GetCurrentPos(0);
            DeleteKifuList(nPos);
            InitDrawHintMoves();
            SetKifuPos(nPos);
            ChangeTurn();
        }
        #endregion

        #region 解析
        /// <summary>
        /// 解析スレッド: WM_STARTTHINK ごとに今の局面の形勢と最善・最悪手を読み、WM_RECV_SITUATION で返す
        /// </summary>
        public static void OnThreadFunc()
        {
            // A background thread does not keep the process alive on exit.
            Thread.CurrentThread.IsBackground = true;
            // OnKaisekiEnd clears this state before joining, so the loop ends after its current
            // round.
            while (IsKaisekiState())
            {
                if (m_eEngineUserMsg != EngineUserMessage.WM_STARTTHINK)
                {
                    // Polls every 5 ms. The message field is shared with the main thread and read
                    // here without a lock.
                    Thread.Sleep(5);
                    continue;
                }
                // Marks a round in progress. If another value replaces it during the think, the
                // result at 237 is dropped.
                m_eEngineUserMsg = EngineUserMessage.WM_START_SITUATION;
                PLAY_SETTING settings = new PLAY_SETTING();
                ShogiDXLib.DoSS_GetPlayInfo(settings);
                // The assessment is read at the level stored in nDownLevel of the current play
                // settings.
                int nValue = ShogiDXLib.DoSS_GetSituation(settings.nDownLevel);
                // Computes the best and worst moves, which OnRecvSituation later reads with
                // DoSS_GetBestWorstMoves.
                ShogiDXLib.DoSS_ThinkBestWorst();
                if (m_eEngineUserMsg == EngineUserMessage.WM_START_SITUATION)
                    PostMessage(EngineUserMessage.WM_RECV_SITUATION, nValue, 0);
            }
        }

        /// <summary>
        /// g_nKifuCurNumber 手目の形勢 (先手から見た値) と好手・悪手を棋譜一覧に書き、次の手へ進める
        /// </summary>
        public static void OnRecvSituation(int nParam)
        {
            if (!IsKaisekiState())
                return;
            // m_BestWorstMoves still holds the moves found for the previous position, because they
            // are refreshed only further down. The move that reached nPos is therefore graded
            // against the choices available before it.
            int nPos = g_nKifuCurNumber;
            string szProp = "";
            int nProp = 0;
            // No grade at position 0, or when no best move is stored (nDstPos 0).
            if (nPos > 0 && m_BestWorstMoves[0].nDstPos != 0)
            {
                MOVE move = new MOVE();
                ShogiDXLib.DoSS_GetLastMove(move, 0);
                if (IsSameArrowMove(move, m_BestWorstMoves[0]))
                {
                    szProp = SZ_GOOD_MOVE;
                    nProp = 1;
                }
                else if (IsSameArrowMove(move, m_BestWorstMoves[2]))
                {
                    szProp = SZ_BAD_MOVE;
                    nProp = 2;
                }
            }
            // For example, a good move at 120 gives "好手 120", and an ungraded move gives "120".
            szProp = (szProp.Length == 0) ? nParam.ToString() : szProp + " " + nParam;
            UpdateMoveString(nPos, szProp, nProp, m_MoveArray[nPos].szBranch, nParam.ToString(), nParam);
            m_moveKaiSeki.nValue = nParam;

            int[][] pMoves = { new int[11], new int[11], new int[11] };
            ShogiDXLib.DoSS_GetBestWorstMoves(pMoves[0], pMoves[1], pMoves[2]);
            for (int i = 0; i < 3; i++)
                ArrayToMove(pMoves[i], m_BestWorstMoves[i]);

            AnalysisGraph.Instance.DrawGraph();
            // The graph window starts at 0 below position 10. From there it starts at nPos - 8, so
            // the selected row stays at 8: position 15 gives indexPos 7 and the horizontal line at
            // 8.
            AnalysisGraph.Instance.indexPos = (nPos < 10) ? 0 : (nPos - 8);
            GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);
            AnalysisGraph.Instance.DrawSelectedVerticalLine(nPos);
            AnalysisGraph.Instance.DrawSelectedHorizontalLine((nPos < 10) ? nPos : 8);

            // For example, with a kifu size of 80, position 80 is written and then analysis ends.
            // Otherwise the replay moves one ply forward and the next round is requested.
            if (nPos >= ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_ONLY))
            {
                OnKaisekiEnd();
                return;
            }
            g_nKifuCurNumber = nPos + 1;
            SetKifuPos(MoveReplay_Rel(1));
            PostMessage(EngineUserMessage.WM_STARTTHINK, 0, 0);
        }

        /// <summary>
        /// 解析を終え、スレッドの終わりを待って対局設定と状態を戻す
        /// </summary>
        public static void OnKaisekiEnd()
        {
            // The state is cleared before Join, so the thread loop can see it and finish. Nulling
            // _thread makes a second call skip the join.
            SetKaisekiState(false);
            KaisekiEndStatus();
            if (_thread != null)
            {
                _thread.Join();
                _thread = null;
            }
            InitBestWorstMoves();
            // Restores the play settings kept in g_nSavePlaySetting.
            ShogiDXLib.DoSS_SetPlayInfo(g_nSavePlaySetting, 0);
            SS_SetStatus(1, -1, 1);
            AnalysisGraph.Instance.DrawGraph();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
        }
        #endregion

        #region 定跡・候補手
        /// <summary>
        /// Only entry 0 of m_DrawJongjokMoves is filled here. OnShowCandiEnd draws every entry, and
        /// DrawMoveArrow skips those with nDstPos 0.
        /// </summary>
        public static void OnShowJongjokProc()
        {
            int[] pMove = new int[11];
            ShogiDXLib.DoSS_JongJok_GetCandis(pMove);
            ArrayToMove(pMove, m_DrawJongjokMoves[0]);
            PostMessage(EngineUserMessage.WM_SHOWJONGJOK_END, 0, 0);
        }

        /// <summary>
        /// 0: 定跡手、1: 最善・中善・最悪手を矢印で出す
        /// </summary>
        public static void OnShowCandiEnd(int nParam)
        {
            lock (m_lockThink)
            {
                m_thinkType = THINK_TYPE.THINK_NONE;
            }
            MOVE[] pMoves = (nParam == 0) ? m_DrawJongjokMoves : m_BestWorstMoves;
            // With the opening display off, nothing is drawn, but m_thinkType has already been
            // reset.
            if (nParam == 0 && m_bShowJongjok == 0)
                return;
            for (int i = 0; i < pMoves.Length; i++)
                DrawMoveArrow(pMoves[i], GameRes.g_GameRes.jongjokColors[i]);
        }
        #endregion

        #region 棋譜一覧
        /// <summary>
        /// nPos 手目より後の保存用の棋譜一覧を消す
        /// </summary>
        public static void ResetMoveItemPtr(int nPos)
        {
            // Entries up to and including nPos are kept, so nPos 10 resets index 11 onward. This
            // is the saved kifu's array, a different one from the static m_MoveArray that
            // OnRecvSituation reads szBranch from.
            MOVE_ITEM[] pItems = m_pKifuData.m_MoveArray;
            for (int i = nPos + 1; i < pItems.Length; i++)
                pItems[i] = new MOVE_ITEM();
        }

        public static void GetMoveItemPtr(ref MOVE_ITEM[] pMoveArray)
        {
            // Hands out the array reference itself, so changes through it reach the saved kifu.
            pMoveArray = m_pKifuData.m_MoveArray;
        }
        #endregion

        #region 矢印
        public static Vector3 GetMoveStartPoint(MOVE pMove)
        {
            // The start is looked up by source position and kind, while the end at 363 uses the
            // destination only.
            return KomaBoard.getObject(pMove.nSrcPos, pMove.nSrcKind).vPos;
        }

        public static Vector3 GetMoveEndPoint(MOVE pMove)
        {
            return KomaBoard.getObject(pMove.nDstPos).vPos;
        }

        /// <summary>
        /// 表示向きの手を矢印で盤に出す。手がなければ何もしない
        /// </summary>
        public static void DrawMoveArrow(MOVE pMove, Color32 color)
        {
            // nDstPos 0 marks an empty move. Arrows are also skipped when either board cell is not
            // found.
            if (pMove.nDstPos == 0)
                return;
            KomaBoard start = KomaBoard.getObject(pMove.nSrcPos, pMove.nSrcKind);
            KomaBoard end = KomaBoard.getObject(pMove.nDstPos);
            if (start != null && end != null)
                GameRes.g_GameRes.DrawArrow(start, end, color);
        }

        /// <summary>
        /// pArray needs at least 11 entries. The last one is cut down to a byte.
        /// </summary>
        private static void ArrayToMove(int[] pArray, MOVE pMove)
        {
            pMove.nSrcPos = pArray[0];
            pMove.nDstPos = pArray[1];
            pMove.nNaru = pArray[2];
            pMove.nSrcKind = pArray[3];
            pMove.nDstKind = pArray[4];
            pMove.nTime = pArray[5];
            pMove.nProperty = pArray[6];
            pMove.nFrequency = pArray[7];
            pMove.nRating = pArray[8];
            pMove.nMode = pArray[9];
            pMove.byType = (byte)pArray[10];
        }
        #endregion
    }
}
