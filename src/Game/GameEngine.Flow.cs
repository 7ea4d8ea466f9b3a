using System;
using System.Collections;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 対局の流れ。未実装のものは担当の issue 番号を投げる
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

        #region 対局 (#6)
        public static void Start() { throw new NotImplementedException("#6"); }
        public static void ChangeTurn() { throw new NotImplementedException("#6"); }
        public static void OnChangeTurn() { throw new NotImplementedException("#6"); }
        public static void ProcHumanMove() { throw new NotImplementedException("#6"); }
        public static void ProcHumanMove1(MOVE pMove) { throw new NotImplementedException("#6"); }
        public static void ProcHumanMove2(MOVE pMove) { throw new NotImplementedException("#6"); }
        public static void ProcComputerMove2(int nRetCode, MM_TURN_1P2P curTurn) { throw new NotImplementedException("#6"); }
        public static void OnRecvMove(int nParam) { throw new NotImplementedException("#6"); }
        public static void PlaceMove(PLACE_TYPE placeMethod, MOVE pMove, bool bAnim) { throw new NotImplementedException("#6"); }
        public static IEnumerator MoveKomaAniForReplay(MOVE pMove, PLACE_TYPE placeMethod, int bBlock, int bKomaAnim) { throw new NotImplementedException("#6"); }
        public static void DrawArrows() { throw new NotImplementedException("#6"); }
        public static void UpdateBackground() { throw new NotImplementedException("#6"); }
        public static void SetBoardOption(BOARD_OPTION boardOption) { throw new NotImplementedException("#6"); }
        public static bool IsMustPlayBuza() { throw new NotImplementedException("#6"); }
        public static void SetMoveString(MOVE_ITEM[] pMoveArray) { throw new NotImplementedException("#6"); }
        public static void SetKifuDataTitle(string szTitle) { throw new NotImplementedException("#6"); }
        public static void SetContentInfo(string szInfo) { throw new NotImplementedException("#6"); }
        public static void AddGameResultToKifuList() { throw new NotImplementedException("#6"); }
        public static void StartTimer(TimeReplay nID) { throw new NotImplementedException("#6"); }
        public static void StartTimer_() { throw new NotImplementedException("#6"); }
        public static void KillTimer(TimeReplay nID) { throw new NotImplementedException("#6"); }
        public static void EndTimer(TimeReplay nID) { throw new NotImplementedException("#6"); }
        public static IEnumerator TimeCountProc() { throw new NotImplementedException("#6"); }
        public static void CalculateTimeOnPos(int nPos) { throw new NotImplementedException("#6"); }
        public static void GameEnd(int nWinner, int bTimeOut, int nReason) { throw new NotImplementedException("#6"); }
        public static void GameEnd_SenititeOte(int nWinner) { throw new NotImplementedException("#6"); }
        public static void PostGameEnd() { throw new NotImplementedException("#6"); }
        public static void OnGameEnd1() { throw new NotImplementedException("#6"); }
        public static void OnGameStop(bool bSave, bool bShowMessage) { throw new NotImplementedException("#6"); }
        public static void OnToryo() { throw new NotImplementedException("#6"); }
        public static void OnMenu_Rotate(bool bRotateForAI) { throw new NotImplementedException("#6"); }
        public static void OnMenu_Option() { throw new NotImplementedException("#6"); }
        public static void InputEndProc() { throw new NotImplementedException("#6"); }
        public static void MenuOptionBackup() { throw new NotImplementedException("#6"); }
        #endregion

        #region ヒント・待った・解析 (#7)
        public static void OnHint() { throw new NotImplementedException("#7"); }
        public static void OnRecvHint() { throw new NotImplementedException("#7"); }
        public static void onMataBtnClicked() { throw new NotImplementedException("#7"); }
        public static void OnThreadFunc() { throw new NotImplementedException("#7"); }
        public static void OnRecvSituation(int nParam) { throw new NotImplementedException("#7"); }
        public static void OnKaisekiEnd() { throw new NotImplementedException("#7"); }
        public static void OnShowCandiEnd(int nParam) { throw new NotImplementedException("#7"); }
        public static void OnShowJongjokProc() { throw new NotImplementedException("#7"); }
        public static void ResetMoveItemPtr(int nPos) { throw new NotImplementedException("#7"); }
        public static void GetMoveItemPtr(ref MOVE_ITEM[] pMoveArray) { throw new NotImplementedException("#7"); }
        public static Vector3 GetMoveStartPoint(MOVE pMove) { throw new NotImplementedException("#7"); }
        public static Vector3 GetMoveEndPoint(MOVE pMove) { throw new NotImplementedException("#7"); }
        #endregion

        #region 保存・読込・中断 (#8)
        public static void OnMenu_Save(string path) { throw new NotImplementedException("#8"); }
        public static void OnMenu_LoadKifu(string path) { throw new NotImplementedException("#8"); }
        public static void OnMenu_LoadKifuForReplay(string path) { throw new NotImplementedException("#8"); }
        public static void OnMenu_Pause() { throw new NotImplementedException("#8"); }
        public static int ImportPauseData(int nKind) { throw new NotImplementedException("#8"); }
        public static void ErasePauseData(int nKind) { throw new NotImplementedException("#8"); }
        #endregion

        #region 道場・ペア (#9)
        public static int GetDojoJosekiName(int nLevel, int nChara, bool bSente, ref string szJosekiFile, ref string szJosekiFile2, ref int nJosekiID, ref int nJosekiID2, ref int nRand, int nPrevRandID) { throw new NotImplementedException("#9"); }
        public static void OnPairFriendThink_InMyTurn() { throw new NotImplementedException("#9"); }
        #endregion
    }
}
