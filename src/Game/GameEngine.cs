/*
 * Draws the shogi board, the piece stands and their overlays by swapping UITexture images, and
 * moves the selection cursor over squares and stand slots. Board state always comes from
 * ShogiDXLib.DoSS_GetBoard. DrawMainBoard hands it to DrawAllBoard, which repaints in a fixed
 * order: kiki marks, pieces and stands, cursor, picked piece, then last-move mark. A square is a
 * packed byte whose high and low nibbles each run 1..9, and every square's child 0 texture is
 * shared by kiki, movable-destination and last-move marks, so a later paint overwrites an earlier
 * one. PickKomaOnBoard fills m_byRoadPos and m_nRoadCnt through SearchMovablePos; DrawMovablePos0
 * paints those squares and DrawMovablePos1 clears them. The SelBox_* helpers step the cursor
 * through stand slots 1..7 (down stand) and 9..15 (up stand).
 */
using System;
using GameExtern;

namespace Game
{
    public partial class GameEngine
    {
        /// <summary>
        /// Light redraw for the room view: reads the board, paints the last-move mark, then
        /// refreshes pieces, with none of the kiki, cursor or picked-piece passes that DrawAllBoard
        /// adds.
        /// </summary>
        public static void DrawRoomBoard()
        {
            int[] nBoard;
            int[] nUpDai;
            int[] nDownDai;
            // The trailing 0 is passed the same way at every board read in this class.
            ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);
            GameEngine.DrawLastMove_Mark(m_boardOption.bShowLastMoveMark);
            GameEngine.DrawBoard_Dai(nBoard, nUpDai, nDownDai);
        }

        /// <summary>
        /// Puts the selection box on square (5, 9), parks the two stand cursors at slot 1 of the
        /// down stand and slot 9 of the up stand (the first slots accepted by SelBox_IsDaiPos),
        /// then blanks all square overlays and piece images.
        /// </summary>
        public static void ResetMainBoard()
        {
            GameEngine.m_ptSelBoxPos = GameEngine.GetXYFromPos(5, 9);
            GameEngine.m_ptDaiPos[1] = new UnityEngine.Vector2(9, 0);
            GameEngine.m_ptDaiPos[0] = new UnityEngine.Vector2(1, 0);
            GameEngine.ResetMoveablePos();

            // Children 0 and 1 of board_Root hold stand images; children 2..15 of each are set
            // transparent, so children 0 and 1 of each stand are left unchanged.
            for (int i = 2; i < 16; i++)
            {
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(0).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;
            }

            // Every child of board_Root child 2 is blanked here, the last one included.
            for (int i = 0; i < GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.childCount; i++)
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;

        }

        /// <summary>
        /// Same blanking as the end of ResetMainBoard, but the cursor, stand cursors and square
        /// overlays are left as they are.
        /// </summary>
        public static void ResetKoma()
        {
            for (int i = 2; i < 16; i++)
            {
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(0).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(1).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;
            }

            for (int i = 0; i < GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.childCount; i++)
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;

        }

        /// <summary>
        /// Turns the board images back on after a reset; the loop stops one short of childCount, so
        /// the last child of board_Root child 2 keeps its enabled state.
        /// </summary>
        public static void ShowMainBoard()
        {
            for (int i = 0; i < GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.childCount - 1; i++)
                (((UITexture)GameRes.g_GameRes.board_Root.transform.GetChild(2).gameObject.transform.GetChild(i).gameObject.GetComponent(typeof(UITexture)))).enabled = true;
        }

