/*
 * Thin wrappers that pass status changes to the native engine and read the player name, pause
 * flags and modes for the rest of GameEngine. PostMessage is the hand-off between threads: both
 * the thinking thread and main-thread code use it, and the message field is written last.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// エンジンへの指示と状態の問い合わせ
    /// </summary>
    public partial class GameEngine
    {
        #region エンジン
        public static void SS_SetStatus(int nGameStatus, int nPlayMode, int nClear)
        {
            GameExtern.ShogiDXLib.DoSS_SetStatus(nGameStatus, nPlayMode, nClear);
        }

        /// <summary>
        /// MOVE のフィールド順に int[11]
        /// </summary>
        public static int[] MoveToArray(MOVE pMove)
        {
            // OnComThinkFunc reads an int[11] back in this same order, with mv[0] as the source
            // through mv[4] as the destination kind.
            return new int[] { pMove.nSrcPos, pMove.nDstPos, pMove.nNaru, pMove.nSrcKind, pMove.nDstKind, pMove.nTime,
                pMove.nProperty, pMove.nFrequency, pMove.nRating, pMove.nMode, pMove.byType };
        }

        /// <summary>
        /// 思考スレッドからも呼ばれるので、引数を先に置いてからメッセージを置く
        /// </summary>
        public static void PostMessage(EngineUserMessage msg, int wParam, int lParam)
        {
            GameRes.g_GameRes.wParam = wParam;
            GameRes.g_GameRes.lParam = lParam;
            m_eEngineUserMsg = msg;
        }

        public static bool IsKaisekiState()
        {
            // Any non-zero m_bKifuKaiseki counts as the analysis state.
            return m_bKifuKaiseki != 0;
        }

        public static string GetUserName()
        {
            return m_sysData.m_chPlayerName;
        }

        /// <summary>
        /// 中断データがあれば 1 (0 通常対局, 1/2 道場)
        /// </summary>
        public static int IsPauseData(int nKind)
        {
            return m_sysData.m_bPauseData[nKind];
        }

        /// <summary>
        /// 道場とペア以外の特別な対局 (レーティング、教室、詰将棋、手筋)
        /// </summary>
        public static bool IsExGameMode()
        {
            return Global.IsRatingMode() || Global.IsSchoolMode() || Global.IsTumeMode() || Global.IsTesujiMode();
        }
        #endregion
    }
}
