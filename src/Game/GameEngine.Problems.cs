/*
 * Builds problem file paths, loads tsume, tesuji and classroom problems into the engine, and finds
 * castle and strategy shapes on a board. Each shape table holds (file, rank, piece) triples seen
 * from the first player. HasShape mirrors them for the other side, GetShapes turns the matches
 * into a bit mask in table order, and the public type methods cast that mask to an enum.
 * ShowKakoiSenpo rebuilds the board from before the human's move and keeps only shapes that are
 * new after it.
 */
using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// 詰将棋・手筋・将棋教室の問題ファイルと、囲い・戦法の形の判定
    /// </summary>
    public partial class GameEngine
    {
        #region 問題ファイル
        /// <summary>
        /// StreamingAssets/Contents/data/tume/tume000.dat, tesuji/tesuji000.dat, room/room000.dat
        /// </summary>
        public static string GetProblemPath(string szKind, int nNo)
        {
            // D3 pads to three digits, so kind "tume" with nNo 7 gives ".../tume/tume007.dat".
            return Application.streamingAssetsPath + "/Contents/data/" + szKind + "/" + szKind + nNo.ToString("D3") + ".dat";
        }

        /// <summary>
        /// 詰将棋・手筋の局面をエンジンに置く。棋譜は空で、解答の手は返す
        /// </summary>
        public static MOVE_DATA[] SetTumiKifu(string fname)
        {
            LoadTumiKifu(fname);
            // The loaded moves are copied out as the answer. nMoves is then cleared, so the engine
            // saves the position with an empty record.
            MOVE_DATA[] answer = new MOVE_DATA[m_pKifuData.nMoves];
            Array.Copy(m_pKifuData.moveData, answer, answer.Length);
            m_pKifuData.nMoves = 0;
            Save_SS_Interface();
            return answer;
        }

        /// <summary>
        /// 教室の局面と手順をエンジンに置き、開始局面に戻す。手数を返す
        /// </summary>
        public static int SetRoomKifu(string fname)
        {
            LoadRoomKifu(fname);
            // The room flag is 1 only while Save_SS_Interface runs; the replay to 0 then goes back
            // to the start position.
            GameExtern.ShogiDXLib.DoSetRoomFlag(1);
            Save_SS_Interface();
            GameExtern.ShogiDXLib.DoSetRoomFlag(0);
            GameExtern.ShogiDXLib.DoSS_Replay(0);
            return m_pKifuData.nMoves;
        }

        /// <summary>
        /// 保存形式の一手 (標準の向き) を MOVE にする。nPlayer は指す側
        /// </summary>
        public static MOVE MoveFromData(MOVE_DATA data, int nPlayer)
        {
            MOVE move = new MOVE();
            move.byType = 1;
            move.nSrcPos = data.data[0];
            move.nDstPos = data.data[1];
            // Bit 0x10 of data[2] marks a promotion, stored as nNaru 8. The low four bits are the
            // piece kind, and MASK_GOTE is added unless the mover is SS_DOWN.
            move.nNaru = ((data.data[2] & 0x10) != 0) ? 8 : 0;
            move.nSrcKind = (data.data[2] & 0xF) | ((nPlayer == SS_DOWN) ? 0 : MASK_GOTE);
            return move;
        }
        #endregion

        #region 囲い・戦法の形
        // 先手から見た (筋, 段, 駒) の組。後手は盤を 180 度回して見る
        private static readonly int[][] g_kakoiShapes = {
            new int[] { 2,8,8, 3,8,4, 4,9,5 },              // 美濃囲い
            new int[] { 1,9,8, 1,8,2, 2,9,3, 2,8,4 },       // 穴熊
            new int[] { 9,9,8, 9,8,2, 8,9,3, 8,8,4 },       // 居飛車穴熊
            new int[] { 6,7,4, 5,7,4, 7,8,5 },              // 雁木
            new int[] { 8,7,8, 7,8,4, 6,9,5 },              // 天守閣美濃
            new int[] { 8,8,8, 7,7,4, 7,8,5, 6,7,5 },       // 矢倉
            new int[] { 7,8,8, 6,9,5, 5,8,5 },              // 船囲い
        };
        private static readonly int[][] g_senpoShapes = {
            new int[] { 5,8,7 },                            // 中飛車
            new int[] { 7,8,7 },                            // 三間飛車
            new int[] { 6,8,7 },                            // 四間飛車
            new int[] { 8,8,7 },                            // 向かい飛車
            new int[] { 2,8,7, 3,7,4 },                     // 超速３七銀 (相手が振り飛車の時)
            new int[] { 2,8,7, 2,6,4 },                     // 棒銀
            new int[] { 2,8,7, 2,5,1 },                     // 相懸かり (双方)
            new int[] { 3,4,7 },                            // 横歩取り
        };

        private static bool HasShape(int[] nBoard, int nSide, int[] shape)
        {
            for (int i = 0; i < shape.Length; i += 3)
            {
                // The board is 16 squares wide, indexed dan*16 + col. For the first Mino triple
                // (2,8,8), SS_DOWN gives dan 8, col 8, index 136; the other side gives dan 2, col
                // 2, index 34, with piece 8|MASK_GOTE. Every triple must match exactly.
                int nDan = (nSide == SS_DOWN) ? shape[i + 1] : 10 - shape[i + 1];
                int nCol = (nSide == SS_DOWN) ? 10 - shape[i] : shape[i];
                if (nBoard[nDan * 16 + nCol] != (shape[i + 2] | ((nSide == SS_DOWN) ? 0 : MASK_GOTE)))
                    return false;
            }
            return true;
        }

        private static int GetShapes(int[] nBoard, int nSide, int[][] shapes)
        {
            int nType = 0;
            for (int i = 0; i < shapes.Length; i++)
                if (HasShape(nBoard, nSide, shapes[i])) nType |= 1 << i;
            return nType;
        }

        /// <summary>
        /// nBoard は標準の向きの盤 (SS_GetBoardStatus)
        /// </summary>
        public static Global.KAKOI_TYPE SS_GetKakoiType(int[] nBoard, int nSide)
        {
            return (Global.KAKOI_TYPE)GetShapes(nBoard, nSide, g_kakoiShapes);
        }

        public static Global.SENPO_TYPE SS_GetSenpoType(int[] nBoard, int nSide)
        {
            int nType = GetShapes(nBoard, nSide, g_senpoShapes);
            // The other side is taken as 1 - nSide. Super-fast 3-7 silver stays only if the
            // opponent shows one of the first four (ranging rook) shapes. Aigakari stays only if
            // the opponent has it too.
            int nOther = GetShapes(nBoard, 1 - nSide, g_senpoShapes);
            if ((nOther & 15) == 0) nType &= ~(int)Global.SENPO_TYPE.SHAPE_SENPO_CHOSOKU_SANNANAGIN;
            if ((nOther & (int)Global.SENPO_TYPE.SHAPE_SENPO_AIGAKARI) == 0) nType &= ~(int)Global.SENPO_TYPE.SHAPE_SENPO_AIGAKARI;
            return (Global.SENPO_TYPE)nType;
        }

        /// <summary>
        /// 人が指したばかりの手 pMove (表示の向き、SS_PlayMove が駒を埋めたもの) で囲いか戦法が新しくできたら
        /// 履歴に付けて保存し、設定が有効ならその演出を出す。演出の終わりに GameKakoiSenpeAnim が
        /// ProcHumanMove2 で続けるので、演出を出した時は true
        /// </summary>
        public static bool ShowKakoiSenpo(MOVE pMove)
        {
            int[] nAfter = new int[256];
            GameExtern.ShogiDXLib.DoSS_GetBoardStatus(nAfter);
            int[] nBefore = (int[])nAfter.Clone();
            int nSrc = pMove.nSrcPos, nDst = pMove.nDstPos, nKind = pMove.nSrcKind, nCap = pMove.nDstKind;
            // On a rotated display, squares mirror by 170 - pos and the gote bit flips. A source
            // outside 1..254 is not a board square and is left as is.
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
                nDst = 170 - nDst;
                if (nSrc > 0 && nSrc < 255) nSrc = 170 - nSrc;
                nKind ^= MASK_GOTE;
                if (nCap != 0) nCap ^= MASK_GOTE;
            }
            // Undoes the move on the copy: the source gets the mover back, and the destination
            // gets the captured piece (0 if none).
            if (nSrc > 0 && nSrc < 255) nBefore[nSrc] = nKind;
            nBefore[nDst] = nCap;
            int nSide = (nKind >= MASK_GOTE) ? SS_UP : SS_DOWN;

            // Before 1 (Mino) and after 33 (Mino plus yagura) give 32, only the new yagura.
            Global.KAKOI_TYPE kakoi = SS_GetKakoiType(nAfter, nSide) & ~SS_GetKakoiType(nBefore, nSide);
            Global.SENPO_TYPE senpo = SS_GetSenpoType(nAfter, nSide) & ~SS_GetSenpoType(nBefore, nSide);
            int nKakoi = SS_GetKakoiIndex(kakoi);
            int nSenpo = SS_GetSenpoIndex(senpo);
            // An index of 0 means none; the history slots use index - 1.
            if (nKakoi == 0 && nSenpo == 0)
                return false;
            if (nKakoi != 0)
                Global.g_userInfo.SetKakoiHistory(nKakoi - 1, 1);
            if (nSenpo != 0)
                Global.g_userInfo.SetSenpoHistory(nSenpo - 1, 1);
            // History is saved even when the option hides the display.
            ShogiSaveData.g_shogiSaveData.SaveSysData();
            if (!Global.g_optionSetInfo.IsShowKakoiSenpo())
                return false;
            GameRes.g_GameRes.movePlayForHumanMove = pMove;
            PlayShowKakoiSenpo();
            // When both kinds form at once, the castle animation is the one shown.
            GameRes.g_GameRes.ShowKakoiSenpoAnim((nKakoi != 0) ? SS_GetKakoiAnimIndex(kakoi) : SS_GetSenpoAnimIndex(senpo));
            return true;
        }
        #endregion
    }
}