        /// <summary>
        /// Full repaint. The two stand arrays are kept in mUpDai and mDownDai after drawing so
        /// other code can read the last drawn hands without querying the library again.
        /// </summary>
        public static void DrawMainBoard()
        {
            int[] nBoard;
            int[] nUpDai;
            int[] nDownDai;
            ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);
            GameEngine.DrawAllBoard(nBoard, nUpDai, nDownDai);
            mUpDai = nUpDai;
            mDownDai = nDownDai;
        }

        /// <summary>
        /// Paint order matters: kiki marks go on each square's child 0 first, and the last-move
        /// mark, drawn at the end, overwrites its square's kiki mark.
        /// </summary>
        protected static void DrawAllBoard(int[] nBoard, int[] nUpDai, int[] nDownDai)
        {
            // Status 2 and 3 are the two values that allow the cursor to be drawn below; only
            // status 2 allows kiki marks.
            int nPM = ShogiDXLib.DoSS_GetStatus(ref nPlayMode);
            GameEngine.DrawBackGround();

            // The buffer is zeroed first so that, whenever kiki data is not fetched, DrawKikies
            // receives all zeros and blanks every square.
            for (int i = 0; i < GameEngine.DrawAllBoard_nKikiBoard.Length; i++)
                GameEngine.DrawAllBoard_nKikiBoard[i] = 0;
            // Kiki marks appear only while both the tr_Root and ts_Root windows are inactive.
            bool bShowingNormalWindow = !GameRes.g_GameRes.tr_Root.activeSelf && !GameRes.g_GameRes.ts_Root.activeSelf;
            if (nPM == 2 && Global.g_optionSetInfo.IsShowKiki() && bShowingNormalWindow)
            {
                int bRotate = 0;

                // With the global option on but the board option off, the zeroed buffer is drawn
                // unrotated, which clears all marks.
                if (m_boardOption.bShowKiki != 0)
                {
                    bRotate = ShogiDXLib.DoSS_IsRotated();
                    // The out parameter replaces the shared buffer with the library's array, so
                    // the next call zeroes that array instead.
                    ShogiDXLib.DoSS_GetKikiBoard(out GameEngine.DrawAllBoard_nKikiBoard);
                }

                GameEngine.DrawKikies(GameEngine.DrawAllBoard_nKikiBoard, bRotate);
            }
            else
                GameEngine.DrawKikies(GameEngine.DrawAllBoard_nKikiBoard, 0);

            GameEngine.DrawKomaExploision();
            GameEngine.DrawBoard_Dai(nBoard, nUpDai, nDownDai);
            GameRes.g_GameRes.HideCursor();

            // && binds tighter than ||, so the cursor shows in status 2 only when a human may
            // move, and in status 3 always.
            if (nPM == 2 && IsHumanControlable() != 0 || nPM == 3)
                GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);

            GameEngine.DrawPickedKoma();
            GameEngine.DrawLastMove_Mark(m_boardOption.bShowLastMoveMark);
        }

        protected static void DrawBackGround()
        {
            GameRes.g_GameRes.DrawBoardNum();
        }

        /// <summary>
        /// Does nothing unless a piece is held. Inside the board area the held piece is drawn on
        /// m_ptCurSelPos itself; outside it, that position is first converted by GetXYFromSelPos.
        /// </summary>
        protected static void DrawPickedKoma()
        {
            if (m_bPick == 0)
                return;

            if (m_bInBoardRect != 0)
                GameEngine.DrawPickKoma(GameEngine.m_byKomaPick, GameEngine.m_ptCurSelPos);
            else
                GameEngine.DrawMousePickKoma(GameEngine.m_byKomaPick, GameEngine.m_ptCurSelPos);
        }

        private static void DrawPickKoma(int nKoma, KomaBoard pt)
        {
            if (pt == null)
                return;

            KomaBoard boardSquare = pt;
            GameEngine.DrawKoma(nKoma, boardSquare);
        }

        /// <summary>
        /// nKoma is not read; the square draws itself through KomaBoard.Draw.
        /// </summary>
        protected static void DrawKoma(int nKoma, KomaBoard pt)
        {
            pt.Draw();
        }

        private static void DrawMousePickKoma(int nKoma, KomaBoard pt)
        {
            GameEngine.DrawKoma(nKoma, GameEngine.GetXYFromSelPos(pt));
        }

        /// <summary>
        /// Turns the cursor square 180 degrees. The name "b_YX" carries one digit per axis at index
        /// 2 and 3, and each digit d becomes 10 - d, so "b_37" becomes "b_73" and "b_55" stays in
        /// place. The ref argument is replaced with the KomaBoard of the mirrored square.
        /// </summary>
        public static void CursorPosRotate(ref KomaBoard ptCursor)
        {
            if (ptCursor == null)
                return;

            // Only one character is read per axis, so this relies on the 1..9 digit range of board
            // square names.
            int nY = 10 - int.Parse(ptCursor.gameObject.name.Substring(2, 1));
            int nX = 10 - int.Parse(ptCursor.gameObject.name.Substring(3, 1));

            if (GameRes.g_GameRes.boardObj.transform.Find("b_" + nY.ToString() + nX.ToString()).gameObject == null)
                return;

            UnityEngine.GameObject squareObj = GameRes.g_GameRes.boardObj.transform.Find("b_" + nY.ToString() + nX.ToString()).gameObject;

            if (squareObj == null)
                return;

            ptCursor = squareObj.GetComponent<KomaBoard>();
        }

        /// <summary>
        /// Same mirroring as CursorPosRotate, but the result goes to the selection box
        /// m_ptSelBoxPos and the argument is left untouched.
        /// </summary>
        public static void BoardPosRotate(KomaBoard pt)
        {
            if (pt == null)
                return;

            int nY = 10 - int.Parse(pt.gameObject.name.Substring(2, 1));
            int nX = 10 - int.Parse(pt.gameObject.name.Substring(3, 1));
            if (GameRes.g_GameRes.boardObj.transform.Find("b_" + nY.ToString() + nX.ToString()).gameObject == null)
                return;

            UnityEngine.GameObject squareObj = GameRes.g_GameRes.boardObj.transform.Find("b_" + nY.ToString() + nX.ToString()).gameObject;

            if (squareObj == null)
                return;

            GameEngine.m_ptSelBoxPos = squareObj.GetComponent<KomaBoard>();
        }

        /// <summary>
        /// Places one of the two cursor objects on the square; which one depends on the current
        /// 1P/2P turn.
        /// </summary>
        public static void DrawCellBox(KomaBoard pt)
        {
            if (pt == null)
                return;

            // In pair mode the cursor is drawn only on the human partner's turn.
            if (Global.IsPairMode() && GameEngine.MM_GetPairTurn() != GameEngine.MM_PAIR_TURN.ID_PAIR_TURN_HUMAN)
                return;

            UnityEngine.GameObject cursorObj;
            if (GameEngine.MM_GetTurn_1P2P() == 0)
                cursorObj = GameRes.g_GameRes.cursor2;
            else
                cursorObj = GameRes.g_GameRes.cursor1;

            // In a CPU game cursor1 is never activated here, though it is still moved below; any
            // other cursor is always activated.
            if (!Global.IsCpuGame() || !(cursorObj == GameRes.g_GameRes.cursor1))
                cursorObj.SetActive(true);

            cursorObj.transform.position = pt.transform.position;
            // After snapping to the square's world position, the cursor is nudged by (7, -6) in
            // local units.
            cursorObj.transform.localPosition = cursorObj.transform.localPosition + new UnityEngine.Vector3(7, -6, 0.0f);
        }

        /// <summary>
        /// Returns the absolute x and y distance between a move's start and end points; z is always
        /// 0.
        /// </summary>
        public static UnityEngine.Vector3 GetDistInMass(GameEngine.MOVE move)
        {
            UnityEngine.Vector3 moveStartPoint = GameEngine.GetMoveStartPoint(move);
            UnityEngine.Vector3 moveEndPoint = GameEngine.GetMoveEndPoint(move);
            return new UnityEngine.Vector3(Math.Abs(moveEndPoint.x - moveStartPoint.x), Math.Abs(moveEndPoint.y - moveStartPoint.y));
        }

        /// <summary>
        /// Only source square, destination square and source piece kind are compared, so two moves
        /// that differ in any other field still count as the same.
        /// </summary>
        public static bool IsSameArrowMove(GameEngine.MOVE move1, GameEngine.MOVE move2)
        {
            if (move1.nSrcPos == move2.nSrcPos && move1.nDstPos == move2.nDstPos && move1.nSrcKind == move2.nSrcKind)
                return true;

            return false;
        }

        /// <summary>
        /// Blanks the overlay (child 0) of every square. Positions run from 17 (0x11, square 1,1)
        /// to 153 (0x99, square 9,9); values with low nibble 0 or 10..15, such as 0x2A, are
        /// skipped.
        /// </summary>
        public static void ResetMoveablePos()
        {
            for (int nPos = 17; nPos <= 153; ++nPos)
            {
                // High nibble is y and low nibble is x, the same packing used by DrawKikies and
                // DrawLastMove_Mark.
                int y = nPos >> 4;
                int x = nPos & 15;

                if (x > 0 && x <= 9)
                    (GameEngine.GetXYFromPos(x, y).transform.GetChild(0).gameObject.transform.GetComponent(typeof(UITexture)) as UITexture).mainTexture = GameRes.g_GameRes.imgTrans;
            }
        }

        /// <summary>
        /// Walks the same 81 packed positions as ResetMoveablePos and passes each square's overlay
        /// with its kiki value; nKikiBoard is indexed by packed position, so it needs at least 154
        /// entries.
        /// </summary>
        private static void DrawKikies(int[] nKikiBoard, int bRotate)
        {
            for (int nPos = 17; nPos <= 153; ++nPos)
            {
                int nFile = nPos >> 4;
                int nRank = nPos & 15;

                if (nRank > 0 && nRank <= 9)
                    GameEngine.DrawKiki(GameEngine.GetXYFromPos(nRank, nFile).transform.GetChild(0).gameObject, nKikiBoard[nPos], bRotate);
            }
        }

        /// <summary>
        /// nKiki packs two attacker counts: bits 4..7 in nCount1 and bits 0..3 in nCount2, so 0x32
        /// gives 3 and 2. bRotate is not read here.
        /// </summary>
        public static void DrawKiki(UnityEngine.GameObject kikiObj, int nKiki, int bRotate)
        {
            int nCount1 = nKiki >> 4 & 15;
            int nCount2 = nKiki & 15;
            GameEngine.PLAY_SETTING playSetting = new GameEngine.PLAY_SETTING();
            ShogiDXLib.DoSS_GetPlayInfo(playSetting);

            // A square with no attackers on either side is blanked.
            if (nCount1 == 0 && nCount2 == 0)
            {
                (kikiObj.transform.GetComponent(typeof(UITexture)) as UITexture).mainTexture = GameRes.g_GameRes.imgTrans;
                return;
            }

            // Outside pair mode, when both nDownPlayer and nUpPlayer are 1, marks are hidden.
            if (!Global.IsPairMode() && playSetting.nDownPlayer == 1 && playSetting.nUpPlayer == 1)
                (kikiObj.transform.GetComponent(typeof(UITexture)) as UITexture).mainTexture = GameRes.g_GameRes.imgTrans;
            else
            {
                GameEngine.SHOGI_PLAYER_INFO shogiPlayerInfo = GameEngine.MM_Get1stPlayer();

                // The counts are swapped so that nCount1 belongs to the side chosen by the first
                // player's sente/gote flag: with nTeaiHatu 0 they swap when m_nSenGoTe is 1,
                // otherwise when it is 0.
                if (playSetting.nTeaiHatu == 0)
                {
                    if (shogiPlayerInfo.m_nSenGoTe == 1)
                    {
                        int nTemp = nCount1;
                        nCount1 = nCount2;
                        nCount2 = nTemp;
                    }
                }
                else if (shogiPlayerInfo.m_nSenGoTe == 0)
                {
                    int nTemp = nCount1;
                    nCount1 = nCount2;
                    nCount2 = nTemp;
                }

                if (nCount2 == 0 && nCount1 == 0)
                    (kikiObj.transform.GetComponent(typeof(UITexture)) as UITexture).mainTexture = GameRes.g_GameRes.imgTrans;
                else
                {
                    int nMark = 0;
                    // Integer percentage of nCount1 over both counts; 3 against 2 gives 300 / 5 =
                    // 60, and 1 against 2 gives 33. The check above keeps the divisor from being
                    // 0.
                    int nShare = nCount1 * 100 / (nCount1 + nCount2);

                    // Buckets, by share: 100 gives mark 0, 71..99 gives 1, 51..70 gives 2, exactly
                    // 50 gives 3, 30..49 gives 4, 1..29 gives 5, 0 gives 6. So 60 picks mark 2 and
                    // 33 picks mark 4.
                    if (nShare == 100)
                        nMark = 0;
                    else if (nShare > 70)
                        nMark = 1;
                    else if (nShare > 50)
                        nMark = 2;
                    else if (nShare == 50)
                        nMark = 3;
                    else if (nShare >= 30)
                        nMark = 4;
                    else if (nShare >= 1)
                        nMark = 5;
                    else
                        nMark = 6;

                    // Kiki mode 0 blanks the square even when counts exist; any other mode shows
                    // the mark texture and re-enables it.
                    if (Global.g_nKiKiMode == 0)
                        (kikiObj.transform.GetComponent(typeof(UITexture)) as UITexture).mainTexture = GameRes.g_GameRes.imgTrans;
                    else
                    {
                        (kikiObj.transform.GetComponent(typeof(UITexture)) as UITexture).mainTexture = GameRes.g_GameRes.imgpKikiMark[nMark];
                        (kikiObj.transform.GetComponent(typeof(UITexture)) as UITexture).enabled = true;
                    }
                }
            }
        }

        public static int IsKomaPickked()
        {
            return m_bPick;
        }

        /// <summary>
        /// Reads the last move into the shared DrawLastMove_Mark_move field, which is overwritten
        /// even when nothing gets drawn.
        /// </summary>
        public static void DrawLastMove_Mark(int bDrawLastMoveMark)
        {
            GameEngine.DrawLastMove_Mark_move = new GameEngine.MOVE();
            ShogiDXLib.DoSS_GetLastMove(GameEngine.DrawLastMove_Mark_move, 0);
            // Same nibble packing as the board loops: y high, x low.
            int y = GameEngine.DrawLastMove_Mark_move.nDstPos >> 4;
            int x = GameEngine.DrawLastMove_Mark_move.nDstPos & 15;

            // A destination outside 1..9 on either axis draws nothing; a move with nDstPos 0 gives
            // x 0 and stops here.
            if (x <= 0 || x > 9)
                return;

            if (y <= 0 || y > 9)
                return;

            if (bDrawLastMoveMark != 0)
                GameEngine.DrawLastMark(GameEngine.DrawLastMove_Mark_move.nDstPos);
        }

        /// <summary>
        /// Uses image 1 of imgpMoveMark; movable destinations use image 0, so the two marks stay
        /// distinct.
        /// </summary>
        protected static void DrawLastMark(int nPos)
        {
            UnityEngine.Component xyFromPos = GameEngine.GetXYFromPos(nPos);
            (((UITexture)xyFromPos.transform.GetChild(0).GetComponent(typeof(UITexture)))).enabled = true;
            (((UITexture)xyFromPos.transform.GetChild(0).GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgpMoveMark[1];
        }

        /// <summary>
        /// Destination marks are drawn only while a piece is held.
        /// </summary>
        protected static void DrawMovablePos()
        {
            if (m_bPick == 0)
                return;

            GameEngine.DrawMovablePos0();
        }

        /// <summary>
        /// Paints the first m_nRoadCnt entries of m_byRoadPos; entries past that count are stale
        /// and are ignored.
        /// </summary>
        protected static void DrawMovablePos0()
        {
            for (int index = 0; index < m_nRoadCnt; ++index)
            {
                UnityEngine.Component xyFromPos = GameEngine.GetXYFromPos(GameEngine.m_byRoadPos[index]);
                (((UITexture)xyFromPos.transform.GetChild(0).GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgpMoveMark[0];
                (((UITexture)xyFromPos.transform.GetChild(0).GetComponent(typeof(UITexture)))).enabled = true;
            }
        }

        /// <summary>
        /// Undoes DrawMovablePos0 and the source highlight made by PickKomaOnBoard: the textures go
        /// transparent but stay enabled, so a later kiki or mark paint shows at once.
        /// </summary>
        public static void DrawMovablePos1()
        {
            for (int index = 0; index < m_nRoadCnt; ++index)
            {
                UnityEngine.Component xyFromPos = GameEngine.GetXYFromPos(GameEngine.m_byRoadPos[index]);
                (((UITexture)xyFromPos.transform.GetChild(0).GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;
                (((UITexture)xyFromPos.transform.GetChild(0).GetComponent(typeof(UITexture)))).enabled = true;
            }

            // m_LastClicked is set only by PickKomaOnBoard, so before any pick there is no source
            // highlight to clear.
            if (m_LastClicked == null)
                return;

            if (GameEngine.m_LastClicked.transform.childCount != 0)
                (((UITexture)GameEngine.m_LastClicked.transform.GetChild(0).GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgTrans;
        }

        /// <summary>
        /// Tries every board square as a destination for the held piece and writes each accepted
        /// square into pbyMovePos, counting them in pnMoves. At most 81 squares qualify, so
        /// pbyMovePos needs room for 81.
        /// </summary>
        private static void SearchMovablePos(int nPos, ref int pnMoves, byte[] pbyMovePos)
        {
            // The count is reset first because it is incremented straight into the caller's field.
            pnMoves = 0;

            int[] nBoard;
            int[] nUpDai;
            int[] nDownDai;
            ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);

            int nKind = m_byKomaPick;

            for (int nDstPos = 17; nDstPos < 170; ++nDstPos)
            {
                // Keeps only packed values whose two nibbles are both 1..9, the same 81 squares as
                // the other loops; the loop bound of 170 adds no squares.
                if ((nDstPos >> 4 & 15) != 0 && (nDstPos >> 4 & 15) <= 9 && ((nDstPos & 15) != 0 && (nDstPos & 15) <= 9))
                {
                    // A source of 0..7 is taken as a stand piece: the value becomes the kind and
                    // the source becomes 255. Since 255 is above 7 and its low nibble is 15, this
                    // conversion runs only on the first square checked.
                    if (nPos <= 7)
                    {
                        nKind = nPos;
                        nPos = 255;
                    }
                    else if ((nPos & 15) == 0)
                    {
                        // A source whose low nibble is 0 is the other stand; nPos / 15 equals the
                        // high nibble for 16..224, so 48 yields kind MASK_GOTE + 3 and source 255.
                        nKind = GameEngine.MASK_GOTE + nPos / 15;
                        nPos = 255;
                    }

                    int nRet = ShogiDXLib.DoSS_CheckMoveable(nBoard, nUpDai, nDownDai, nPos, nDstPos, nKind);

                    // Results 0, 1 and 2 count as movable; any other result leaves the square out.
                    switch (nRet)
                    {
                        case 0:
                        case 2:
                        case 1:
                            pbyMovePos[pnMoves] = (byte)nDstPos;
                            ++pnMoves;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles a pick on the board: locks the buttons, works out where the held piece may go,
        /// and marks the source and destinations.
        /// </summary>
        private static void PickKomaOnBoard(int nBoardType)
        {
            GameRes.g_GameRes.SetCancelKomaObj(true);
            ControlButton_Root.Instance.DeactivateButtons(false);
            int[] nBoard;
            int[] nUpDai;
            int[] nDownDai;
            ShogiDXLib.DoSS_GetBoard(out nBoard, out nUpDai, out nDownDai, 0);
            int nPM = ShogiDXLib.DoSS_GetStatus(ref nPlayMode);

            if (m_byKomaPick == 0)
            {
                GameEngine.m_bPick = 0;
            }
            else
            {
                KomaBoard source = GameEngine.m_ptSource;
                int vIndex = source.vIndex;
                // Fills the shared m_nRoadCnt and m_byRoadPos from the picked square's vIndex;
                // DrawMovablePos0 and DrawMovablePos1 later read the same pair.
                GameEngine.SearchMovablePos(vIndex, ref GameEngine.m_nRoadCnt, GameEngine.m_byRoadPos);

                // The full repaint must come before the marks below, because DrawAllBoard rewrites
                // every square's child 0 overlay with kiki and last-move images.
                if (nPM == 2 && m_boardOption.bShowMovablePos != 0)
                {
                    GameEngine.DrawMainBoard();
                    for (int index = 0; index < m_nRoadCnt; ++index)
                        GameEngine.DrawAloneKoma(GameEngine.m_byRoadPos[index], (byte)nBoard[GameEngine.m_byRoadPos[index]], 2, 1);
                }

                // Type 2 and 3 store the first destination's vPos in m_ptBackBoardPos_, reading
                // entry 0 of the array whatever m_nRoadCnt is; type 4 and any other value do
                // nothing here.
                switch (nBoardType)
                {
                    case 1:
                        GameEngine.DrawAloneKoma((byte)vIndex, 0, 0, 1);
                        break;
                    case 2:
                    case 3:
                        if (m_byRoadPos.Length != 0)
                            GameEngine.m_ptBackBoardPos_ = GameEngine.GetXYFromPos(GameEngine.m_byRoadPos[0]).vPos;
                        break;
                    case 4:
                        break;
                }

                // The source square gets move-mark image 1 and is kept in m_LastClicked so that
                // DrawMovablePos1 can clear it later.
                if (nPM == 2 && m_boardOption.bShowMovablePos != 0)
                {
                    if (source.gameObject.transform.childCount != 0)
                    {
                        GameEngine.m_LastClicked = source;
                        (((UITexture)source.transform.GetChild(0).GetComponent(typeof(UITexture)))).mainTexture = GameRes.g_GameRes.imgpMoveMark[1];
                        (((UITexture)source.transform.GetChild(0).GetComponent(typeof(UITexture)))).enabled = true;
                    }
                    GameEngine.DrawMovablePos();
                }

                // Same cursor rule as DrawAllBoard, drawn last so it sits over the fresh marks.
                if (nPM == 2 && GameEngine.IsHumanControlable() != 0 || nPM == 3)
                    GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);
            }
        }

        private static void DrawAloneKoma(byte nPos, byte byKoma, int nBackKoma, int bVisible)
        {
        }

        protected static void DrawKomaExploision()
        {
        }

        /// <summary>
        /// The board and stand arrays are not read here; KomaBoard.UpdateAllBoard refreshes all
        /// pieces by itself.
        /// </summary>
        protected static void DrawBoard_Dai(int[] nBoard, int[] nUpDai, int[] nDownDai)
        {
            KomaBoard.UpdateAllBoard();
        }

        /// <summary>
        /// DrawAllBoard and PickKomaOnBoard place the cursor at this square when they run.
        /// </summary>
        public static void SetCursorPos(KomaBoard pt)
        {
            GameEngine.m_ptSelBoxPos = pt;
        }

        public static KomaBoard GetCursorPos()
        {
            return GameEngine.m_ptSelBoxPos;
        }

        /// <summary>
        /// True when pPos is on the stand row (y exactly 0) and its truncated x lies in the slot
        /// range for nWhere.
        /// </summary>
        public static bool SelBox_IsDaiPos(int nWhere, UnityEngine.Vector2 pPos)
        {
            int nX = (int)pPos.x;
            // Any non-zero y, even a fraction, is a board position, not a stand slot.
            if (pPos.y != 0.0)
                return false;

            int nMin;
            int nMax;
            nMin = nMax = 0;

            // Ranges: 0 is the down stand 1..7, 1 is the up stand 9..15 (DOWNDAI_POS and UPDAI_POS
            // results), and 2 is 17..24. Any other nWhere leaves both bounds 0, so only x 0
            // passes.
            switch (nWhere)
            {
                case 0:
                    nMin = 1;
                    nMax = 7;
                    break;
                case 1:
                    nMin = 9;
                    nMax = 15;
                    break;
                case 2:
                    nMin = 17;
                    nMax = 24;
                    break;
            }

            if (nMin > nX || nX > nMax)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the board column the cursor jumps to when it leaves a stand, or 0 to stay.
        /// Direction 2 and 3 always return 0.
        /// </summary>
        public static int SelBox_MoveDaiToBoard(int nWhere, int nKind, int nDriect)
        {
            int nBoardX = 0;
            int nDirect = nDriect;

            // In direction 0, kinds 3, 5, 7 leave the down stand for column 9, and kinds 1, 4, 6
            // leave the up stand. Direction 1 swaps those kind sets and targets column 1. For
            // example, down stand, kind 5: direction 0 gives 9, direction 1 gives 0.
            switch (nDirect)
            {
                case 0:
                    if (nWhere == 0)
                    {
                        // When m_bPick is exactly 1, the cursor leaves the stand from any kind.
                        if (nKind == 3 || nKind == 5 || nKind == 7 || m_bPick == 1)
                            nBoardX = 9;
                    }
                    else if (nWhere == 1)
                    {
                        if (nKind == 1 || nKind == 4 || nKind == 6 || m_bPick == 1)
                            nBoardX = 9;
                    }
                    break;
                case 1:
                    if (nWhere == 0)
                    {
                        if (nKind == 1 || nKind == 4 || nKind == 6 || m_bPick == 1)
                            nBoardX = 1;
                    }
                    else if (nWhere == 1)
                    {
                        if (nKind == 3 || nKind == 5 || nKind == 7 || m_bPick == 1)
                            nBoardX = 1;
                    }
                    break;
                case 2:
                    break;
                case 3:
                    break;
            }
            return nBoardX;
        }

        /// <summary>
        /// Routes stand 0 to the down-stand stepper and stand 1 to the up-stand stepper; any other
        /// stand returns 0.
        /// </summary>
        public static int SelBox_GetNextDaiPosEx(int nWhere, int nKind, int nDirect)
        {
            int nDaiPos = 0;

            switch (nWhere)
            {
                case 0:
                    nDaiPos = GameEngine.SelBox_GetNextDownDaiPos(nKind, nDirect);
                    break;
                case 1:
                    nDaiPos = GameEngine.SelBox_GetNextUpDaiPos(nKind, nDirect);
                    break;
            }

            return nDaiPos;
        }

        /// <summary>
        /// Steps the up-stand cursor by kind and returns its slot through UPDAI_POS, so kinds 1..7
        /// map to 9..15.
        /// </summary>
        public static int SelBox_GetNextUpDaiPos(int nKind, int nDirect)
        {
            int nNewKind = nKind;

            int nStepped;

            // Directions 0 and 1 cycle through kinds 1..7 with wrap: kind 1 going down gives 7,
            // and kind 7 going up gives 1, which is slot 9.
            switch (nDirect)
            {
                case 0:
                    nStepped = nNewKind - 1;
                    nNewKind = nStepped > 0 ? nStepped : 7;
                    break;
                case 1:
                    nStepped = nNewKind + 1;
                    nNewKind = nStepped <= 7 ? nStepped : 1;
                    break;
                // Kinds from 4 up move back by two (6 to 4, 5 to 3, 4 to 2); kinds 1..3 stay.
                case 2:
                    if (nNewKind >= 4)
                    {
                        nNewKind -= 2;
                        break;
                    }
                    else
                        break;
                // Kind 1 jumps to 4 and kinds 2..5 move forward by two; kinds 6 and 7 stay.
                case 3:
                    if (nNewKind == 1)
                        nNewKind = 4;
                    else if (nNewKind < 6)
                        nNewKind += 2;
                    break;
            }

            // Any other direction keeps the kind unchanged.
            return GameEngine.UPDAI_POS(nNewKind);
        }

        /// <summary>
        /// Same steps as the up stand with directions swapped: 0 counts up, 1 counts down, 2 moves
        /// forward by two and 3 moves back by two. The slot is the kind itself, 1..7.
        /// </summary>
        public static int SelBox_GetNextDownDaiPos(int nKind, int nDirect)
        {
            int nNewKind = nKind;
            switch (nDirect)
            {
                case 0:
                    int nSteppedUp = nNewKind + 1;
                    nNewKind = nSteppedUp <= 7 ? nSteppedUp : 1;
                    break;
                case 1:
                    int nSteppedDown = nNewKind - 1;
                    nNewKind = nSteppedDown > 0 ? nSteppedDown : 7;
                    break;
                case 2:
                    // Kind 1 goes to 4, kinds below 6 gain two, and kinds 6 and 7 stay.
                    nNewKind = nNewKind != 1 ? (nNewKind >= 6 ? nNewKind : nNewKind + 2) : 4;
                    break;
                case 3:
                    if (nNewKind >= 4)
                    {
                        nNewKind -= 2;
                        break;
                    }
                    break;
            }

            return GameEngine.DOWNDAI_POS(nNewKind);
        }

        /// <summary>
        /// Chooses the stand kind the cursor lands on when it enters a stand from board row nPosY.
        /// Only stand 0 with direction 1 and stand 1 with direction 0 give a kind; any other
        /// combination gives 0.
        /// </summary>
        public static int SelBox_GetDaiKomaEx(int nWhere, int nDirect, int nPosY)
        {
            int nKind = 0;
            switch (nWhere)
            {
                case 0:
                    if (nDirect == 1)
                    {
                        // Rows 1..7 give 7, row 8 gives 5, and any other row gives 3.
                        nKind = nPosY >= 1 && nPosY <= 7 ? 7 : (nPosY != 8 ? 3 : 5);
                        break;
                    }
                    break;
                case 1:
                    if (nDirect == 0)
                    {
                        // Rows 3..9 give 7, row 2 gives 5, and any other row gives 3, which
                        // mirrors the down-stand case.
                        nKind = nPosY >= 3 && nPosY <= 9 ? 7 : (nPosY != 2 ? 3 : 5);
                        break;
                    }
                    break;
            }

            return nKind;
        }

        /// <summary>
        /// Keeps the low three bits and adds 8, so kinds 1..7 give slots 9..15; kind 8 wraps to
        /// slot 8.
        /// </summary>
        public static int UPDAI_POS(int x)
        {
            return (x & 7) + 8;
        }

        /// <summary>
        /// Keeps the low three bits, so kinds 1..7 are their own slots and 8 wraps to 0.
        /// </summary>
        public static int DOWNDAI_POS(int x)
        {
            return x & 7;
        }
    }
}
