/*
 * Turns key presses and mouse clicks into koma selection on a 9-by-9 board and two dai areas,
 * reading board, status and turn from GameExtern.ShogiDXLib. OnKeyPress1 moves a logical cursor
 * held in m_ptSelBoxPos_ (board squares x and y 1..9, dai squares y 0), maps it back to a
 * KomaBoard with GetXYFromPos, and routes the A key to MouseDown or MouseUp and the B key to the
 * CancelKoma coroutine. MouseDown records a pick in shared static fields (m_bPick, m_byKomaPick,
 * m_ptSource, m_wStartBoard). MouseMove tracks the hover square, and MouseUp sets m_ptDest and
 * m_wEndBoard before ProcHumanMove, from which GetHumanMove can build a MOVE. ReleaseKoma clears
 * the pick, and the remaining helpers turn packed positions and koma codes into squares and
 * textures.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Game
{
	public partial class GameEngine
	{
		/// <summary>
		/// Each key branch moves the cursor, refreshes m_ptSelBoxPos and redraws the cell box. The
		/// hover update then runs for every key that gets past the status check.
		/// </summary>
		public static void OnKeyPress1(KEYS key, int nController = 0)
		{
			int[] board;
			int[] upDai;
			int[] downDai;
			GameExtern.ShogiDXLib.DoSS_GetBoard(out board, out upDai, out downDai, 0);
			int playMode = 0;
			int status = GameExtern.ShogiDXLib.DoSS_GetStatus(ref playMode);
			int turn = GameExtern.ShogiDXLib.DoSS_GetTurn();
			// When DoSS_IsRotated reports nonzero, turn is swapped between 0 and 1, so the later
			// comparisons with SS_UP and SS_DOWN use the flipped value.
			if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
			{
				int flippedTurn;
				if (turn != 0)
				{
					flippedTurn = 0;
				}
				else
				{
					flippedTurn = 1;
				}
				turn = flippedTurn;
			}
			// Only status 2 lets key input through. Status 1 and every other value return before
			// the cursor is touched.
			if (status == 1)
			{
				return;
			}
			if (status != 2)
			{
				return;
			}
			// With no selected square, the cursor starts at column 5, row 9.
			if (GameEngine.m_ptSelBoxPos == null)
			{
				GameEngine.m_ptSelBoxPos_ = new Vector2(5f, 9f);
			}
			else
			{
				// Square object names carry y at character 2 and x at character 3, the same order
				// GetXYFromPos uses to build them. For example, "b_37" gives x 7 and y 3.
				KomaBoard.KomaBoardType koma_type = GameEngine.m_ptSelBoxPos.KomaType;
				if (koma_type != KomaBoard.KomaBoardType.Up)
				{
					GameEngine.m_ptSelBoxPos_.x = int.Parse(GameEngine.m_ptSelBoxPos.gameObject.name.Substring(3, 1));
					GameEngine.m_ptSelBoxPos_.y = int.Parse(GameEngine.m_ptSelBoxPos.gameObject.name.Substring(2, 1));
				}
				else
				{
					// Up dai squares are encoded as x = digit + 8 and y = 0. For example, "b_13"
					// gives x 11, which GetXYFromPos maps back to "UpdaiRoot/b_13" because 11 - 8
					// = 3.
					GameEngine.m_ptSelBoxPos_.x = int.Parse(GameEngine.m_ptSelBoxPos.gameObject.name.Substring(3, 1)) + 8;
					GameEngine.m_ptSelBoxPos_.y = 0f;
				}
			}
			// The R key jumps between board and dai. From a dai it stores the dai cursor and
			// restores the saved board cursor. From the board, and only with nothing picked, it
			// saves the board cursor and jumps to the dai of the side whose turn it is. Dai index
			// 2 returns without redrawing.
			if (key == KEYS.R)
			{
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_GAMECURSOR);
				if (GameEngine.SelBox_IsDaiPos(2, GameEngine.m_ptSelBoxPos_))
				{
					return;
				}
				else if (GameEngine.SelBox_IsDaiPos(1, GameEngine.m_ptSelBoxPos_))
				{
					GameEngine.m_ptDaiPos[1] = GameEngine.m_ptSelBoxPos_;
					GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptBackBoardPos_;
				}
				else if (GameEngine.SelBox_IsDaiPos(0, GameEngine.m_ptSelBoxPos_))
				{
					GameEngine.m_ptDaiPos[0] = GameEngine.m_ptSelBoxPos_;
					GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptBackBoardPos_;
				}
				else if (GameEngine.m_bPick == 0)
				{
					GameEngine.m_ptBackBoardPos_ = GameEngine.m_ptSelBoxPos_;
					if (turn == GameEngine.SS_UP)
					{
						GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptDaiPos[1];
					}
					else
					{
						GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptDaiPos[0];
					}
				}
				GameEngine.m_ptSelBoxPos = GameEngine.GetXYFromPos((int)GameEngine.m_ptSelBoxPos_.x, (int)GameEngine.m_ptSelBoxPos_.y);
				GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);
			}
			if (key == KEYS.LEFT || key == KEYS.ALT_LEFT)
			{
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_GAMECURSOR);
				if (GameEngine.SelBox_IsDaiPos(2, GameEngine.m_ptSelBoxPos_))
				{
					return;
				}
				else if (GameEngine.SelBox_IsDaiPos(1, GameEngine.m_ptSelBoxPos_))
				{
					// Masking with 7 keeps the low three bits, so Up dai x values 9..15 become
					// slots 1..7 (x 11 gives slot 3), while Down dai x values 1..7 stay the same.
					int daiIndex = (int)GameEngine.m_ptSelBoxPos_.x & 7;
					// A zero result keeps the cursor inside the dai and moves it to the
					// neighbouring slot. A nonzero result is a board column: the dai cursor is
					// stored and the saved board row is restored with that column.
					int boardX = GameEngine.SelBox_MoveDaiToBoard(1, daiIndex, 0);
					if (boardX == 0)
					{
						GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(1, daiIndex, 0);
					}
					else
					{
						GameEngine.m_ptDaiPos[1] = GameEngine.m_ptSelBoxPos_;
						GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptBackBoardPos_;
						GameEngine.m_ptSelBoxPos_.x = boardX;
					}
				}
				else if (GameEngine.SelBox_IsDaiPos(0, GameEngine.m_ptSelBoxPos_))
				{
					int daiIndex = (int)GameEngine.m_ptSelBoxPos_.x & 7;
					int boardX = GameEngine.SelBox_MoveDaiToBoard(0, daiIndex, 0);
					if (boardX == 0)
					{
						GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(0, daiIndex, 0);
					}
					else
					{
						GameEngine.m_ptDaiPos[0] = GameEngine.m_ptSelBoxPos_;
						GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptBackBoardPos_;
						GameEngine.m_ptSelBoxPos_.x = boardX;
					}
				}
				else
				{
					// Stepping past column 1 saves the row with x 1 as the board return point. It
					// enters the Up dai only when that dai has a koma, nothing is picked and it is
					// SS_UP's turn. Otherwise it wraps to column 9.
					GameEngine.m_ptSelBoxPos_.x -= 1f;
					if (GameEngine.m_ptSelBoxPos_.x <= 0f)
					{
						GameEngine.m_ptBackBoardPos_ = GameEngine.m_ptSelBoxPos_;
						GameEngine.m_ptBackBoardPos_.x = 1f;
						int daiKoma = GameEngine.SelBox_GetDaiKomaEx(1, 0, (int)GameEngine.m_ptBackBoardPos_.y);
						if (daiKoma != 0 && GameEngine.m_bPick == 0 && turn == GameEngine.SS_UP)
						{
							// y 0 marks a dai row, and UPDAI_POS turns the koma kind into the dai
							// cursor's x value.
							GameEngine.m_ptSelBoxPos_.x = GameEngine.UPDAI_POS(daiKoma);
							GameEngine.m_ptSelBoxPos_.y = 0f;
						}
						else
						{
							GameEngine.m_ptSelBoxPos_.x = 9f;
						}
					}
				}
				GameEngine.m_ptSelBoxPos = GameEngine.GetXYFromPos((int)GameEngine.m_ptSelBoxPos_.x, (int)GameEngine.m_ptSelBoxPos_.y);
				GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);
			}
			if (key == KEYS.RIGHT || key == KEYS.ALT_RIGHT)
			{
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_GAMECURSOR);
				if (GameEngine.SelBox_IsDaiPos(2, GameEngine.m_ptSelBoxPos_))
				{
					return;
				}
				else if (GameEngine.SelBox_IsDaiPos(0, GameEngine.m_ptSelBoxPos_))
				{
					int daiIndex = (int)GameEngine.m_ptSelBoxPos_.x & 7;
					int boardX = GameEngine.SelBox_MoveDaiToBoard(0, daiIndex, 1);
					if (boardX == 0)
					{
						GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(0, daiIndex, 1);
					}
					else
					{
						GameEngine.m_ptDaiPos[0] = GameEngine.m_ptSelBoxPos_;
						GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptBackBoardPos_;
						GameEngine.m_ptSelBoxPos_.x = boardX;
					}
				}
				else if (GameEngine.SelBox_IsDaiPos(1, GameEngine.m_ptSelBoxPos_))
				{
					int daiIndex = (int)GameEngine.m_ptSelBoxPos_.x & 7;
					int boardX = GameEngine.SelBox_MoveDaiToBoard(1, daiIndex, 1);
					if (boardX == 0)
					{
						GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(1, daiIndex, 1);
					}
					else
					{
						GameEngine.m_ptDaiPos[1] = GameEngine.m_ptSelBoxPos_;
						GameEngine.m_ptSelBoxPos_ = GameEngine.m_ptBackBoardPos_;
						GameEngine.m_ptSelBoxPos_.x = boardX;
					}
				}
				else
				{
					// Stepping past column 9 mirrors the left edge. It saves x 9 and enters the
					// Down dai only on SS_DOWN's turn with a koma there and nothing picked.
					// Otherwise it wraps to column 1.
					GameEngine.m_ptSelBoxPos_.x += 1f;
					if (GameEngine.m_ptSelBoxPos_.x > 9f)
					{
						GameEngine.m_ptBackBoardPos_ = GameEngine.m_ptSelBoxPos_;
						GameEngine.m_ptBackBoardPos_.x = 9f;
						int daiKoma = GameEngine.SelBox_GetDaiKomaEx(0, 1, (int)GameEngine.m_ptBackBoardPos_.y);
						if (daiKoma != 0 && GameEngine.m_bPick == 0 && turn == GameEngine.SS_DOWN)
						{
							GameEngine.m_ptSelBoxPos_.x = GameEngine.DOWNDAI_POS(daiKoma);
							GameEngine.m_ptSelBoxPos_.y = 0f;
						}
						else
						{
							GameEngine.m_ptSelBoxPos_.x = 1f;
						}
					}
				}
				GameEngine.m_ptSelBoxPos = GameEngine.GetXYFromPos((int)GameEngine.m_ptSelBoxPos_.x, (int)GameEngine.m_ptSelBoxPos_.y);
				GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);
			}
			if (key == KEYS.UP || key == KEYS.ALT_UP)
			{
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_GAMECURSOR);
				// On a dai row the up key cycles dai slots with direction 2, but only while
				// nothing is picked. On the board, y decreases and wraps from 1 to 9.
				if (GameEngine.m_ptSelBoxPos_.y == 0f)
				{
					if (GameEngine.m_bPick == 0)
					{
						int daiIndex = (int)GameEngine.m_ptSelBoxPos_.x & 7;
						if (GameEngine.SelBox_IsDaiPos(1, GameEngine.m_ptSelBoxPos_))
						{
							GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(1, daiIndex, 2);
						}
						else if (GameEngine.SelBox_IsDaiPos(0, GameEngine.m_ptSelBoxPos_))
						{
							GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(0, daiIndex, 2);
						}
					}
				}
				else
				{
					GameEngine.m_ptSelBoxPos_.y -= 1f;
					if (GameEngine.m_ptSelBoxPos_.y < 1f)
					{
						GameEngine.m_ptSelBoxPos_.y = 9f;
					}
				}
				GameEngine.m_ptSelBoxPos = GameEngine.GetXYFromPos((int)GameEngine.m_ptSelBoxPos_.x, (int)GameEngine.m_ptSelBoxPos_.y);
				GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);
			}
			if (key == KEYS.DOWN || key == KEYS.ALT_DOWN)
			{
				SoundManager.m_pYomiSound.PlaySE(GameEngine.WSD_SE_SYOGI_GAMECURSOR);
				// The down key mirrors the up key with direction 3 on the dai, and on the board y
				// wraps from 9 to 1.
				if (GameEngine.m_ptSelBoxPos_.y == 0f)
				{
					if (GameEngine.m_bPick == 0)
					{
						int daiIndex = (int)GameEngine.m_ptSelBoxPos_.x & 7;
						if (GameEngine.SelBox_IsDaiPos(1, GameEngine.m_ptSelBoxPos_))
						{
							GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(1, daiIndex, 3);
						}
						else if (GameEngine.SelBox_IsDaiPos(0, GameEngine.m_ptSelBoxPos_))
						{
							GameEngine.m_ptSelBoxPos_.x = GameEngine.SelBox_GetNextDaiPosEx(0, daiIndex, 3);
						}
					}
				}
				else
				{
					GameEngine.m_ptSelBoxPos_.y += 1f;
					if (GameEngine.m_ptSelBoxPos_.y > 9f)
					{
						GameEngine.m_ptSelBoxPos_.y = 1f;
					}
				}
				GameEngine.m_ptSelBoxPos = GameEngine.GetXYFromPos((int)GameEngine.m_ptSelBoxPos_.x, (int)GameEngine.m_ptSelBoxPos_.y);
				GameEngine.DrawCellBox(GameEngine.m_ptSelBoxPos);
			}
			if (GameEngine.m_ptSelBoxPos_.y >= 0f)
			{
				// Feeding the cursor square to MouseMove makes a picked koma's icon and highlight
				// follow keyboard movement just as they follow the pointer.
				GameEngine.MouseMove(GameEngine.GetXYFromSelPos(GameEngine.m_ptSelBoxPos_, GameEngine.DRAW_OBJ.DRAW_PANE));
			}
			// A acts as a click on the cursor square: it presses when nothing is picked and
			// releases, completing the move, when something is.
			if (key == KEYS.A || key == KEYS.ALT_A)
			{
				KomaBoard selected = GameEngine.GetXYFromSelPos(GameEngine.m_ptSelBoxPos_, GameEngine.DRAW_OBJ.DRAW_PANE);
				if (GameEngine.m_bPick == 0)
				{
					GameEngine.MouseDown(selected.gameObject);
				}
				else
				{
					GameEngine.MouseUp(selected.gameObject);
				}
			}
			if (key == KEYS.B || key == KEYS.ALT_B)
			{
				// The cancel runs as a coroutine hosted on GameRes.g_GameRes, so the button
				// refresh happens 0.33 seconds after the koma is released.
				GameRes.g_GameRes.StartCoroutine(GameEngine.CancelKoma(0.33f));
			}
		}

		
		/// <summary>
		/// TR_Root is checked before TS_Root, so it wins when both are active. If the active root's
		/// m_bCorrectFlag is set, the coroutine only yields one frame and changes nothing.
		/// Otherwise it releases the koma with a full board update, waits for delay, then refreshes
		/// that root's buttons or, with neither root active, reactivates ControlButton_Root's
		/// buttons.
		/// </summary>
		public static IEnumerator CancelKoma(float delay)
		{
			if (TR_Root.Instance.gameObject.activeSelf)
			{
				if (TR_Root.Instance.m_bCorrectFlag)
				{
					yield return null;
				}
				else
				{
					GameEngine.ReleaseKoma(true);
					yield return new WaitForSeconds(delay);
					TR_Root.Instance.UpdateButtonStates(-1);
				}
			}
			else if (TS_Root.Instance.gameObject.activeSelf)
			{
				if (TS_Root.Instance.m_bCorrectFlag)
				{
					yield return null;
				}
				else
				{
					GameEngine.ReleaseKoma(true);
					yield return new WaitForSeconds(delay);
					TS_Root.Instance.UpdateButtonStates(-1);
				}
			}
			else
			{
				GameEngine.ReleaseKoma(true);
				yield return new WaitForSeconds(delay);
				ControlButton_Root.Instance.ActivateButtons();
			}
			yield break;
		}

		
		/// <summary>
		/// Returns 0 only when MM_IsMyTurn and MM_IsOtherMoving both return 0. Any other
		/// combination returns 1. MouseDown ignores clicks at status 2 when this returns 0.
		/// </summary>
		public static int IsHumanControlable()
		{
			int controlable;
			if (GameEngine.MM_IsMyTurn() == 0)
			{
				if (GameEngine.MM_IsOtherMoving() == 0)
				{
					controlable = 0;
					return controlable;
				}
			}
			controlable = 1;
			return controlable;
		}

		public static Vector2 GetXYFromUpDai(int nKind, GameEngine.DRAW_OBJ drawobj)
		{
			if (nKind < 1 || nKind > 7)
			{
				return new Vector2(0f, 0f);
			}
			return default(Vector2);
		}

		
		/// <summary>
		/// Looks up the scene object for kinds 1..7 in downDai_pos by kind. Any other kind returns
		/// null.
		/// </summary>
		public static GameObject GetXYFromDownDai(int nKind)
		{
			GameObject daiPosObj;
			if (nKind >= 1)
			{
				if (nKind <= 7)
				{
					daiPosObj = GameRes.g_GameRes.downDai_pos[nKind];
					return daiPosObj;
				}
			}
			daiPosObj = null;
			return daiPosObj;
		}

		
		public static Vector2 GetXYFromKomaBako(int nKind, GameEngine.DRAW_OBJ drawobj)
		{
			Vector2 xyfromDownDai = GameEngine.GetXYFromDownDai(nKind, drawobj);
			xyfromDownDai.y -= 561f;
			return xyfromDownDai;
		}

		
		/// <summary>
		/// Unpacks a position byte: the low nibble is x and the next nibble is y. For example, 0x35
		/// (53) gives (5, 3).
		/// </summary>
		public static Vector2 GetPosFromPos(int nPos)
		{
			int x = nPos & 15;
			int y = nPos >> 4 & 15;
			return new Vector2(x, y);
		}

		
		public static KomaBoard GetXYFromSelPos(KomaBoard nPos)
		{
			return nPos;
		}

		
		/// <summary>
		/// Fractional coordinates are truncated toward zero before lookup.
		/// </summary>
		public static KomaBoard GetXYFromSelPos(Vector2 pos, GameEngine.DRAW_OBJ drawobj)
		{
			return GameEngine.GetXYFromPos((int)pos.x, (int)pos.y);
		}

		
		public static Vector2 GetXYFromDownDai(int nKind, GameEngine.DRAW_OBJ drawobj)
		{
			if (nKind < 1 || nKind > 7)
			{
				return new Vector2(0f, 0f);
			}
			return default(Vector2);
		}

		
		/// <summary>
		/// With y 0, x of 8 or more selects an Up dai child named "b_1" plus (x - 8), and a smaller
		/// x selects a Down dai child "b_0" plus x. Any other y selects a board child "b_" plus y
		/// plus x, so (7, 3) finds "b_37". The named child must exist, since its gameObject is read
		/// directly.
		/// </summary>
		public static KomaBoard GetXYFromPos(int x, int y)
		{
			KomaBoard square;
			if (y == 0)
			{
				if (x >= 8)
				{
					square = GameRes.g_GameRes.board_Root.transform.Find("UpdaiRoot/b_1" + (x - 8).ToString()).gameObject.GetComponent<KomaBoard>();
				}
				else
				{
					square = GameRes.g_GameRes.board_Root.transform.Find("DowndaiRoot/b_" + y.ToString() + x.ToString()).gameObject.GetComponent<KomaBoard>();
				}
			}
			else
			{
				square = TransformUtils.GetChild<Transform>(GameRes.g_GameRes, "Board_Root/board/b_" + y.ToString() + x.ToString()).gameObject.GetComponent<KomaBoard>();
			}
			return square;
		}

		
		/// <summary>
		/// Packed form of the lookup above. For example, 0x37 (55) unpacks to x 7, y 3 and returns
		/// square "b_37".
		/// </summary>
		public static KomaBoard GetXYFromPos(int nPos)
		{
			int x = nPos & 15;
			int y = nPos >> 4 & 15;
			return GameEngine.GetXYFromPos(x, y);
		}

		
		/// <summary>
		/// The pick is cleared before sending. A move whose source kind has low nibble 8 and whose
		/// destination low byte is 221 is not passed to DoSS_PlayEditMove, and GetHumanMove singles
		/// out the same pair.
		/// </summary>
		public static void PlaceEditMove(GameEngine.MOVE move)
		{
			GameEngine.m_bPick = 0;
			if ((move.nSrcKind & 15) != 8 || (move.nDstPos & 255) != 221)
			{
				GameExtern.ShogiDXLib.DoSS_PlayEditMove(GameEngine.MoveToArray(move));
			}
		}

		
		/// <summary>
		/// Values above 128 keep only the low nibble plus 128, so 154 (0x9A) becomes 138. Values at
		/// or below 128 pass through unchanged. Low nibble 8 becomes 16 (or 144 above 128) when the
		/// side matches the rotation: 8 unrotated gives 16, and 136 rotated gives 144.
		/// </summary>
		private static int GetCellNoFromKomaKind(int nKoma)
		{
			int cellNo = nKoma;
			if (nKoma > 128)
			{
				cellNo = ((nKoma & 15) + 128);
			}
			if ((nKoma & 15) == 8)
			{
				if ((GameExtern.ShogiDXLib.DoSS_IsRotated() != 0 && nKoma > 128) || (GameExtern.ShogiDXLib.DoSS_IsRotated() == 0 && nKoma <= 128))
				{
					cellNo = 16;
					if (nKoma > 128)
					{
						cellNo += 128;
					}
				}
			}
			return cellNo;
		}

		
		public static Texture GetKomaImg(int nWho, int nKind)
		{
			int nKomaType = GameEngine.m_boardOption.nKomaType;
			return GameRes.g_GameRes.imgpKoma[nKomaType, nWho, nKind];
		}

		
		/// <summary>
		/// The cell number is split into owner and kind. For example, 144 gives nWho 1 (144 / 128)
		/// and nKind 16 (144 &amp; 127).
		/// </summary>
		public static Texture GetKomaImg(int nKoma)
		{
			int cellNoFromKomaKind = GameEngine.GetCellNoFromKomaKind(nKoma);
			int nWho = cellNoFromKomaKind / 128;
			int nKind = cellNoFromKomaKind & 127;
			return GameEngine.GetKomaImg(nWho, nKind);
		}

		
		/// <summary>
		/// The animation starts at the source square for every placeType except
		/// PLACE_KIFU_BACKWORD, which starts at the destination.
		/// </summary>
		private static void UpdateMoveStartPos(GameEngine.PLACE_TYPE placeType, Vector2 ptLogicSrc, Vector2 ptLogicDest, Vector2 ptLogicDai)
		{
			if (placeType != GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD)
			{
				GameEngine.m_ptKomaAnimStart = ptLogicSrc;
			}
			else
			{
				GameEngine.m_ptKomaAnimStart = ptLogicDest;
			}
		}

		
		/// <summary>
		/// For a capture in m_moveKomaAnim, the captured koma's animation starts at the dai point
		/// going forward and at the destination going backward. Without a capture, (-1, -1) marks
		/// that there is none.
		/// </summary>
		private static void UpdateEatStartPos(GameEngine.PLACE_TYPE placeType, Vector2 ptLogicSrc, Vector2 ptLogicDest, Vector2 ptLogicDai)
		{
			if (GameEngine.IsKomaAte(GameEngine.m_moveKomaAnim) != 0)
			{
				if (placeType != GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD)
				{
					GameEngine.m_ptEatAnimStart = ptLogicDai;
				}
				else
				{
					GameEngine.m_ptEatAnimStart = ptLogicDest;
				}
			}
			else
			{
				GameEngine.m_ptEatAnimStart = new Vector2(-1f, -1f);
			}
		}

		
		/// <summary>
		/// Returns 1 when the low three bits of nDstKind are nonzero. For example, 0x0A has low
		/// bits 2 and gives 1, while 0x08 has low bits 0 and gives 0.
		/// </summary>
		protected static int IsKomaAte(GameEngine.MOVE pMove)
		{
			int isAte;
			if ((pMove.nDstKind & 7) > 0)
			{
				if ((pMove.nDstKind & 7) <= 7)
				{
					isAte = 1;
					return isAte;
				}
			}
			isAte = 0;
			return isAte;
		}

		
		/// <summary>
		/// Pick flags and the touch block are reset only when something is picked. The cancel
		/// object, last-move mark and board redraw always run, and bUpdateBoard chooses a full
		/// UpdateBoard over DrawMainBoard.
		/// </summary>
		public static void ReleaseKoma(bool bUpdateBoard = false)
		{
			if (GameEngine.m_bPick != 0)
			{
				GameEngine.m_bPick = 0;
				GameEngine.m_bFirstClick = 0;
				GameEngine.blockTouch = false;
				GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
				GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
			}
			GameRes.g_GameRes.SetCancelKomaObj(false);
			GameEngine.DrawLastMove_Mark(GameEngine.m_boardOption.bShowLastMoveMark);
			if (bUpdateBoard)
			{
				GameEngine.UpdateBoard(GameEngine.DRAW_TYPE.ALL_BOARD);
			}
			else
			{
				GameEngine.DrawMainBoard();
			}
		}

		
		/// <summary>
		/// Builds the player's move from the fields set by MouseDown and MouseUp. A source index of
		/// 7 or less, or one whose low nibble is 0, is replaced with 255.
		/// </summary>
		public static GameEngine.MOVE GetHumanMove()
		{
			GameEngine.MOVE move = new GameEngine.MOVE();
			move.nSrcPos = GameEngine.m_ptSource.vIndex;
			if (move.nSrcPos <= 7)
			{
				move.nSrcPos = 255;
			}
			else if ((move.nSrcPos & 15) == 0)
			{
				move.nSrcPos = 255;
			}
			// MouseUp sets m_ptDest to null for drops on a dai, and then nDstPos keeps its
			// default.
			if (GameEngine.m_ptDest != null)
			{
				move.nDstPos = GameEngine.m_ptDest.vIndex;
			}
			move.nSrcKind = GameEngine.m_byKomaPick;
			move.nDstKind = 0;
			move.nNaru = 0;
			move.nTime = 0;
			// At status 3, the area flags 256, 512 or 1024 from m_wStartBoard and m_wEndBoard are
			// ORed into the positions. For example, board source 0x37 with 256 gives 0x137. The
			// call also refreshes nPlayMode through its ref argument.
			if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref GameEngine.nPlayMode) == 3)
			{
				if ((move.nSrcKind & 15) != 8 || move.nDstPos != 221)
				{
					move.nSrcPos |= m_wStartBoard;
					move.nDstPos |= m_wEndBoard;
				}
			}
			return move;
		}

		
		/// <summary>
		/// The child name puts xPos before yPos. A value with any bit set above the low nibble uses
		/// texture set [4, 1], otherwise set [3, 0], indexed by the low nibble. For example, 0x15
		/// gives imgpKoma[4, 1, 5].
		/// </summary>
		private static void DrawKomaToBoard(int xPos, int yPos, int komaNum)
		{
			GameObject squareObj = GameEngine.boardRoot.transform.Find("b_" + xPos.ToString() + yPos.ToString()).gameObject;
			if (komaNum >> 4 != 0)
			{
				squareObj.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[4, 1, komaNum & 15];
			}
			else
			{
				squareObj.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[3, 0, komaNum & 15];
			}
		}

		
		/// <summary>
		/// Presses are ignored while touch is blocked, beyond m_nMaxKifu in an active TR or TS
		/// root, during the four engine messages checked below, on objects without KomaBoard, or at
		/// status 0 or 1. At status 2 the press also needs IsHumanControlable.
		/// </summary>
		public static void MouseDown(GameObject clickedObj)
		{
			if (GameEngine.blockTouch)
			{
				return;
			}
			// A press arriving before the previous release is first completed as a release on the
			// new object, so the pick state never stays half-open.
			if (!GameEngine.isMouseUp)
			{
				GameEngine.MouseUp(clickedObj);
			}
			GameEngine.isMouseUp = false;
			if (TR_Root.Instance.gameObject.activeSelf)
			{
				if (GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > TR_Root.Instance.m_nMaxKifu)
				{
					return;
				}
			}
			if (TS_Root.Instance.gameObject.activeSelf)
			{
				if (GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > TS_Root.Instance.m_nMaxKifu)
				{
					return;
				}
			}
			if (GameEngine.m_eEngineUserMsg != GameEngine.EngineUserMessage.WM_STARTTHINK)
			{
				if (GameEngine.m_eEngineUserMsg != GameEngine.EngineUserMessage.WM_RECV_MOVE)
				{
					if (GameEngine.m_eEngineUserMsg != GameEngine.EngineUserMessage.WM_START_SITUATION)
					{
						if (GameEngine.m_eEngineUserMsg != GameEngine.EngineUserMessage.WM_RECV_SITUATION)
						{
							KomaBoard clickedSquare = clickedObj.GetComponent<KomaBoard>();
							if (clickedSquare == null)
							{
								return;
							}
							GameEngine.m_bFromDaiToBoard = 0;
							int[] board;
							int[] upDai;
							int[] downDai;
							GameExtern.ShogiDXLib.DoSS_GetBoard(out board, out upDai, out downDai, 0);
							int status = GameExtern.ShogiDXLib.DoSS_GetStatus(ref GameEngine.nPlayMode);
							if (status != 0)
							{
								if (status == 1)
								{
									return;
								}
								if (status == 2)
								{
									int controlable = GameEngine.IsHumanControlable();
									if (controlable == 0)
									{
										return;
									}
								}
								int turn = GameExtern.ShogiDXLib.DoSS_GetTurn();
								int firstClick;
								if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
								{
									if (turn == 0)
									{
										turn = 1;
									}
									else
									{
										turn = 0;
									}
								}
								KomaBoard.KomaBoardType koma_type = clickedSquare.KomaType;
								if (koma_type != KomaBoard.KomaBoardType.Board)
								{
									if (koma_type != KomaBoard.KomaBoardType.Up)
									{
										if (koma_type == KomaBoard.KomaBoardType.Down)
										{
											// m_bFirstClick flips on each press, and only a press
											// that sets it to 1 tries to pick.
											if (GameEngine.m_bFirstClick != 0)
											{
												firstClick = 0;
											}
											else
											{
												firstClick = 1;
											}
											GameEngine.m_bFirstClick = firstClick;
											GameEngine.m_ptMouseDown = clickedSquare;
											GameEngine.m_ptMousePos = clickedSquare;
											if (GameEngine.m_bFirstClick != 0)
											{
												GameEngine.m_ptSource = GameEngine.m_ptMouseDown;
												// A Down dai pick is refused when the status is 2, 1
												// or 4 and it is not SS_DOWN's turn, or when the
												// downDai count at this slot is zero.
												if (((status == 2 || status == 1 || status == 4) && turn != GameEngine.SS_DOWN) || downDai[clickedSquare.Index] == 0)
												{
													GameEngine.m_bFirstClick = 0;
													GameEngine.m_bPick = 0;
													return;
												}
												GameEngine.m_bPick = 1;
												GameEngine.m_byKomaPick = clickedSquare.Koma;
												// 1024 tags the source area as the Down dai, and
												// GetHumanMove ORs it into the source position at
												// status 3.
												GameEngine.m_wStartBoard = 1024;
												GameEngine.m_ptCurSelPos = clickedSquare;
												GameEngine.m_bInBoardRect = 0;
												GameEngine.m_ptSelBoxPos = GameEngine.m_ptCurSelPos;
												GameEngine.DrawKomaIcon(GameEngine.m_byKomaPick);
												GameEngine.PickKomaOnBoard(3);
											}
										}
									}
									else
									{
										if (GameEngine.m_bFirstClick != 0)
										{
											firstClick = 0;
										}
										else
										{
											firstClick = 1;
										}
										GameEngine.m_bFirstClick = firstClick;
										int upCount = upDai[clickedSquare.Index];
										GameEngine.m_ptMouseDown = clickedSquare;
										GameEngine.m_ptMousePos = clickedSquare;
										if (GameEngine.m_bFirstClick != 0)
										{
											GameEngine.m_ptSource = GameEngine.m_ptMouseDown;
											// An Up dai pick needs SS_UP's turn under the same
											// statuses and a nonzero upDai count.
											if (((status == 2 || status == 1 || status == 4) && turn != GameEngine.SS_UP) || upCount == 0)
											{
												GameEngine.m_bFirstClick = 0;
												GameEngine.m_bPick = 0;
												return;
											}
											GameEngine.m_bPick = 1;
											// Adding 128 marks the koma as belonging to the other
											// side. For example, Koma 3 becomes 131, which
											// DrawKomaIcon draws with nWho 1.
											GameEngine.m_byKomaPick = (byte)(128 + clickedSquare.Koma);
											GameEngine.m_wStartBoard = 512;
											GameEngine.m_ptCurSelPos = clickedSquare;
											GameEngine.m_bInBoardRect = 0;
											GameEngine.m_ptSelBoxPos = GameEngine.m_ptCurSelPos;
											GameEngine.DrawKomaIcon(GameEngine.m_byKomaPick);
											GameEngine.PickKomaOnBoard(2);
										}
									}
								}
								else
								{
									if (GameEngine.m_bFirstClick != 0)
									{
										firstClick = 0;
									}
									else
									{
										firstClick = 1;
									}
									GameEngine.m_bFirstClick = firstClick;
									if (GameEngine.m_bFirstClick != 0)
									{
										int isGote;
										// Bit 7 of the board value gives the owner: 0x85 gives
										// isGote 1 and 0x05 gives isGote 0.
										if (board[clickedSquare.vIndex] >> 7 != 0)
										{
											isGote = 1;
										}
										else
										{
											isGote = 0;
										}
										// The pick is refused on an empty square, or under status
										// 2, 1 or 4 when the owner does not match the turn: owner
										// 1 needs SS_UP and owner 0 needs SS_DOWN.
										if (board[clickedSquare.vIndex] == 0 || ((status == 2 || status == 1 || status == 4) && ((isGote != 0 && turn != GameEngine.SS_UP) || (isGote == 0 && turn != GameEngine.SS_DOWN))))
										{
											GameEngine.m_bFirstClick = 0;
											GameEngine.m_bPick = 0;
											return;
										}
										GameEngine.m_ptSelBoxPos = clickedSquare;
										GameEngine.m_bPick = 1;
										GameEngine.m_byKomaPick = GameEngine.m_ptSelBoxPos.Koma;
										GameEngine.m_ptCurSelPos = GameEngine.m_ptSelBoxPos;
										GameEngine.m_bInBoardRect = 1;
										GameEngine.m_ptSource = GameEngine.m_ptSelBoxPos;
										// 256 tags the source area as the board.
										GameEngine.m_wStartBoard = 256;
										GameEngine.DrawRoomBoard();
										GameEngine.DrawKomaIcon(GameEngine.m_byKomaPick);
										GameEngine.PickKomaOnBoard(1);
									}
								}
							}
						}
					}
				}
			}
		}

		
		/// <summary>
		/// While picked, only board squares update m_ptCurSelPos, so hovering a dai keeps the last
		/// board square as the selection while m_bInBoardRect drops to 0. Without a pick, the
		/// cursor icons are blanked and the board redrawn.
		/// </summary>
		public static void MouseMove(KomaBoard point)
		{
			if (GameEngine.m_bPick != 0)
			{
				if (point.KomaType == KomaBoard.KomaBoardType.Board)
				{
					GameEngine.m_ptCurSelPos = point;
					GameEngine.m_bInBoardRect = 1;
				}
				else
				{
					GameEngine.m_bInBoardRect = 0;
				}
				GameEngine.DrawRoomBoard();
				GameEngine.DrawKomaIcon(GameEngine.m_byKomaPick);
				if (GameEngine.m_boardOption.bShowMovablePos != 0)
				{
					GameEngine.DrawMovablePos();
				}
				GameEngine.m_ptSelBoxPos = GameEngine.m_ptCurSelPos;
				GameEngine.m_bFromDaiToBoard = 1;
				return;
			}
			GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
			GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
			GameEngine.DrawMainBoard();
		}

		
		/// <summary>
		/// A zero value blanks both cursor icons. Values above 15 use nWho 1, so 131 draws as owner
		/// 1 with kind 3.
		/// </summary>
		public static void DrawKomaIcon(byte nKoma)
		{
			int koma = nKoma;
			if (koma < 1)
			{
				GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
				GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
			}
			else
			{
				int nWho;
				if (koma > 15)
				{
					nWho = 1;
				}
				else
				{
					nWho = 0;
				}
				// Kind 8 unrotated, or 136 rotated, is drawn with kind 16. Every other value keeps
				// its low nibble.
				if (koma == 8 && GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
				{
					koma = 16;
				}
				else if (koma == 136 && GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
				{
					koma = 16;
				}
				else
				{
					koma &= 15;
				}
				if ((GameRes.g_GameRes.tr_Root.activeSelf && Global.IsTumeMode()) || (GameRes.g_GameRes.ts_Root.activeSelf && Global.IsTesujiMode()))
				{
					// In TR tume mode or TS tesuji mode, kinds 8 and 16 swap before lookup. For
					// example, 8 unrotated becomes 16 and then swaps back to 8.
					int iconKind = koma;
					if (iconKind == 8)
					{
						iconKind = 16;
					}
					else if (iconKind == 16)
					{
						iconKind = 8;
					}
					GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[GameEngine.m_boardOption.nKomaType, nWho, iconKind];
					GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[GameEngine.m_boardOption.nKomaType, nWho, iconKind];
				}
				else
				{
					GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[GameEngine.m_boardOption.nKomaType, nWho, koma];
					GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[GameEngine.m_boardOption.nKomaType, nWho, koma];
				}
			}
		}

		
		/// <summary>
		/// isMouseUp and m_bFirstClick are reset before any early return, so even an ignored
		/// release clears the pending press for MouseDown. The release guards mirror MouseDown,
		/// except that only two engine messages block here.
		/// </summary>
		public static void MouseUp(GameObject releasedObj)
		{
			GameEngine.isMouseUp = true;
			GameEngine.m_bFirstClick = 0;
			if (GameEngine.blockTouch)
			{
				return;
			}
			if (TR_Root.Instance.gameObject.activeSelf && GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > TR_Root.Instance.m_nMaxKifu)
			{
				return;
			}
			if (TS_Root.Instance.gameObject.activeSelf && GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0) > TS_Root.Instance.m_nMaxKifu)
			{
				return;
			}
			if (GameEngine.m_eEngineUserMsg == GameEngine.EngineUserMessage.WM_STARTTHINK || GameEngine.m_eEngineUserMsg == GameEngine.EngineUserMessage.WM_RECV_MOVE)
			{
				return;
			}
			KomaBoard releasedSquare = releasedObj.GetComponent<KomaBoard>();
			if (releasedSquare == null)
			{
				return;
			}
			GameEngine.m_ptMouseUp = releasedSquare;
			KomaBoard.KomaBoardType koma_type = releasedSquare.KomaType;
			// A release on a board square sets m_ptDest and end area 256. ProcHumanMove then runs
			// and the board is redrawn, except at status 1, where the pick is only cleared.
			if (koma_type == KomaBoard.KomaBoardType.Board)
			{
				if (GameEngine.m_ptMouseDown == releasedObj)
				{
					int status = GameExtern.ShogiDXLib.DoSS_GetStatus(ref GameEngine.nPlayMode);
					GameExtern.ShogiDXLib.DoSS_GetKifuSize(0);
					GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
					GameEngine.m_ptDest = releasedSquare;
					GameEngine.m_wEndBoard = 256;
					if (status == 1)
					{
						GameEngine.m_bPick = 0;
						GameEngine.MOVE move = new GameEngine.MOVE();
						move.nSrcPos = GameEngine.m_ptSource.vIndex;
						move.nDstPos = GameEngine.m_ptDest.vIndex;
						move.nSrcKind = GameEngine.m_byKomaPick;
						move.nDstKind = 0;
						move.nNaru = 0;
						move.nTime = 0;
					}
					else
					{
						GameEngine.ProcHumanMove();
						GameEngine.DrawMainBoard();
						GameEngine.m_bPick = 0;
					}
				}
				else if (GameEngine.m_bPick != 0)
				{
					GameEngine.m_ptSelBoxPos = releasedSquare;
					int status = GameExtern.ShogiDXLib.DoSS_GetStatus(ref GameEngine.nPlayMode);
					GameEngine.m_bFirstClick = 0;
					GameEngine.m_ptDest = releasedSquare;
					GameEngine.m_wEndBoard = 256;
					if (status == 1)
					{
						GameEngine.m_bPick = 0;
						GameEngine.MOVE move = new GameEngine.MOVE();
						move.nSrcPos = GameEngine.m_ptSource.vIndex;
						move.nDstPos = GameEngine.m_ptDest.vIndex;
						move.nSrcKind = GameEngine.m_byKomaPick;
						move.nDstKind = 0;
						move.nNaru = 0;
						move.nTime = 0;
					}
					else
					{
						GameEngine.ProcHumanMove();
						GameEngine.DrawMainBoard();
						GameEngine.m_bPick = 0;
					}
				}
			}
			else if (koma_type == KomaBoard.KomaBoardType.Up && GameEngine.m_bPick != 0)
			{
				if (GameEngine.m_bFirstClick == 0 || (GameEngine.m_bFirstClick != 0 && GameEngine.m_wStartBoard != 512))
				{
					GameEngine.m_bFirstClick = 0;
					GameEngine.m_ptDest = null;
					GameEngine.m_wEndBoard = 512;
					GameEngine.ProcHumanMove();
					GameEngine.DrawMainBoard();
					GameEngine.m_bPick = 0;
				}
			}
			else if (koma_type == KomaBoard.KomaBoardType.Down && GameEngine.m_bPick != 0)
			{
				if (GameEngine.m_bFirstClick == 0 || (GameEngine.m_bFirstClick != 0 && GameEngine.m_wStartBoard != 1024))
				{
					GameEngine.m_bFirstClick = 0;
					GameEngine.m_ptDest = null;
					GameEngine.m_wEndBoard = 1024;
					GameEngine.ProcHumanMove();
					GameEngine.DrawMainBoard();
					GameEngine.m_bPick = 0;
				}
			}
			else if (GameEngine.m_bPick != 0)
			{
				GameEngine.m_bPick = 0;
				GameEngine.m_bFirstClick = 0;
				GameEngine.m_ptDest = GameEngine.m_ptSource;
			}
			// m_byKomaPick is not cleared here, so the icon stays visible while m_bNaruDlgEnabled
			// is set. Otherwise both cursor icons are blanked.
			if (GameEngine.m_byKomaPick > 0 && GameEngine.m_bNaruDlgEnabled)
			{
				GameEngine.DrawKomaIcon(GameEngine.m_byKomaPick);
				return;
			}
			GameRes.g_GameRes.cursor1.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
			GameRes.g_GameRes.cursor2.transform.GetChild(1).gameObject.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
		}
	}
}
