/*
 * Prepares and drives the static state of a board game session held in GameEngine, working with
 * the native ShogiDXLib engine and the GameRes display. OnInitWindow resets window flags through
 * OnCreate_GameWnd, then InitLogic loads both PlayerInfo objects and calls Setting2Engine, which
 * builds the play setting, time controls and joseki files from the user options and play rule and
 * sends them to the engine. A mode-specific initializer runs next, and continued games load their
 * saved state. OnShowWindow later starts the game once, and OnController, MoveReplay_Rel and
 * SetKifuPos move the replay cursor through the kifu. The up and down player accessors decide
 * which PlayerInfo owns each board side, and SetKifuPos depends on them.
 */
using UnityEngine;
using System;
using System.Text;

using GameExtern;

namespace Game
{
	public partial class GameEngine
	{
		/// <summary>
		/// Thin static accessors over the mmm_ backing fields. m_pUpPlayer, m_pDownPlayer and the
		/// setup methods all reach the players through these two properties.
		/// </summary>
		public static GameEngine.PlayerInfo m_Player1 {
			get {
				return GameEngine.mmm_Player1;
			}
			set {
				GameEngine.mmm_Player1 = value;
			}
		}

		public static GameEngine.PlayerInfo m_Player2 {
			get {
				return GameEngine.mmm_Player2;
			}
			set {
				GameEngine.mmm_Player2 = value;
			}
		}

		/// <summary>
		/// Picks the player on the upper side. Under any handicap setting other than HIRATE,
		/// nFirstPlayer 0 and 1 swap. After that only 1 gives m_Player1, and 0, 2 or any other
		/// value gives m_Player2. Example: a handicap game with nFirstPlayer 0 becomes 1, so
		/// m_Player1 is on top.
		/// </summary>
		public static GameEngine.PlayerInfo m_pUpPlayer {
			get {
				int nFirstPlayer = GameEngine.m_setInfo.nFirstPlayer;
				if (GameEngine.m_setInfo.nTeaiHatu != GameEngine.SS_TEAIHATU_HIRATE) {
					if (nFirstPlayer == 0) {
						nFirstPlayer = 1;
					} else if (nFirstPlayer == 1) {
						nFirstPlayer = 0;
					}
				}
				switch (nFirstPlayer) {
				case 0:
					return GameEngine.m_Player2;
				case 1:
					return GameEngine.m_Player1;
				case 2:
					return GameEngine.m_Player2;
				default:
					return GameEngine.m_Player2;
				}
			}
		}

		/// <summary>
		/// Mirror of m_pUpPlayer with the same swap. For every nFirstPlayer value it returns the
		/// other player, so SetKifuPos writes the up and down kouryo counts to different PlayerInfo
		/// objects.
		/// </summary>
		public static GameEngine.PlayerInfo m_pDownPlayer {
			get {
				int nFirstPlayer = GameEngine.m_setInfo.nFirstPlayer;
				if (GameEngine.m_setInfo.nTeaiHatu != GameEngine.SS_TEAIHATU_HIRATE) {
					if (nFirstPlayer == 0) {
						nFirstPlayer = 1;
					} else if (nFirstPlayer == 1) {
						nFirstPlayer = 0;
					}
				}
				switch (nFirstPlayer) {
				case 0:
					return GameEngine.m_Player1;
				case 1:
					return GameEngine.m_Player2;
				case 2:
					return GameEngine.m_Player1;
				default:
					return GameEngine.m_Player1;
				}
			}
		}

		/// <summary>
		/// Resets per-window flags to their start values, chooses BGM and background, tells the
		/// native library the game type and fills empty MoveArray slots. OnInitWindow calls it
		/// first, before InitLogic.
		/// </summary>
		public static void OnCreate_GameWnd () {
			GameEngine.m_nPreTickType = 2;
			GameEngine.m_nPreByoyomiID = GameEngine.WSD_BYOYOMI_SEC_01;
			GameEngine.m_fShowedApplet = 0;
			GameEngine.m_bDontShowMes = 0;
			GameEngine.m_bFirstInited = 0;
			GameEngine.m_state = GameEngine.GAME_STATE.STATE_NONE;
			GameEngine.m_bKifuReplayMode = 0;
			GameEngine.m_bSwitching = 0;
			GameEngine.m_bKifuKaiSekiStart = false;
			GameEngine.m_nStartStatus = 0;
			GameEngine.m_bNoHint = 1;
			GameEngine.m_bNoMata = 1;
			GameEngine.m_bNo3Mode = 1;
			GameEngine.m_nJosekiRandID = -1;
			GameEngine.m_bShowJongjok = 1;
			GameEngine.m_sKifuStrings.Capacity = GameEngine.MAX_SAVE_KIFU_SIZE;
			GameEngine.m_bThinking = 0;
			GameEngine.m_bComInStartThinkFunc = 0;
			GameEngine.m_nThinkingDots = 0;
			// A negative BGM setting is clamped to 0, and 0 means random. Range(0, 100) gives 0 to
			// 99, % 3 gives 0 to 2, and + 1 gives 1 to 3. Example: 47 % 3 = 2, so BGM type 3 is
			// chosen.
			GameEngine.m_nBgmType = Global.g_optionSetInfo.GetBgmType ();
			if (GameEngine.m_nBgmType < 0) {
				GameEngine.m_nBgmType = 0;
			}
			if (GameEngine.m_nBgmType == 0) {
				GameEngine.m_nBgmType = UnityEngine.Random.Range (0, 100) % 3 + 1;
			}
			GameEngine.m_nBgType = Global.g_optionSetInfo.GetBgType ();
			// Background uses the same random 1 to 3 pick for zero or negative settings. Dojo mode
			// then overrides it to 1 before UpdateBackground reads it.
			if (GameEngine.m_nBgType <= 0) {
				GameEngine.m_nBgType = UnityEngine.Random.Range (0, 100) % 3 + 1;
			}
			if (Global.IsDojoMode ()) {
				GameEngine.m_nBgType = 1;
			}
			if (Global.IsDojoMode ()) {
				ShogiDXLib.DoSetGameType (1);
			} else {
				ShogiDXLib.DoSetGameType (0);
			}
			GameEngine.UpdateBackground ();
			// -1 means no side to move yet, and the focus update with -1 matches it.
			GameEngine.m_nTurn = -1;
			GameRes.g_GameRes.UpdatePlayerFocus (-1);
			// Only null slots get a new MOVE_ITEM, so objects already present survive a repeated
			// call.
			for (int i = 0; i < GameEngine.m_MoveArray.Length; i++) {
				if (GameEngine.m_MoveArray [i] == null) {
					GameEngine.m_MoveArray [i] = new GameEngine.MOVE_ITEM ();
				}
			}
		}

		/// <summary>
		/// Loads the two PlayerInfo objects from the engine's first and second player records and
		/// initializes them. It then pushes settings to the engine and clears the kifu, arrows and
		/// runtime state. Player 1 gets MAX_HINT_COUNT_MAX hints and player 2 gets -1.
		/// </summary>
		public static void InitLogic ()
		{
			GameEngine.m_Player1.SetInfo (GameEngine.MM_Get1stPlayer ());
			GameEngine.m_Player2.SetInfo (GameEngine.MM_Get2ndPlayer ());
			GameEngine.m_Player1.Init ();
			GameEngine.m_Player2.Init ();
			GameEngine.m_Player1.SetHintCount (GameEngine.MAX_HINT_COUNT_MAX);
			GameEngine.m_Player2.SetHintCount (-1);
			// New games start with MM_FURIKOMA. A continued game restores the stored furikoma
			// result along with the mata, hint, 3-select and joseki random ID flags.
			// Setting2Engine reads these values, and the random ID is passed into
			// GetDojoJosekiName.
			GameEngine.m_furikomaResult = GameEngine.MM_SENTE.MM_FURIKOMA;
			if (Global.IsContinueGame ()) {
				GameEngine.m_furikomaResult = GameEngine.GetFurikomaResult ();
				GameEngine.m_bNoMata = GameEngine.GetMataFlagInStop ();
				GameEngine.m_bNoHint = GameEngine.GetHintFlagInStop ();
				GameEngine.m_bNo3Mode = GameEngine.Get3SelModeFlagInStop ();
				GameEngine.m_nJosekiRandID = GameEngine.GetJongjokRandIDFlagInStop ();
			}
			// Must come after the furikoma result is set, because Setting2Engine derives
			// nFirstPlayer from it. Flag 1 means elapsed times are not copied.
			GameEngine.Setting2Engine (1);
			ShogiDXLib.DoSS_SetEngineType (GameEngine.SS_ENGINE_NORM);
			// The board is rotated only when the engine reports it as rotated.
			if (ShogiDXLib.DoSS_IsRotated () == 1) {
				ShogiDXLib.DoSS_RotateBoard ();
			}
			// -2 trims the move strings to position 0 and resets every m_pKifu entry; see
			// DeleteKifuList.
			GameEngine.DeleteKifuList (-2);
			GameEngine.InitDrawJongjokMoves ();
			GameEngine.InitDrawHintMoves ();
			GameEngine.InitBestWorstMoves ();
			GameEngine.InitImplVariables ();
		}

		public static void InitDrawHintMoves () {
			GameEngine.m_HintMoves [0].nSrcPos = 0;
			GameRes.g_GameRes.RemoveArrow ();
		}

		public static void InitBestWorstMoves () {
			GameEngine.m_BestWorstMoves [0].nSrcPos = 0;
			GameRes.g_GameRes.RemoveArrow ();
		}

		/// <summary>
		/// Returns thinking, auto-play, timer and analysis display state to idle. The two
		/// think-type fields are the only ones written inside m_lockThink; the other fields are set
		/// without the lock.
		/// </summary>
		public static void InitImplVariables ()
		{
			GameEngine.MM_SetOtherMoving (0);
			GameEngine.m_nThinkTimerCounter = 0;
			GameEngine.m_nThinkRet = 0;
			object lockThink = GameEngine.m_lockThink;
			lock (lockThink) {
				GameEngine.m_thinkType = THINK_TYPE.THINK_NONE;
				GameEngine.m_thinkType_Prev = THINK_TYPE.THINK_NONE;
			}
			GameEngine.m_bOtherMovable = 0;
			GameEngine.m_nThinkCounter = 0;
			GameEngine.m_nShowKifuNo = 0;
			GameEngine.m_nOldShowKifuNo = 0;
			GameEngine.m_bAutoPlay = 0;
			GameEngine.m_bTimerEvent = 0;
			// Time counting is switched on here, and ResetTimeCount then zeroes the counters.
			GameEngine.m_bMustCountTime = 1;
			GameEngine.ResetTimeCount ();
			GameEngine.m_nSeExIdx = -1;
			// Every analysis text field becomes an empty string, and the numeric value and
			// good/bad value become 0.
			GameEngine.m_moveKaiSeki.strNo = "";
			GameEngine.m_moveKaiSeki.strWho = "";
			GameEngine.m_moveKaiSeki.strMoves = "";
			GameEngine.m_moveKaiSeki.sGoodAndBad = "";
			GameEngine.m_moveKaiSeki.sReadComputer = "";
			GameEngine.m_moveKaiSeki.sValue = "";
			GameEngine.m_moveKaiSeki.nValue = 0;
			GameEngine.m_moveKaiSeki.nGoodAndBad = 0;
		}

		/// <summary>
		/// Zeroes the shared count time and the GameRes second counters, then resets each player's
		/// koryo flag. A player whose GetInfo returns null is skipped, so this can run before
		/// SetInfo has been called.
		/// </summary>
		public static void ResetTimeCount ()
		{
			GameEngine.m_CountTime = TimeSpan.Zero;
			GameRes.g_GameRes.nCountSec = 0;
			GameRes.g_GameRes.nCountSecTickCount = 0;
			if (GameEngine.m_Player1.GetInfo () != null) {
				GameEngine.m_Player1.GetInfo ().InitKoryoFlag ();
			}
			if (GameEngine.m_Player2.GetInfo () != null) {
				GameEngine.m_Player2.GetInfo ().InitKoryoFlag ();
			}
		}

		/// <summary>
		/// Resets the first entry of both the joseki list and the hint list, so it also covers the
		/// field that InitDrawHintMoves resets, then removes the board arrow.
		/// </summary>
		public static void InitDrawJongjokMoves () {
			GameEngine.m_DrawJongjokMoves [0].nSrcPos = 0;
			GameEngine.m_HintMoves [0].nSrcPos = 0;
			GameRes.g_GameRes.RemoveArrow ();
		}

		/// <summary>
		/// Builds a play setting and two player records from the user options and the play rule,
		/// reads the joseki files for the current mode, and hands everything to the engine.
		/// bNewGame 0 carries over each player's elapsed time. Any non-zero value is passed on to
		/// MM_SetPlayInfo as 1.
		/// </summary>
		public static void Setting2Engine (int bNewGame)
		{
			Global.GAME_MODE gameMode = Global.g_userInfo.GetGameMode ();
			GameEngine.SHOGI_PLAY_SETTING shogi_PLAY_SETTING = new GameEngine.SHOGI_PLAY_SETTING ();
			// The first player comes from the play rule for the current furikoma result, but board
			// edit and kifu input always force 0.
			shogi_PLAY_SETTING.nFirstPlayer = Global.g_playRule.GetFirstPlayer ((int)GameEngine.m_furikomaResult);
			if (gameMode == Global.GAME_MODE.MODE_BOARD_EDIT) {
				shogi_PLAY_SETTING.nFirstPlayer = 0;
			}
			if (gameMode == Global.GAME_MODE.MODE_KIFU_INPUT) {
				shogi_PLAY_SETTING.nFirstPlayer = 0;
			}
			shogi_PLAY_SETTING.nTeaiHatu = Global.g_playRule.GetTeaihatsu ();
			shogi_PLAY_SETTING.nPlayToEnd = 1;
			// Pair and dojo modes always use joseki, and other modes follow the option. Pattern
			// use follows the same option in every mode, including pair and dojo.
			if (Global.IsPairMode () || Global.IsDojoMode ()) {
				shogi_PLAY_SETTING.nUseJoseki = GameEngine.SS_USE_JOSEKI;
			} else {
				shogi_PLAY_SETTING.nUseJoseki = ((!Global.g_optionSetInfo.IsUseJoseki ()) ? GameEngine.SS_NO_JOSEKI : GameEngine.SS_USE_JOSEKI);
			}
			shogi_PLAY_SETTING.nPatternUse = ((!Global.g_optionSetInfo.IsUseJoseki ()) ? GameEngine.SS_NO_PATTERN : GameEngine.SS_USE_PATTERN);
			shogi_PLAY_SETTING.nViewKiki = (Global.g_optionSetInfo.IsShowKiki () ? 1 : 0);
			// The 0 or 1 view flag is cast straight to the global KIKI_MODE, so it becomes the
			// enum member with that numeric value.
			Global.g_nKiKiMode = (Global.KIKI_MODE)shogi_PLAY_SETTING.nViewKiki;
			if (Global.IsPairMode ()) {
				shogi_PLAY_SETTING.nRandomize = 1;
			} else {
				shogi_PLAY_SETTING.nRandomize = ((!Global.g_optionSetInfo.IsUseRandom ()) ? 0 : 1);
			}
			shogi_PLAY_SETTING.nViewJongJok = 1;
			// GetDojoJosekiName picks up to two joseki files and IDs from the dojo level, the
			// character and whether player 0 moves first. It returns the random ID kept in
			// m_nJosekiRandID, and that ID is passed back in on the next call. An empty file name
			// is sent to the reader as null with ID -1.
			if (Global.IsDojoMode ()) {
				string szJosekiFile = "";
				string szJosekiFile2 = "";
				int nJosekiID = -1;
				int nJosekiID2 = -1;
				int nRand = 1;
				GameEngine.m_nJosekiRandID = GameEngine.GetDojoJosekiName (Global.g_userInfo.GetDojoLevel (), Global.g_userInfo.GetDojoChara (), shogi_PLAY_SETTING.nFirstPlayer == 0, ref szJosekiFile, ref szJosekiFile2, ref nJosekiID, ref nJosekiID2, ref nRand, GameEngine.m_nJosekiRandID);
				if (szJosekiFile != "") {
					// Paths are built under streamingAssetsPath/Contents and encoded as code page
					// 932 bytes before reaching the native reader.
					ShogiDXLib.DoSS_ReadJongJokFile (System.Text.Encoding.GetEncoding (932).GetBytes (Application.streamingAssetsPath+"/Contents/" + szJosekiFile), nJosekiID);
				} else {
					ShogiDXLib.DoSS_ReadJongJokFile (null, -1);
				}
				if (szJosekiFile2 != "") {
					ShogiDXLib.DoSS_ReadJongJokFile_Dojo (System.Text.Encoding.GetEncoding (932).GetBytes (Application.streamingAssetsPath+"/Contents/" + szJosekiFile2), nJosekiID2);
				} else {
					ShogiDXLib.DoSS_ReadJongJokFile_Dojo (null, -1);
				}
			} else if (Global.IsPairMode ()) {
				string szJosekiFile = "";
				string szJosekiFile2 = "";
				int nJosekiID = -1;
				int nJosekiID2 = -1;
				if (szJosekiFile != "") {
					ShogiDXLib.DoSS_ReadJongJokFile (System.Text.Encoding.GetEncoding (932).GetBytes (Application.streamingAssetsPath+"/Contents/" + szJosekiFile), nJosekiID);
				} else {
					ShogiDXLib.DoSS_ReadJongJokFile (null, -1);
				}
				if (szJosekiFile2 != "") {
					ShogiDXLib.DoSS_ReadJongJokFile_Dojo (System.Text.Encoding.GetEncoding (932).GetBytes (Application.streamingAssetsPath+"/Contents/" + szJosekiFile2), nJosekiID2);
				} else {
					ShogiDXLib.DoSS_ReadJongJokFile_Dojo (null, -1);
				}
			} else {
				// Every mode other than dojo and pair reads one fixed joseki file with ID 0 and
				// passes null and -1 to the dojo reader.
				ShogiDXLib.DoSS_ReadJongJokFile (System.Text.Encoding.GetEncoding (932).GetBytes (Application.streamingAssetsPath+"/Contents/data/joseki/jyoseki9_0_2.kcj"), 0);
				ShogiDXLib.DoSS_ReadJongJokFile_Dojo (null, -1);
			}
			// Record 0 is always type 0 at level 0. Record 1 is type 1 for CPU games, type 0 for
			// 2P games and kifu input, and type 1 otherwise. Its level is the rule's CPU level
			// plus 1.
			GameEngine.SHOGI_PLAYER_INFO shogi_PLAYER_INFO = new GameEngine.SHOGI_PLAYER_INFO ();
			GameEngine.SHOGI_PLAYER_INFO shogi_PLAYER_INFO2 = new GameEngine.SHOGI_PLAYER_INFO ();
			shogi_PLAYER_INFO.m_nPlayerNum = 0;
			shogi_PLAYER_INFO2.m_nPlayerNum = 1;
			shogi_PLAYER_INFO.m_nPlayerType = 0;
			if (Global.IsCpuGame ()) {
				shogi_PLAYER_INFO2.m_nPlayerType = 1;
			} else if (Global.Is2PGame ()) {
				shogi_PLAYER_INFO2.m_nPlayerType = 0;
			} else if (gameMode == Global.GAME_MODE.MODE_KIFU_INPUT) {
				shogi_PLAYER_INFO2.m_nPlayerType = 0;
			} else {
				shogi_PLAYER_INFO2.m_nPlayerType = 1;
			}
			shogi_PLAYER_INFO.m_nPlayerLevel = 0;
			shogi_PLAYER_INFO2.m_nPlayerLevel = Global.g_playRule.GetCpuLevel () + 1;
			int nTimeIndex = 0;
			int nTimeIndex2 = 1;
			// Maps the engine's player slots to play-rule time indexes: in an even game the index
			// follows nFirstPlayer, under a handicap it is flipped. Example: HIRATE with
			// nFirstPlayer 1 gives nTimeIndex = 1 and nTimeIndex2 = 0; a handicap with nFirstPlayer 1 gives
			// nTimeIndex = 0 and nTimeIndex2 = 1.
			if (Global.g_playRule.GetTeaihatsu () == GameEngine.SS_TEAIHATU_HIRATE) {
				if (shogi_PLAY_SETTING.nFirstPlayer == 1) {
					nTimeIndex = 1;
					nTimeIndex2 = 0;
				} else {
					nTimeIndex = 0;
					nTimeIndex2 = 1;
				}
			} else if (shogi_PLAY_SETTING.nFirstPlayer == 1) {
				nTimeIndex = 0;
				nTimeIndex2 = 1;
			} else {
				nTimeIndex = 1;
				nTimeIndex2 = 0;
			}
			// A have time of -2 zeroes that player's byomi and kouryo count. m_cKouryoTime is
			// always 60, and m_nRemainKouryoCount starts equal to the kouryo count.
			int haveTime = Global.g_playRule.GetHaveTime (nTimeIndex);
			int byomi = Global.g_playRule.GetBoyomi (nTimeIndex);
			int kouryoCount = Global.g_playRule.GetKouryoCount (nTimeIndex);
			if (haveTime == -2) {
				byomi = 0;
				kouryoCount = 0;
			}
			shogi_PLAYER_INFO.m_cMainTime = haveTime;
			shogi_PLAYER_INFO.m_cByoyomi = byomi;
			shogi_PLAYER_INFO.m_cKouryoCount = kouryoCount;
			shogi_PLAYER_INFO.m_cKouryoTime = 60;
			shogi_PLAYER_INFO.m_nRemainKouryoCount = kouryoCount;
			int haveTime2 = Global.g_playRule.GetHaveTime (nTimeIndex2);
			int byomi2 = Global.g_playRule.GetBoyomi (nTimeIndex2);
			int kouryoCount2 = Global.g_playRule.GetKouryoCount (nTimeIndex2);
			if (haveTime2 == -2) {
				byomi2 = 0;
				kouryoCount2 = 0;
			}
			shogi_PLAYER_INFO2.m_cMainTime = haveTime2;
			shogi_PLAYER_INFO2.m_cByoyomi = byomi2;
			shogi_PLAYER_INFO2.m_cKouryoCount = kouryoCount2;
			shogi_PLAYER_INFO2.m_cKouryoTime = 60;
			shogi_PLAYER_INFO2.m_nRemainKouryoCount = kouryoCount2;
			// Only a non-new game copies elapsed times. It calls GetInfo on both players, so their
			// info must already be set.
			if (bNewGame == 0) {
				shogi_PLAYER_INFO.m_ElapsedTime = GameEngine.m_Player1.GetInfo ().m_ElapsedTime;
				shogi_PLAYER_INFO2.m_ElapsedTime = GameEngine.m_Player2.GetInfo ().m_ElapsedTime;
			}
			// Both player records and the play setting reach the engine before names, cursor and
			// other players are set.
			GameEngine.MM_SetPlayerInfos (shogi_PLAYER_INFO, shogi_PLAYER_INFO2, GameEngine.m_bIsMe1P);
			GameEngine.MM_SetPlayInfo (shogi_PLAY_SETTING, (bNewGame != 0) ? 1 : 0, "", "");
			GameEngine.SetPlayerNames ();
			GameEngine.BackCursorPos (false);
			GameEngine.DecideOtherPlayers ();
		}

		/// <summary>
		/// Recomputes time controls from the play rule for the setting already held by the engine,
		/// keeping its first player and handicap, and sends them back with the new-game flag 0.
		/// Unlike Setting2Engine, it reads the handicap from the engine's setting rather than the
		/// play rule. The slot-to-index mapping and the -2 rule are the same.
		/// </summary>
		public static void Setting2EngineTime ()
		{
			GameEngine.SHOGI_PLAY_SETTING sSSHOGI_PLAY_SETTING = new GameEngine.SHOGI_PLAY_SETTING ();
			GameEngine.MM_GetPlayInfo (ref sSSHOGI_PLAY_SETTING);
			GameEngine.SHOGI_PLAYER_INFO sSSHOGI_PLAYER_INFO = GameEngine.MM_Get1stPlayer ();
			GameEngine.SHOGI_PLAYER_INFO sSSHOGI_PLAYER_INFO2 = GameEngine.MM_Get2ndPlayer ();
			int nTimeIndex = 0;
			int nTimeIndex2 = 1;
			if (sSSHOGI_PLAY_SETTING.nTeaiHatu == GameEngine.SS_TEAIHATU_HIRATE) {
				if (sSSHOGI_PLAY_SETTING.nFirstPlayer == 1) {
					nTimeIndex = 1;
					nTimeIndex2 = 0;
				} else {
					nTimeIndex = 0;
					nTimeIndex2 = 1;
				}
			} else if (sSSHOGI_PLAY_SETTING.nFirstPlayer == 1) {
				nTimeIndex = 0;
				nTimeIndex2 = 1;
			} else {
				nTimeIndex = 1;
				nTimeIndex2 = 0;
			}
			int haveTime = Global.g_playRule.GetHaveTime (nTimeIndex);
			int byomi = Global.g_playRule.GetBoyomi (nTimeIndex);
			int kouryoCount = Global.g_playRule.GetKouryoCount (nTimeIndex);
			if (haveTime == -2) {
				byomi = 0;
				kouryoCount = 0;
			}
			sSSHOGI_PLAYER_INFO.m_cMainTime = haveTime;
			sSSHOGI_PLAYER_INFO.m_cByoyomi = byomi;
			sSSHOGI_PLAYER_INFO.m_cKouryoCount = kouryoCount;
			sSSHOGI_PLAYER_INFO.m_cKouryoTime = 60;
			sSSHOGI_PLAYER_INFO.m_nRemainKouryoCount = kouryoCount;
			int haveTime2 = Global.g_playRule.GetHaveTime (nTimeIndex2);
			int byomi2 = Global.g_playRule.GetBoyomi (nTimeIndex2);
			int kouryoCount2 = Global.g_playRule.GetKouryoCount (nTimeIndex2);
			if (haveTime2 == -2) {
				byomi2 = 0;
				kouryoCount2 = 0;
			}
			sSSHOGI_PLAYER_INFO2.m_cMainTime = haveTime2;
			sSSHOGI_PLAYER_INFO2.m_cByoyomi = byomi2;
			sSSHOGI_PLAYER_INFO2.m_cKouryoCount = kouryoCount2;
			sSSHOGI_PLAYER_INFO2.m_cKouryoTime = 60;
			sSSHOGI_PLAYER_INFO2.m_nRemainKouryoCount = kouryoCount2;
			// Elapsed times always come from the current PlayerInfo objects, so both must have
			// info set.
			sSSHOGI_PLAYER_INFO.m_ElapsedTime = GameEngine.m_Player1.GetInfo ().m_ElapsedTime;
			sSSHOGI_PLAYER_INFO2.m_ElapsedTime = GameEngine.m_Player2.GetInfo ().m_ElapsedTime;
			GameEngine.MM_SetPlayerInfos (sSSHOGI_PLAYER_INFO, sSSHOGI_PLAYER_INFO2, GameEngine.m_bIsMe1P);
			GameEngine.MM_SetPlayInfo (sSSHOGI_PLAY_SETTING, 0, "", "");
		}

		/// <summary>
		/// Formats elapsedTime seconds as hours, minutes and seconds, with ConvertIntToStr
		/// producing the minute and second parts. Example: 3725 seconds gives Hours 1, Minutes 2
		/// and Seconds 5. TimeSpan.Hours leaves out whole days, so 90000 seconds shows hour 1.
		/// </summary>
		public static string GetTimeTextForReplay (int playerIndex, int elapsedTime)
		{
			string szHours = "";
			string szMinutes = "";
			string szSeconds = "";
			TimeSpan timeSpan = new TimeSpan (0, 0, elapsedTime);
			szHours = timeSpan.Hours.ToString ();
			szMinutes = GameRes.g_GameRes.ConvertIntToStr (timeSpan.Minutes);
			szSeconds = GameRes.g_GameRes.ConvertIntToStr (timeSpan.Seconds);
			// Only index 0 yields the formatted text. It does so when player 1's main time is -2
			// or the elapsed time is within the main time; otherwise, and for any other index, the
			// result is "0:00:00".
			if (playerIndex == 0) {
				if (GameEngine.m_mPlayer1.m_cMainTime == -2) {
					return szHours + ":" + szMinutes + ":" + szSeconds;
				}
				if (elapsedTime <= GameEngine.m_mPlayer1.m_cMainTime) {
					return szHours + ":" + szMinutes + ":" + szSeconds;
				}
				return "0:00:00";
			}
			return "0:00:00";
		}

		/// <summary>
		/// Moves the engine's replay cursor by nCounter, or to the SS_REPLAY_START or SS_REPLAY_END
		/// marks, and returns the position the engine reports. Kifu info, movable positions, times
		/// and SetKifuPos are refreshed only while the player info panel is active.
		/// </summary>
		public static int MoveReplay_Rel (int nCounter)
		{
			int nPos = ShogiDXLib.DoSS_Replay_Rel (nCounter);
			if (GameRes.g_GameRes.playerInfo_Root.activeSelf) {
				GameRes.g_GameRes.UpdateKifuInfo (nPos);
				GameEngine.ResetMoveablePos ();
				GameEngine.CalculateTimeOnPos (nPos);
				GameEngine.SetKifuPos (nPos);
			}
			return nPos;
		}

		/// <summary>
		/// Brings the UI to replay position nPos. The engine's down and up kouryo remaining counts
		/// go to the players picked by m_pDownPlayer and m_pUpPlayer. The counters are then reset
		/// before the cursor moves, the times at nPos are computed and the whole board is redrawn.
		/// </summary>
		public static void SetKifuPos (int nPos)
		{
			GameEngine.PLAY_SETTING pLAY_SETTING = new GameEngine.PLAY_SETTING ();
			ShogiDXLib.DoSS_GetPlayInfo (pLAY_SETTING);
			GameEngine.m_pDownPlayer.GetInfo ().m_nRemainKouryoCount = pLAY_SETTING.nDownKouryo;
			GameEngine.m_pUpPlayer.GetInfo ().m_nRemainKouryoCount = pLAY_SETTING.nUpKouryo;
			GameEngine.ResetTimeCount ();
			GameEngine.SetKifuCursorPos (nPos);
			GameEngine.CalculateTimeOnPos (nPos);
			GameEngine.UpdateBoard (GameEngine.DRAW_TYPE.ALL_BOARD);
		}

		/// <summary>
		/// Handles replay buttons by ID: 1 goes to the start, 2 and 3 step back, 4 stops the
		/// timers, 5 and 6 step forward, 7 jumps ten back, 8 jumps ten forward and 9 goes to the
		/// end. It returns the new position, or -1 when a step is blocked or MoveKoma fails, or
		/// when the ID is 4 or unknown.
		/// </summary>
		public static int OnController (int nID, bool isAudio = true)
		{
			int nShowpointAnime;
			// Point animation is off during auto play. Piece tweening is off in the graph state,
			// or when animation is disabled or has zero frames.
			if (GameEngine.m_bAutoPlay != 0) {
				nShowpointAnime = 0;
			} else {
				nShowpointAnime = 1;
			}
			int bShowpointAnime = nShowpointAnime;
			int nCurPos = ShogiDXLib.DoSS_GetCurrentPos (0);
			int nKifuSize = ShogiDXLib.DoSS_GetKifuSize (GameEngine.SS_KIFU_ONLY);
			int result = -1;
			int nWithDoTweenAnim;
			if (GameEngine.m_state == GameEngine.GAME_STATE.STATE_KEISEI_GRAPH) {
				nWithDoTweenAnim = 0;
			} else if (GameEngine.m_boardOption.bKomaAnim == 0 || GameEngine.m_boardOption.nKomaAnimFrames == 0) {
				nWithDoTweenAnim = 0;
			} else {
				nWithDoTweenAnim = 1;
			}
			int bWithDoTweenAnim = nWithDoTweenAnim;
			switch (nID) {
			case 1:
				GameEngine.MoveReplay_Rel (GameEngine.SS_REPLAY_START);
				nCurPos = 0;
				GameEngine.SetKifuPos (nCurPos);
				result = nCurPos;
				break;
			case 2: {
				if (nCurPos < 1) {
					return -1;
				}
				if (GameEngine.MoveKoma (GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD, null, bShowpointAnime, bWithDoTweenAnim) < 0) {
					return -1;
				}
				nCurPos = ShogiDXLib.DoSS_GetCurrentPos (0);
				return nCurPos;
			}
			case 3:
				// The auto-back timer, like the auto-play timer in case 5, starts before the
				// boundary check, so it still starts when the cursor is already at the start or
				// end.
				GameEngine.StartTimer (GameEngine.TimeReplay.TM_AUTOBACK);
				if (nCurPos < 1) {
					return -1;
				}
				if (GameEngine.MoveKoma (GameEngine.PLACE_TYPE.PLACE_KIFU_BACKWORD, null, bShowpointAnime, bWithDoTweenAnim) < 0) {
					return -1;
				}
				nCurPos = ShogiDXLib.DoSS_GetCurrentPos (0);
				return nCurPos;
			case 4:
				GameEngine.EndTimer (GameEngine.TimeReplay.TM_AUTOPLAY);
				GameEngine.EndTimer (GameEngine.TimeReplay.TM_AUTOBACK);
				GameEngine.EndTimer (GameEngine.TimeReplay.TM_THINK);
				break;
			case 5:
				GameEngine.StartTimer (GameEngine.TimeReplay.TM_AUTOPLAY);
				// nCurPos >= nKifuSize means the last move is already shown, so forward steps
				// return -1.
				if (nCurPos >= nKifuSize) {
					return -1;
				}
				if (GameEngine.MoveKoma (GameEngine.PLACE_TYPE.PLACE_KIFU_FORWORD, null, bShowpointAnime, bWithDoTweenAnim) < 0) {
					return -1;
				}
				nCurPos = ShogiDXLib.DoSS_GetCurrentPos (0);
				return nCurPos;
			case 6:
				if (nCurPos >= nKifuSize) {
					return -1;
				}
				if (GameEngine.MoveKoma (GameEngine.PLACE_TYPE.PLACE_KIFU_FORWORD, null, bShowpointAnime, bWithDoTweenAnim) < 0) {
					return -1;
				}
				nCurPos = ShogiDXLib.DoSS_GetCurrentPos (0);
				return nCurPos;
			case 7:
				if (nCurPos < 1) {
					return -1;
				}
				// Ten-move jumps stop at the ends. At position 7, going back goes to
				// SS_REPLAY_START. With 45 moves at position 40, 45 - 40 = 5 < 10, so going
				// forward goes to SS_REPLAY_END. The move at the landing position is then read so
				// its piece sound plays.
				if (nCurPos < 10) {
					nCurPos = GameEngine.MoveReplay_Rel (GameEngine.SS_REPLAY_START);
				} else {
					nCurPos = GameEngine.MoveReplay_Rel (-10);
				}
				GameEngine.SetKifuPos (nCurPos);
				result = nCurPos;
				{
					GameEngine.MOVE move7 = new GameEngine.MOVE ();
					ShogiDXLib.DoSS_GetKifuMove (move7, nCurPos, 0, 0);
					GameEngine.PlayKomaSound (move7);
					break;
				}

			case 8:
				if (nCurPos >= nKifuSize) {
					return -1;
				}
				if (nKifuSize - nCurPos < 10) {
					nCurPos = GameEngine.MoveReplay_Rel (GameEngine.SS_REPLAY_END);
				} else {
					nCurPos = GameEngine.MoveReplay_Rel (10);
				}
				GameEngine.SetKifuPos (nCurPos);
				result = nCurPos;
				{
					GameEngine.MOVE move8 = new GameEngine.MOVE ();
					ShogiDXLib.DoSS_GetKifuMove (move8, nCurPos, 0, 0);
					GameEngine.PlayKomaSound (move8);
					break;
				}

			case 9:
				// Jumping to the end needs at least one recorded move.
				if (nKifuSize < 1) {
					return -1;
				}
				nCurPos = GameEngine.MoveReplay_Rel (GameEngine.SS_REPLAY_END);
				GameEngine.SetKifuPos (nCurPos);
				result = nCurPos;
				break;
			}
			return result;
		}

		/// <summary>
		/// nLastPos -1 first cuts the engine kifu at the engine's own current position, then trims
		/// to that position. -2 trims to 0 and also resets every m_pKifu entry. Any other value is
		/// the position to keep up to.
		/// </summary>
		public static void DeleteKifuList (int nLastPos)
		{
			int nTrimPos = nLastPos;
			if (nLastPos == -1) {
				ShogiDXLib.DoSS_InitMoveKifu (GameEngine.SS_DEL_KIFU, nLastPos);
				nTrimPos = ShogiDXLib.DoSS_GetCurrentPos (0);
			} else if (nLastPos == -2) {
				nTrimPos = 0;
			}
			GameRes.g_GameRes.UpdateKifuInfo (nTrimPos);
			// Trims the move strings so that the last index equals nTrimPos (Count becomes nTrimPos + 1).
			// Example: 11 strings and nTrimPos 4 remove indexes 10 down to 5. Nothing changes when the
			// list is already that short.
			int nLastIndex = GameEngine.m_sKifuStrings.Count - 1;
			if (nLastIndex > nTrimPos) {
				while (nTrimPos < nLastIndex) {
					GameEngine.m_sKifuStrings.RemoveAt (nLastIndex);
					nLastIndex--;
				}
				// The engine record, cursor and game result change only when strings were removed.
				// With nothing to trim, only the kifu info display and the -2 reset run.
				GameEngine.DeleteItem (nTrimPos);
				// Position 0 reinitialises the whole engine record; otherwise the record is cut
				// after nTrimPos.
				if (nTrimPos == 0) {
					ShogiDXLib.DoSS_InitMoveKifu (GameEngine.SS_INIT_KIFU, -1);
				} else {
					ShogiDXLib.DoSS_InitMoveKifu (GameEngine.SS_DEL_KIFU, nTrimPos);
				}
				GameEngine.SetKifuCursorPos (nTrimPos);
				GameEngine.pdoc_m_InfoGame_sGameResult = "";
			}
			if (nLastPos == -2) {
				for (int i = 0; i < GameEngine.m_pKifu.Length; i++) {
					GameEngine.m_pKifu [i].Reset ();
				}
			}
		}

		/// <summary>
		/// Runs its setup once, because m_bFirstInited returns early on later calls. It hides the
		/// player icons and, for a plain new game, shows the VS CPU or VS 2P button bar. Extended
		/// continued games then start directly, other continued or replay games enter preview, new
		/// and kifu-input games start fresh, and board edit only sets the game state.
		/// </summary>
		public static void OnShowWindow (bool bShowHide = true)
		{
			if (GameEngine.m_bFirstInited != 0) {
				return;
			}
			PlayerInfoRootControl.ME.ShowPlayerIcon(false);
			if (!Global.IsContinueGame ()&& GameEngine.m_bKifuReplayMode == 0&& Global.IsNewGame()&& !Global.IsDojoMode()&& !Global.IsPairMode()&& !Global.IsRatingMode()) {
				// Opponent tab selection 0 shows the CPU buttons, and any other value shows the 2P
				// buttons.
				if (GameRes.g_GameRes.selOppTabObj.GetComponent<SelOppTab> ().g_nSelOppSelect == 0) {
					ControlButton_Root.Instance.ShowSelctedButtonRoot (ControlButton_Root.BUTTON_ROOT.VSCPU);
				} else {
					ControlButton_Root.Instance.ShowSelctedButtonRoot (ControlButton_Root.BUTTON_ROOT.VS2P);
				}
			}
			Global.GAME_MODE gameMode = Global.g_userInfo.GetGameMode();
			if (GameEngine.m_bFirstInited == 0) {
				GameEngine.m_bFirstInited = 1;
				if (Global.IsContinueGame () || GameEngine.m_bKifuReplayMode != 0) {
					if (GameEngine.IsExGameMode () || Global.IsDojoMode () || Global.g_userInfo.GetGameMode () == Global.GAME_MODE.GAME_MODE_DOJO_CONT || Global.g_userInfo.GetGameMode () == Global.GAME_MODE.GAME_MODE_RATING_CONT || Global.IsPairMode () || Global.g_userInfo.GetGameMode () == Global.GAME_MODE.GAME_MODE_PAIR_CONT) {
						GameEngine.SetGameState ();
						GameEngine.StartExContGame ();
					} else {
						GameEngine.SetState (GameEngine.GAME_STATE.STATE_PREVIEW);
						GameEngine.PreviewContGame ();
					}
				} else if (Global.IsNewGame () || Global.IsKifuInput ()) {
					GameEngine.SetGameState ();
					GameEngine.ResetMoveItemPtr (0);
					GameEngine.StartNewGame ();
				} else if (gameMode == Global.GAME_MODE.MODE_BOARD_EDIT) {
					GameEngine.SetGameState ();
				}
				Global.Enable2PApplet (true);
			}
		}

		/// <summary>
		/// The flag is 1 while paused and 0 otherwise, and IsPauseThinkTimer returns it unchanged.
		/// </summary>
		public static void PauseThinkTimer () {
			GameEngine.m_bPauseThinkTimer = 1;
		}

		public static void ResumeThinkTimer () {
			GameEngine.m_bPauseThinkTimer = 0;
		}

		public static int IsPauseThinkTimer () {
			return GameEngine.m_bPauseThinkTimer;
		}

		/// <summary>
		/// Sets start status 2 and shows the player icons. PostRunStartExContGame is called here
		/// only when ShowStartAnim returns false.
		/// </summary>
		public static void StartExContGame ()
		{
			GameEngine.m_nStartStatus = 2;
			PlayerInfoRootControl.ME.ShowPlayerIcon(true);
			if (!GameEngine.ShowStartAnim ()) {
				GameEngine.PostRunStartExContGame ();
			}
		}

		/// <summary>
		/// Finishes starting an extended continued game. It shows the dojo or pair panel, sets
		/// status and voice, and plays BGM. It then changes turn, sets the start cursor and
		/// redraws, and it starts the think timer last.
		/// </summary>
		public static void PostRunStartExContGame ()
		{
			if (Global.IsDojoMode ()) {
				GameRes.g_GameRes.dojo_Root.SetActive (true);
				GameEngine.SetFace (1, true, false, true, false);
			}
			if (Global.IsPairMode ()) {
				GameRes.g_GameRes.pair_Root.SetActive (true);
				GameEngine.SetFace (1, true, false, true, false);
			}
			GameEngine.SS_SetStatus (2, -1, 1);
			GameEngine.PlayManVoice (1, 0);
			GameEngine.m_bMustPlayTitleBgm = 0;
			GameEngine.PlayBGM_ByState (true);
			GameEngine.ChangeTurn ();
			GameEngine.SetStartCursorPos ();
			GameEngine.UpdateBoard (GameEngine.DRAW_TYPE.ALL_BOARD);
			GameEngine.StartTimer (GameEngine.TimeReplay.TM_THINK);
		}

		/// <summary>
		/// Puts a continued game into preview with status 1 and BGM. OnController(9) jumps the
		/// replay to the last move, and the play setting is then resent with the new-game flag 0.
		/// </summary>
		public static void PreviewContGame ()
		{
			GameEngine.SS_SetStatus (1, -1, 1);
			GameEngine.PlayBGM_ByState (true);
			PlayerInfoRootControl.ME.ShowPlayerIcon(true);
			GameEngine.OnController (9, true);
			GameEngine.Setting2Engine_Jongjok (false);
			SetStartCursorPos ();
			GameEngine.UpdateBoard (GameEngine.DRAW_TYPE.ALL_BOARD);
		}

		public static void SaveLogFile (string content) {
			return;
		}

		/// <summary>
		/// Builds a game in this order: OnCreate_GameWnd, further flag resets and board options,
		/// Start and InitLogic, the mode initializer, saved state for continued games, and finally
		/// rotation and a full redraw.
		/// </summary>
		public static void OnInitWindow()
		{
			GameEngine.OnCreate_GameWnd ();
			GameEngine.m_bComInStartThinkFunc = 1;
			GameEngine.m_bAnimThink = 0;
			GameEngine.m_bHintUse = 0;
			GameEngine.m_bRotateable = 1;
			GameEngine.m_nUserRotateDownPlayNo = 0;
			GameEngine.m_bShowGameMessage = 0;
			GameEngine.m_bShowGameMessageStart = 0;
			GameEngine.m_bKaokoiChecked_1 = false;
			GameEngine.m_bSenpoChecked_1 = false;
			GameEngine.m_bKaokoiChecked_2 = false;
			GameEngine.m_bSenpoChecked_2 = false;
			Global.g_nKiKiMode = Global.KIKI_MODE.KIKI_NONE;
			GameEngine.UpdateBoardOption ();
			if (Global.Is2PGame ()) {
				GameEngine.m_bIsMe1P = 1;
			} else {
				GameEngine.m_bIsMe1P = 1;
			}
			GameEngine.m_bMustPlayTitleBgm = 1;
			Global.GAME_MODE gameMode = Global.g_userInfo.GetGameMode ();
			// Kifu replay switches to a CPU or 2P continued mode so the later continue checks
			// apply. Any other source returns before Start. The local gameMode keeps
			// MODE_KIFU_REPLAY, so the switch below still calls InitKifuReplayGame.
			if (gameMode == Global.GAME_MODE.MODE_KIFU_REPLAY) {
				GameEngine.m_bKifuReplayMode = 1;
				GameEngine.ExportGlobalInfos ();
				GameEngine.m_furikomaResult = GameEngine.GetFurikomaResult ();
				if (Global.IsCpuGame ()) {
					Global.g_userInfo.SetGameMode (Global.GAME_MODE.MODE_CPU_CONT);
				} else if (Global.Is2PGame () || Global.IsKifuInput ()) {
					Global.g_userInfo.SetGameMode (Global.GAME_MODE.MODE_2P_CONT);
				} else {
					return;
				}
			}
			GameEngine.Start ();
			GameEngine.InitLogic ();
			if (Global.IsDojoMode ()) {
				ShogiDXLib.DoSetGameType (1);
			} else {
				ShogiDXLib.DoSetGameType (0);
			}
			switch (gameMode) {
			case Global.GAME_MODE.MODE_CPU_CONT:
				GameEngine.InitCpuContGame ();
				break;
			case Global.GAME_MODE.MODE_CPU_NEW:
				GameEngine.InitCpuNewGame ();
				break;
			case Global.GAME_MODE.MODE_2P_CONT:
				GameEngine.Init2pContGame ();
				break;
			case Global.GAME_MODE.MODE_2P_NEW:
				GameEngine.Init2pNewGame ();
				break;
			// Any running time coroutine is stopped before TimeCountProc starts, so only one copy
			// runs.
			case Global.GAME_MODE.MODE_KIFU_INPUT:
				GameEngine.InitKifuInputGame ();
				if (GameRes.g_GameRes.cTimeProc != null) {
					GameRes.g_GameRes.StopCoroutine (GameRes.g_GameRes.cTimeProc);
				}
				GameRes.g_GameRes.cTimeProc = GameRes.g_GameRes.StartCoroutine (GameEngine.TimeCountProc ());
				break;
			case Global.GAME_MODE.MODE_KIFU_REPLAY:
				GameEngine.InitKifuReplayGame ();
				break;
			case Global.GAME_MODE.GAME_MODE_DOJO:
				GameEngine.InitDojoGame (1);
				break;
			case Global.GAME_MODE.GAME_MODE_PAIR:
				GameEngine.InitPairGame (1);
				break;
			case Global.GAME_MODE.GAME_MODE_ROOM:
				GameEngine.InitRoomGame ();
				break;
			case Global.GAME_MODE.GAME_MODE_TUME:
				GameEngine.InitTumeGame ();
				break;
			case Global.GAME_MODE.GAME_MODE_TESUJI:
				GameEngine.InitTesujiGame ();
				break;
			case Global.GAME_MODE.GAME_MODE_DOJO_NEW:
				GameEngine.InitDojoGame (1);
				break;
			case Global.GAME_MODE.GAME_MODE_DOJO_CONT:
				GameEngine.InitDojoGame (0);
				break;
			case Global.GAME_MODE.GAME_MODE_PAIR_NEW:
				GameEngine.InitPairGame (1);
				break;
			case Global.GAME_MODE.GAME_MODE_PAIR_CONT:
				GameEngine.InitPairGame (0);
				break;
			case Global.GAME_MODE.GAME_MODE_RATING_NEW:
				GameEngine.InitRatingGame (1);
				break;
			case Global.GAME_MODE.GAME_MODE_RATING_CONT:
				GameEngine.InitRatingGame (0);
				break;
			}
			// Extended modes load their own state. Other modes show the select bar, load the saved
			// state, enter preview and reload the move strings.
			if (Global.IsContinueGame () || GameEngine.m_bKifuReplayMode != 0) {
				if (GameEngine.IsExGameMode () || Global.IsDojoMode () || Global.g_userInfo.GetGameMode () == Global.GAME_MODE.GAME_MODE_DOJO_CONT || Global.g_userInfo.GetGameMode () == Global.GAME_MODE.GAME_MODE_RATING_CONT || Global.IsPairMode () || Global.g_userInfo.GetGameMode () == Global.GAME_MODE.GAME_MODE_PAIR_CONT) {
					GameEngine.LoadExContState ();
				} else {
					GameRes.g_GameRes.controlButton_Root.SetActive (true);
					ControlButton_Root.Instance.ShowSelctedButtonRoot (ControlButton_Root.BUTTON_ROOT.SELECT);
					GameEngine.LoadGameState ();
					GameEngine.SetState (GameEngine.GAME_STATE.STATE_PREVIEW);
					GameEngine.LoadMoveString ();
				}
			}
			GameEngine.SetRotateBoard (null);
			GameEngine.UpdateBoard (GameEngine.DRAW_TYPE.ALL_BOARD);
			GameEngine.ResetMoveablePos ();
			GameRes.g_GameRes.HideCursor ();
			// Kifu infos are reset only for games that are not continued.
			if (!Global.IsContinueGame ()) {
				GameRes.g_GameRes.InitKifuInfos ();
			}
		}

		/// <summary>
		/// Copies the display options into a BOARD_OPTION as 1/0 flags and applies it. Rotation is
		/// always 0, and extended game modes force kiki off even when the option is on.
		/// </summary>
		public static void UpdateBoardOption () {
			GameEngine.BOARD_OPTION bOARD_OPTION = new GameEngine.BOARD_OPTION();
			bOARD_OPTION.bShowSujiDan = (Global.g_optionSetInfo.IsShowSujiDan() ? 1 : 0);
			bOARD_OPTION.bKomaAnim = (Global.g_optionSetInfo.IsKomaAnim() ? 1 : 0);
			bOARD_OPTION.bShowLastMoveMark = (Global.g_optionSetInfo.IsShowLastMove() ? 1 : 0);
			bOARD_OPTION.bShowMovablePos = (Global.g_optionSetInfo.IsShowMoveables() ? 1 : 0);
			bOARD_OPTION.bShowKiki = (Global.g_optionSetInfo.IsShowKiki() ? 1 : 0);
			bOARD_OPTION.nKomaType = Global.g_optionSetInfo.GetKomaType();
			bOARD_OPTION.bRotateBoard = 0;
			if (GameEngine.IsExGameMode()) {
				bOARD_OPTION.bShowKiki = 0;
			}
			GameEngine.SetBoardOption(bOARD_OPTION);
		}

		/// <summary>
		/// Reads the engine's current play setting and writes it back unchanged, so only the
		/// new-game flag given here differs.
		/// </summary>
		public static void Setting2Engine_Jongjok (bool bNewGame)
		{
			int bFlag = (bNewGame ? 1 : 0);
			GameEngine.SHOGI_PLAY_SETTING settings = new GameEngine.SHOGI_PLAY_SETTING ();
			GameEngine.MM_GetPlayInfo (ref settings);
			GameEngine.MM_SetPlayInfo (settings, bFlag, "", "");
		}

	}
}
