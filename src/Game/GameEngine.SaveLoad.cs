/*
 * Moves pieces on the board and loads or saves game records (kifu) in three forms: room files,
 * tsume (mating-problem) files and serialized save slots. Every loader fills m_pKifuData, which is
 * re-read from m_stopData.m_kifuData before use, and sets m_bRightKifu from a checksum computed by
 * GetCheckSum. Save_SS_Interface replays the stored kifu into the external ShogiDXLib engine, and
 * Load_SS_Interface reads the engine's position and moves back into the same five-byte move
 * records. ExportGlobalInfos and ImportGlobalInfos copy rules and game mode between m_stopData and
 * Global, and the InitForLoadKifu methods then switch the UI to the game window.
 */
using System.IO;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

namespace Game
{
	public partial class GameEngine
	{
		/// <summary>
		/// Returns -1 when there is no move to make and 1 otherwise. Kifu forward and backward
		/// steps are handed to the MoveKomaAniForReplay coroutine and return right away; other
		/// moves are placed at once through PlaceMove.
		/// </summary>
		public static int MoveKoma( PLACE_TYPE placeMethod, MOVE pMove, int bBlock, int bKomaAnim )
		{
			int ret;
			KomaBoard cKomaSrd;
			KomaBoard cKomaDst, cKomaDst1, cKomaSrc;
			KomaBoard[] pObj;
			KomaBoard[] pObj_;
			bool bPlace;
			bool bAnim;


			// Clears the pick state so that the next TouchKomaBoard call is handled as a fresh
			// MouseDown rather than a MouseUp.
			m_bPick = 0;

			// Animation is used only when the option is on and has a nonzero frame count.
			if( m_boardOption.bKomaAnim == 0 || m_boardOption.nKomaAnimFrames == 0 )
			{
				bAnim = false;
			}
			else
			{
				bAnim = true;
			}

			int nCurrentPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
			MOVE pMoveNew = new MOVE();

			// Forward replay reads the move after the current position, so at position 4 it
			// fetches kifu move 5.
			if( placeMethod == PLACE_TYPE.PLACE_KIFU_FORWORD )
			{
				GameExtern.ShogiDXLib.DoSS_GetKifuMove( pMoveNew, nCurrentPos+1, 0, 0 );
				pMove = pMoveNew;

				if( GameExtern.ShogiDXLib.DoSS_IsRotated() != 0 ) GameExtern.ShogiDXLib.DoRotateMove( pMove );

				if( pMove == null ) return -1;

				ControlButton_Root.Instance.SetKifuReplaying( true );
				GameRes.g_GameRes.StartCoroutine(MoveKomaAniForReplay( pMove, placeMethod, bBlock, bKomaAnim ));
				return 1;
			}
			else if( placeMethod == PLACE_TYPE.PLACE_KIFU_BACKWORD )
			{
				// Backward replay reads the move at the current position and swaps its source and
				// destination, so the coroutine animates the piece back to where it came from.
				GameExtern.ShogiDXLib.DoSS_GetKifuMove( pMoveNew, nCurrentPos, 0, 0 );
				pMove = pMoveNew;

				if( GameExtern.ShogiDXLib.DoSS_IsRotated() != 0 ) GameExtern.ShogiDXLib.DoRotateMove( pMove );

				if( pMove == null ) return -1;

				int temp = pMove.nSrcPos;
				pMove.nSrcPos = pMove.nDstPos;
				pMove.nDstPos = temp;

				ControlButton_Root.Instance.SetKifuReplaying( true );
				GameRes.g_GameRes.StartCoroutine(MoveKomaAniForReplay( pMove, placeMethod, bBlock, bKomaAnim ));
				return 1;
			}
			else
			{
				if( pMove == null ) return -1;

				m_moveKomaAnim = pMove;
				// A negative source square is a drop from the piece stand, so there is no board
				// piece to look up.
				if( pMove.nSrcPos < 0 )
				{
					// 駒台
					PlaceMove( placeMethod, pMove, bAnim );
					return 1;
				}
				else
				{
					cKomaSrd = KomaBoard.getObject( pMove.nSrcPos, -1 );
					cKomaDst = KomaBoard.getObject( pMove.nDstPos, -1 );
					cKomaDst1 = KomaBoard.getObject( pMove.nDstPos, -1 );

					pObj = new KomaBoard[2];
					pObj_ = new KomaBoard[2];

					if( placeMethod != PLACE_TYPE.PLACE_KIFU_BACKWORD )
					{
						pObj[0] = cKomaSrd; 
						pObj[1] = cKomaDst; 
					}
					else
					{
						pObj[0] = cKomaDst; 
						pObj[1] = cKomaSrd; 
					}

					if( placeMethod != PLACE_TYPE.PLACE_KIFU_BACKWORD )
					{
						pObj_[0] = cKomaDst; 
						pObj_[1] = cKomaDst1; 
					}
					else
					{
						pObj_[0] = cKomaDst1; 
						pObj_[1] = cKomaDst; 
					}

					// With blocking set, the move is placed immediately and the moving flag is
					// cleared.
					if( bBlock != 0 )
					{
						m_bMovingKoma = false;
						PlaceMove( placeMethod, pMove, bAnim );

						if( IsKomaAte( pMove ) != 0 )
						{
							// On a capture, the captured piece is looked up at stand position 255
							// with its side flipped across MASK_GOTE: a kind below MASK_GOTE gets
							// MASK_GOTE added, otherwise MASK_GOTE is subtracted.
							cKomaDst = KomaBoard.getObject(255,(pMove.nSrcKind < MASK_GOTE)? MASK_GOTE + pMove.nSrcKind : pMove.nSrcKind - MASK_GOTE);
						}

						m_bMovingKoma = false;
						ret = 1;
					}
					else
					{
						// When not blocking, the move is placed here only if bKomaAnim is 0; with
						// bKomaAnim nonzero this method places nothing.
						if( bKomaAnim == 0 )
						{
							if( IsKomaAte( pMove ) != 0 )
							{
								if( bKomaAnim == 0 )
								{
									PlaceMove( placeMethod, pMove, bAnim );
									ret = 1;
								}
							}
							else
							{
								PlaceMove( placeMethod, pMove, bAnim );
								m_bMovingKoma = false;
								ret = 1;
							}
						}
					}

				}
			}
			return 1;
		}

		public static int IsKomaMoving()
		{
			if( !m_bMovingKoma ) return 0;
			return 1;
		}

		/// <summary>
		/// Input is ignored while keys are disabled; m_bPick alternates the handling between
		/// picking up a piece and putting it down.
		/// </summary>
		public static void TouchKomaBoard( GameObject clickedObj )
		{
			if( !GameRes.g_GameRes.IsEnableKey() )
				return;
			if( m_bPick == 0 )
			{
				MouseDown( clickedObj );
			}
			else
			{
				MouseUp( clickedObj );
			}
		}

		/// <summary>
		/// Resets the stop data and its text fields and clears both kifu flags. An auto-save slot
		/// ID of -1 means no slot is set.
		/// </summary>
		public static void Init()
		{
			m_stopData = new GAME_STOP_DATA();
			m_szkifuContentInfo1 = "";
			m_szkifuContentInfo2 = "";
			m_szkifuDataTitle = "";

			m_pKifuData = m_stopData.m_kifuData;
			m_stopData.m_furikomaResult = MM_SENTE.MM_FURIKOMA;

			m_bRightKifu = 0;
			m_bRomKifu = 0;

			m_sysData.m_chPlayerName = "";
			m_sysData.m_bPauseData[0] = 0;
			m_sysData.m_bPauseData[1] = 0;
			m_sysData.m_bPauseData[2] = 0;

			m_nAutoSaveSlotID = -1;
		}

		//---------------------------------------
		// 公開ファイルを読む
		//---------------------------------------
		public static int LoadRoomKifu(string fname)
		{
			// Room file layout: from byte 4, 81 board bytes, 8 bytes for each piece stand, the
			// turn byte at 101, two bytes at 102–103, the move count at 104, and five-byte move
			// records from byte 108.
			ROOM_DATA TempData = new ROOM_DATA();
			m_pKifuData = m_stopData.m_kifuData;
			m_bRightKifu = 0;

			// The whole file is read at once; a file shorter than the offsets read below throws
			// IndexOutOfRangeException.
			byte[] bytes = System.IO.File.ReadAllBytes(fname);


			for( int i = 4; i < 85; i++ ) TempData.byIniBoardX2[i-4] = bytes[i];
			for( int i = 85; i < 93; i++ ) TempData.byIniUpDai[i-85] = bytes[i];
			for( int i = 93; i < 101; i++ ) TempData.byIniDownDai[i-93] = bytes[i];
			TempData.byIniTurn = bytes[101];

			TempData.byNoUse[0] = bytes[102];
			TempData.byNoUse[1] = bytes[103];
			TempData.nMoves = bytes[104];

			// Fills move records five bytes at a time; with nMoves = 3, bytes 108–122 are read,
			// and (i-108)/5 selects the record while (i-108)%5 selects the byte within it.
			for( int i = 108; i < (108 + (5 * TempData.nMoves)); i++ ) TempData.moveData[(i-108)/5].data[(i-108)%5] = bytes[i];

			m_pKifuData.dwCheckSum		= TempData.dwCheckSum;
			// Room files carry no player, level, handicap, time or kouryo fields, so these are set
			// to zero.
			m_pKifuData.chUpPlayer		= 0;
			m_pKifuData.chDownPlayer		= 0;

			for (int i = 0; i < 9; i++){
				for (int j = 0; j < 9; j++){
					m_pKifuData.byIniBoard(i,j,TempData.byIniBoard(i,j));
				}
			}

			for (int i = 0; i < 8; i++){
				m_pKifuData.byIniUpDai[i]		= TempData.byIniUpDai[i];
				m_pKifuData.byIniDownDai[i]	= TempData.byIniDownDai[i];
			}
			m_pKifuData.byIniTurn		= TempData.byIniTurn;

			m_pKifuData.chUpLevel		= 0;
			m_pKifuData.chDownLevel		= 0;
			m_pKifuData.chTeai			= 0;
			m_pKifuData.chUpTime		= 0;
			m_pKifuData.chDownTime		= 0;
			m_pKifuData.chUpByoyomi		= 0;
			m_pKifuData.chDownByoyomi	= 0;

			m_pKifuData.chUpKouryo		= 0;
			m_pKifuData.chDownKouryo	= 0;
			m_pKifuData.nMoves			= TempData.nMoves;
			for( int i = 0; i < TempData.moveData.Length; i++ ) m_pKifuData.moveData[i] = TempData.moveData[i];

			// Copies the current no-undo, no-hint, three-choice mode and joseki random ID settings
			// into the stop data, and marks the record as a two-player game.
			SetFurikomaResult( MM_SENTE.MM_1P );
			SetMataFlagInStop( m_bNoMata );
			SetHintFlagInStop( m_bNoHint );
			Set3SelModeFlagInStop( m_bNo3Mode );
			SetJongjokRandIDFlagInStop( m_nJosekiRandID );

			m_stopData.m_gameMode = Global.GAME_MODE.MODE_2P_NEW;

			// 互換性のためにとりあえずセットしておく
			m_stopData.m_rule.nCpuLevel     = 1;
			m_stopData.m_rule.nFirstPlayer  = 0;
			m_stopData.m_rule.nTeaihatsu    = 0;
			m_stopData.m_rule.n1PHaveTime   = 0;
			m_stopData.m_rule.n1PBoyomi     = 0;
			m_stopData.m_rule.n1PTimeCount  = 0;
			m_stopData.m_rule.n2PHaveTime   = 0;
			m_stopData.m_rule.n2PBoyomi     = 0;
			m_stopData.m_rule.n2PTimeCount  = 0;

			// Both flags are set only after every field has been copied, so a read that throws
			// partway leaves m_bRightKifu at 0.
			m_bRightKifu = 1;
			m_bRomKifu = 1;

			return 1;
		}

		//---------------------------------------
		// 詰将棋ファイルを読む
		//---------------------------------------
		public static int LoadTumiKifu(string fname)
		{
			// Tsume file layout: difficulty at byte 4, the count at 5, players at 6–7, board at
			// 8–88, piece stands at 89–104, turn at 105, nine settings bytes at 106–114, the move
			// count at 115, and move records from 116.
			TUMI_DATA TempData = new TUMI_DATA();

			m_pKifuData = m_stopData.m_kifuData;
			m_bRightKifu = 0;

			byte[] bytes = System.IO.File.ReadAllBytes(fname);

			TempData.byDifficulty           = bytes[ 4];
			TempData.byDiverCount			= bytes[ 5];
			TempData.chUpPlayer				= bytes[ 6];
			TempData.chDownPlayer			= bytes[ 7];
			for( int i =  8; i <  89; i++ ) TempData.byIniBoardX2[i-8] = bytes[i];
			for( int i = 89; i <  97; i++ ) TempData.byIniUpDai[i-89] = bytes[i];
			for( int i = 97; i < 105; i++ ) TempData.byIniDownDai[i-97] = bytes[i];
			TempData.byIniTurn				= bytes[105];
			TempData.chUpLevel				= bytes[106];
			TempData.chDownLevel			= bytes[107];
			TempData.chTeai					= bytes[108];
			TempData.chUpTime				= bytes[109];
			TempData.chDownTime				= bytes[110];
			TempData.chUpByoyomi			= bytes[111];
			TempData.chDownByoyomi			= bytes[112];
			TempData.chUpKouryo				= bytes[113];
			TempData.chDownKouryo			= bytes[114];
			TempData.nMoves					= bytes[115];

			// Uses the same five-byte record split as LoadRoomKifu, but starts at byte 116.
			for( int i = 116; i < (116 + (5 * TempData.nMoves)); i++ ) TempData.moveData[(i-116)/5].data[(i-116)%5] = bytes[i];



			m_pKifuData.dwCheckSum		= TempData.dwCheckSum;
			m_pKifuData.chUpPlayer		= 0;
			m_pKifuData.chDownPlayer		= 0;

			for (int i = 0; i < 9; i++){
				for (int j = 0; j < 9; j++){
					m_pKifuData.byIniBoard(i,j,TempData.byIniBoard(i,j));
				}
			}

			for (int i = 0; i < 8; i++){
				m_pKifuData.byIniUpDai[i]		= TempData.byIniUpDai[i];
				m_pKifuData.byIniDownDai[i]	= TempData.byIniDownDai[i];
			}
			m_pKifuData.byIniTurn		= TempData.byIniTurn;

			// Unlike room files, tsume files supply their own level, handicap, time, byoyomi and
			// kouryo values.
			m_pKifuData.chUpLevel		= TempData.chUpLevel;
			m_pKifuData.chDownLevel		= TempData.chDownLevel;
			m_pKifuData.chTeai			= TempData.chTeai;
			m_pKifuData.chUpTime		= TempData.chUpTime;
			m_pKifuData.chDownTime		= TempData.chDownTime;
			m_pKifuData.chUpByoyomi		= TempData.chUpByoyomi;
			m_pKifuData.chDownByoyomi	= TempData.chDownByoyomi;

			m_pKifuData.chUpKouryo		= TempData.chUpKouryo;
			m_pKifuData.chDownKouryo	= TempData.chDownKouryo;
			m_pKifuData.nMoves			= TempData.nMoves;
			for( int i = 0; i < TempData.moveData.Length; i++ ) m_pKifuData.moveData[i] = TempData.moveData[i];


			SetFurikomaResult( MM_SENTE.MM_1P );
			SetMataFlagInStop( m_bNoMata );
			SetHintFlagInStop( m_bNoHint );
			Set3SelModeFlagInStop( m_bNo3Mode );
			SetJongjokRandIDFlagInStop( m_nJosekiRandID );

			m_stopData.m_gameMode = Global.GAME_MODE.MODE_2P_NEW;

			// 互換性のためにとりあえずセットしておく
			m_stopData.m_rule.nCpuLevel     = 1;
			m_stopData.m_rule.nFirstPlayer  = 0;
			m_stopData.m_rule.nTeaihatsu    = 0;
			m_stopData.m_rule.n1PHaveTime   = 0;
			m_stopData.m_rule.n1PBoyomi     = 0;
			m_stopData.m_rule.n1PTimeCount  = 0;
			m_stopData.m_rule.n2PHaveTime   = 0;
			m_stopData.m_rule.n2PBoyomi     = 0;
			m_stopData.m_rule.n2PTimeCount  = 0;

			m_bRightKifu = 1;
			m_bRomKifu = 1;

			return 1;
		}

		private static void DebugRoomKifu( ROOM_DATA data, string fname )
		{
		}

		private static void DebugTumeKifu( TUMI_DATA data, string fname )
		{
		}

		/// <summary>
		/// Re-reads the kifu and compares its stored checksum with the one GetCheckSum computes;
		/// m_bRightKifu ends up as 0 on either branch.
		/// </summary>
		public int Load()
		{
			m_pKifuData = m_stopData.m_kifuData;

			m_bRightKifu = 0;
			m_bRomKifu = 0;

			int ret = 0;

			if( GetCheckSum() != m_pKifuData.dwCheckSum )
			{
				m_bRightKifu = 0;
			}
			else
			{
				m_bRightKifu = ret;
			}

			return ret;
		}


		/// <summary>
		/// g_bRightGifu starts true and is cleared only when the checksum of the loaded slot does
		/// not match.
		/// </summary>
		public static int LoadSlot(string path)
		{
			g_bRightGifu = true;
			m_pKifuData = m_stopData.m_kifuData;

			m_bRightKifu = 0;
			m_bRomKifu = 0;

			int ret = 0;

			// LoadFile replaces m_stopData, so the checksum below is computed on the slot just
			// read; if the file is missing, the data that was already loaded is checked instead.
			LoadFile( path );

			if( GetCheckSum() != m_pKifuData.dwCheckSum )
			{
				m_bRightKifu = 0;
				g_bRightGifu = false;
			}
			else
			{
				m_bRightKifu = ret;
			}

			return ret;
		}

		/// <summary>
		/// Records whether the current kifu's checksum is valid before writing, and always returns
		/// true.
		/// </summary>
		public static bool Save( string path )
		{
			m_pKifuData = m_stopData.m_kifuData;
			m_bRightKifu = (GetCheckSum() == m_pKifuData.dwCheckSum)? 1 : 0;
			m_bRomKifu = 0;

			bool ret = true;

			SaveFile( path );
			return ret;
		}

		public static void SaveFile( string path )
		{
			string		fname = path;
			FileStream	filestream;

			if( File.Exists( fname ) )
			{
				filestream = File.Create( fname );
			}
			else
			{
				filestream = File.Create( fname );
			}

			// Only the rule, game mode, furikoma result and kifu go into the file; the no-undo and
			// hint flags in m_stopData are not part of GameData.
			GameData data = new GameData( m_stopData.m_rule, m_stopData.m_gameMode, m_stopData.m_furikomaResult, m_stopData.m_kifuData );
			new BinaryFormatter().Serialize( filestream, data );

			filestream.Close();

			// Handicap names are indexed by nTeaihatsu, so it must be in 0–7 or the lookup throws.
			string[] gameMode = { "平手", "香落ち", "角落ち", "飛車落ち", "飛香落ち", "二枚落ち", "四枚落ち", "六枚落ち" };

			SavePanelManager.Instance.UpdateSaveItem(gameMode[m_stopData.m_rule.nTeaihatsu], m_szkifuContentInfo1, m_szkifuContentInfo2);

			return;
		}

		/// <summary>
		/// A missing file only logs an error and returns, so m_stopData is left unchanged.
		/// </summary>
		public static void LoadFile( string path )
		{
			string		fname = path;
			FileStream	filestream;

			if( File.Exists( fname ) )
			{
				filestream = File.OpenRead( fname );
			}
			else
			{
				Debug.LogError("File not found"); 
				return;
			}

			// The stream is closed only after deserialization succeeds; if Deserialize throws, the
			// stream is not closed.
			GameData data = (GameData)new BinaryFormatter().Deserialize( filestream );
			filestream.Close();

			// m_pKifuData must be re-read here because the stop data object has just been
			// replaced.
			m_stopData = data.GetGameData();
			m_pKifuData = m_stopData.m_kifuData;



			return;
		}

		/// <summary>
		/// Both branches enter kifu replay mode. CPU games store their rule in the CPU rule set and
		/// all other modes store it in the two-player rule set.
		/// </summary>
		public static void InitForLoadKifu()
		{
			if( m_stopData.m_gameMode == Global.GAME_MODE.MODE_CPU_NEW )
			{
				Global.g_playRule = m_stopData.m_rule;
				Global.g_ruleSetInfo.ruleSet_cpu = m_stopData.m_rule;
				Global.g_userInfo.SetGameMode( Global.GAME_MODE.MODE_KIFU_REPLAY );
			}
			else
			{
				Global.g_playRule = m_stopData.m_rule;
				Global.g_ruleSetInfo.ruleSet_2p = m_stopData.m_rule;	
				Global.g_userInfo.SetGameMode( Global.GAME_MODE.MODE_KIFU_REPLAY );
			}

			SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;

			ShogiSaveData.g_shogiSaveData.SaveSysData();

			GameRes.g_GameRes.HideCursor();

			OptionTab.ME.UpdateUIToSettingValue( true );
			PlayerInfoRootControl.ME.UpdateValueToSetting();

			// Fades out the menu and settings widgets and shows the black fade before the settings
			// window is deactivated.
			GameMenuTab.ME.menuBtnRoot.GetComponent<UIWidget>().alpha = 0f; 
			GameSettingWnd.Instance.gameObject.transform.GetChild(1).gameObject.GetComponent<UIWidget>().alpha = 0f; 
			GameSettingWnd.Instance.gameObject.transform.GetChild(2).gameObject.GetComponent<UIWidget>().alpha = 0f; 
			GameSettingWnd.Instance.gameObject.transform.GetChild(3).gameObject.GetComponent<UITexture>().alpha = 0f; 
			GameSettingWnd.Instance.fadeBlack.GetComponent<UITexture>().alpha = 1f; 
			GameSettingWnd.Instance.gameObject.SetActive( false ); 

			ShogiWndMgr.Instance.SwitchWindow( 0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME );
		}

		/// <summary>
		/// ExportGlobalInfos runs first so that the IsCpuGame, Is2PGame and IsKifuInput checks see
		/// the loaded game mode. Modes that match neither check keep the exported mode.
		/// </summary>
		public static void InitForLoadKifuForReplay()
		{
			ExportGlobalInfos();
			if( Global.IsCpuGame() )
			{
				Global.g_playRule = m_stopData.m_rule;
				Global.g_ruleSetInfo.ruleSet_cpu = m_stopData.m_rule;
				Global.g_userInfo.SetGameMode( Global.GAME_MODE.MODE_CPU_CONT );
			}
			else if( Global.Is2PGame() || Global.IsKifuInput() )
			{
				Global.g_playRule = m_stopData.m_rule;
				Global.g_ruleSetInfo.ruleSet_2p = m_stopData.m_rule;	
				Global.g_userInfo.SetGameMode( Global.GAME_MODE.MODE_2P_CONT );
			} 

			SelOppTab.Instance.g_nSelOppTabButtonSelect = 0;

			ShogiSaveData.g_shogiSaveData.SaveSysData();

			GameRes.g_GameRes.HideCursor();

			OptionTab.ME.UpdateUIToSettingValue( true );
			PlayerInfoRootControl.ME.UpdateValueToSetting();

			GameRes.g_GameRes.GameMenuObj.GetComponent<GameSettingWnd>().MyDestroy();

			ShogiWndMgr.Instance.SwitchWindow( 0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_GAME );

			GameRes.g_GameRes.StartCoroutine(GameRes.g_GameRes.CloseGameObjectWithoutWatch(GameSettingWnd.Instance.gameObject));
		}

		public int DeleteKifu()
		{
			return 0;
		}


		/// <summary>
		/// Starts at the first initial-board byte and steps a byte counter up to the first data
		/// byte of the record at index nMoves, wrapping past 255. At each step it adds bNow*cnt+cnt
		/// to a fixed seed. Example: start 3, end 5 adds 0 and then 4*1+1=5. Equal bytes add
		/// nothing.
		/// </summary>
		public static uint GetCheckSum()
		{
			uint sum;
			int i;
			int cnt;
			byte bNow,bEnd;

			bNow = m_pKifuData.byIniBoardX2[0];
			// The record one past the last move is created if absent, so moveData must have room
			// for nMoves+1 entries.
			if (m_pKifuData.moveData[m_pKifuData.nMoves] == null) m_pKifuData.moveData[m_pKifuData.nMoves] = new MOVE_DATA();
			bEnd = m_pKifuData.moveData[m_pKifuData.nMoves].data[0];
			sum = 0x42741678;
			cnt = 0;
			for( ; bNow != bEnd; bNow++,cnt++ ) sum += (uint)(bNow * cnt + cnt);
			return sum;
		}

		//---------------------------------------
		// ＳＳインターフェース用のローカル関数定義
		//---------------------------------------
		public static void Save_SS_Interface()
		{
			int			nPlayer;
			int i;
			int k;
			int[] pIniBoard;
			int[] pIniUpDai;
			int[] pIniDownDai;
			int temp = 0;

			// The library board is 16 squares wide with a border, so square (i,k) maps to
			// (i+1)*16+k+1: (0,0) is index 17 and (8,8) is index 153.
			pIniBoard = new int[SS_EDIT_POS_BOARD];
			pIniUpDai = new int[8];
			pIniDownDai = new int[8];

			// A rotated library board is unrotated first, so the stored unrotated squares are
			// written in their own orientation.
			if( GameExtern.ShogiDXLib.DoSS_IsRotated() != 0 ) 	GameExtern.ShogiDXLib.DoSS_RotateBoard();

			for (i = 0; i < 9; i++){
				for (k = 0; k < 9; k++)	{
					pIniBoard[((i+1)*16+k+1)] = m_pKifuData.byIniBoard(i,k);
				}
			}

			for (i = 0; i < 8; i++)	{
				pIniUpDai[i]  = m_pKifuData.byIniUpDai[i];
				pIniDownDai[i] = m_pKifuData.byIniDownDai[i];
			}

			GameExtern.ShogiDXLib.DoSS_SetIniBoard( pIniBoard, pIniUpDai, pIniDownDai );

			GameExtern.ShogiDXLib.DoSS_SetIniTurn( m_pKifuData.byIniTurn );


			GameExtern.ShogiDXLib.DoSS_SetDojoFuri( m_pKifuData.byUnUsed);


			PLAY_SETTING playInfo = new PLAY_SETTING();
			GameExtern.ShogiDXLib.DoSS_GetPlayInfo( playInfo );

			playInfo.nUpPlayer = m_pKifuData.chUpPlayer;
			playInfo.nDownPlayer = m_pKifuData.chDownPlayer;
			playInfo.nUpLevel = m_pKifuData.chUpLevel;
			playInfo.nDownLevel = m_pKifuData.chDownLevel;
			playInfo.nTeaiHatu = m_pKifuData.chTeai;
			// Time bytes of 127 or more are shifted down by SS_EDIT_POS_BOARD before they are
			// passed to the library.
			playInfo.nUpTime = (m_pKifuData.chUpTime < 127)? m_pKifuData.chUpTime : (m_pKifuData.chUpTime - SS_EDIT_POS_BOARD);
			playInfo.nUpByoyomi = m_pKifuData.chUpByoyomi;
			playInfo.nUpKouryo = m_pKifuData.chUpKouryo;
			playInfo.nDownTime = (m_pKifuData.chDownTime < 127)? m_pKifuData.chDownTime : (m_pKifuData.chDownTime - SS_EDIT_POS_BOARD);
			playInfo.nDownByoyomi = m_pKifuData.chDownByoyomi;
			playInfo.nDownKouryo = m_pKifuData.chDownKouryo;

			if( GameExtern.ShogiDXLib.DoSS_IsRotated() == 1 ) 	GameExtern.ShogiDXLib.DoSS_RotateBoard();
			GameExtern.ShogiDXLib.DoSS_SetPlayInfo(playInfo, 2);
			// Clears the library kifu before the stored moves are replayed into it in order.
			GameExtern.ShogiDXLib.DoSS_InitMoveKifu( SS_INIT_KIFU, -1);

			nPlayer = GameExtern.ShogiDXLib.DoSS_GetIniTurn();
			for (i = 0; i < m_pKifuData.nMoves; i++)
			{
				MOVE move = new MOVE();
				move.byType = 1;
				move.nSrcPos = m_pKifuData.moveData[i].data[0];
				move.nDstPos = m_pKifuData.moveData[i].data[1];

				// In room data, promotion is flagged by a nonzero byte 3 and the source kind is
				// the whole of byte 2. In other data, bit 0x10 of byte 2 is the promotion flag and
				// its low four bits are the kind.
				if(GameExtern.ShogiDXLib.DoGetRoomFlag()) {
					if(m_pKifuData.moveData[i].data[3] != 0) {
						move.nNaru = 8;
					} else {
						move.nNaru = 0;
					}
				} else {
					if ((m_pKifuData.moveData[i].data[2] & 0x10) != 0) {
						move.nNaru = 8;
					} else {
						move.nNaru = 0;
					}
				}
				// Byte 3 is the low byte of the time and byte 4 the high byte; 0x2C and 0x01 give
				// 300.
				move.nTime = m_pKifuData.moveData[i].data[3] + (m_pKifuData.moveData[i].data[4] << 8);
				move.nDstKind = 0;

				// Destination 255 marks a drop: both squares become -1, the dropped kind comes
				// from the low four bits, and the move is never promoted.
				if (move.nDstPos == 255) {
					move.nSrcPos = move.nDstPos = -1;
					move.nDstKind = (short)(m_pKifuData.moveData[i].data[2] & 0xF);

					// 打ち込みの場合は不成の場合も存在する。
					move.nNaru = 0;
				}
				else if(GameExtern.ShogiDXLib.DoGetRoomFlag()) {
					move.nSrcKind = m_pKifuData.moveData[i].data[2];
				} else if (nPlayer == SS_DOWN ) {
					move.nSrcKind = (short)(m_pKifuData.moveData[i].data[2] & 0xF);
				} else {
					move.nSrcKind = (short)((m_pKifuData.moveData[i].data[2] & 0xF)|MASK_GOTE);
				}


				GameExtern.ShogiDXLib.DoSS_PlayMove(move,1, 1);
				temp = GameExtern.ShogiDXLib.DoSS_GetKifuSize(0);
				// The side alternates after each move, starting from the initial turn the library
				// reports.
				nPlayer = (nPlayer == 0)?1:0;
			}

			// Records the replayed length as the last position before the whole board is redrawn.
			GameEngine.g_nErrorRet	= 0;
			GameEngine.g_nLastPos = m_pKifuData.nMoves;
			m_bRightKifu	= 0;

			UpdateBoard( DRAW_TYPE.ALL_BOARD );
		}


		/// <summary>
		/// The reverse of Save_SS_Interface: it reads the library's initial position, players and
		/// moves into m_pKifuData, then stores a new checksum.
		/// </summary>
		public static void Load_SS_Interface()
		{
			m_pKifuData = m_stopData.m_kifuData;

			//---------------------------------------
			// 初期盤面の収得
			//---------------------------------------
			int[] pIniBoard = new int[SS_EDIT_POS_BOARD];
			int[] pIniUpDai = new int[8];
			int[] pIniDownDai = new int[8];

			GameExtern.ShogiDXLib.DoSS_GetIniBoard( pIniBoard, pIniUpDai, pIniDownDai );

			for( int i = 0; i < 9; i++ )
			{
				for( int k = 0; k < 9; k++ )
				{
					// Reads each square back from the same 16-wide padded index used when the
					// board was written.
					m_pKifuData.byIniBoard(i, k, (byte)pIniBoard[(((i+1)*16)+(k+1))]);
				}
			}

			for( int i = 0; i < 8; i++ )
			{
				m_pKifuData.byIniUpDai[i] = (byte)pIniUpDai[i];
				m_pKifuData.byIniDownDai[i] = (byte)pIniDownDai[i];
			}

			m_pKifuData.byIniTurn = (byte)GameExtern.ShogiDXLib.DoSS_GetIniTurn();

			//-------------
			m_pKifuData.byUnUsed = GameExtern.ShogiDXLib.DoSS_GetDojoFuri();

			//---------------------------------------
			// 対局者の収得
			//---------------------------------------
			PLAY_SETTING playInfo;
			playInfo = new PLAY_SETTING();
			GameExtern.ShogiDXLib.DoSS_GetPlayInfo(playInfo);

			// In pair mode both levels come from the pair partner level, and the side held by
			// player 1 sets which of the up and down seats is player 0. The CPU level rule is
			// stored as that level minus 1.
			if( Global.IsPairMode() )
			{
				if( GameEngine.mm_Player1.m_nSenGoTe == 0 )
				{
					playInfo.nDownPlayer = 0;
					playInfo.nUpPlayer = 1;
					playInfo.nDownLevel  = GameEngine.m_nPairCom2_Level;
					playInfo.nUpLevel  = GameEngine.m_nPairCom2_Level;
					Global.g_playRule.nCpuLevel = GameEngine.m_nPairCom2_Level - 1;
				}
				else
				{
					playInfo.nDownPlayer = 1;
					playInfo.nUpPlayer = 0;
					playInfo.nDownLevel  = GameEngine.m_nPairCom2_Level;
					playInfo.nUpLevel  = GameEngine.m_nPairCom2_Level;
					Global.g_playRule.nCpuLevel = GameEngine.m_nPairCom2_Level - 1;
				}
			}

			m_pKifuData.chUpPlayer = (byte)playInfo.nUpPlayer;
			m_pKifuData.chDownPlayer = (byte)playInfo.nDownPlayer;
			m_pKifuData.chUpLevel = (byte)playInfo.nUpLevel;
			m_pKifuData.chDownLevel = (byte)playInfo.nDownLevel;
			m_pKifuData.chTeai = (byte)playInfo.nTeaiHatu;
			m_pKifuData.chUpTime = (byte)playInfo.nUpTime;

			m_pKifuData.chUpByoyomi = (byte)playInfo.nUpByoyomi;
			m_pKifuData.chUpKouryo= (byte)playInfo.nUpKouryo;

			m_pKifuData.chDownTime= (byte)playInfo.nDownTime;
			m_pKifuData.chDownByoyomi= (byte)playInfo.nDownByoyomi;
			m_pKifuData.chDownKouryo= (byte)playInfo.nDownKouryo;

			//---------------------------------------
			// 棋譜の収得
			//---------------------------------------
			m_pKifuData.nMoves = GameExtern.ShogiDXLib.DoSS_GetKifuSize( SS_KIFU_NUM );

			// Library kifu moves are numbered from 1, and the records are stored from index 0.
			MOVE[] pMove;
			pMove = new MOVE[m_pKifuData.nMoves];

			for( int i = 1; i <= m_pKifuData.nMoves; i++)
			{
				pMove[(i-1)] = new MOVE();
				GameExtern.ShogiDXLib.DoSS_GetKifuMove( pMove[(i-1)], i, 0, 0);

				// The source kind keeps only four bits; promotion becomes bit 0x10 of byte 2, and
				// the time is split into low and high bytes.
				if( m_pKifuData.moveData[(i-1)] == null ) m_pKifuData.moveData[(i-1)] = new MOVE_DATA();
				m_pKifuData.moveData[(i-1)].data[0] = (byte)pMove[(i-1)].nSrcPos;
				m_pKifuData.moveData[(i-1)].data[1] = (byte)pMove[(i-1)].nDstPos;

				m_pKifuData.moveData[(i-1)].data[2] = (byte)(pMove[(i-1)].nSrcKind & 0xF);
				m_pKifuData.moveData[(i-1)].data[2] |= (byte)((pMove[(i-1)].nNaru ==0)? 0 : 0x10);

				m_pKifuData.moveData[(i-1)].data[3] = (byte)(pMove[(i-1)].nTime & 0xFF);
				m_pKifuData.moveData[(i-1)].data[4] = (byte)((pMove[(i-1)].nTime >> 8) & 0xFF);

				// For drops, a -1 square wraps to 255 when cast to byte, which Save_SS_Interface
				// reads as a drop. Byte 2 is replaced with the dropped kind, without the promotion
				// bit.
				if( pMove[(i-1)].nDstPos == -1 ) m_pKifuData.moveData[(i-1)].data[2] = (byte)pMove[(i-1)].nDstKind;
			}

			// The checksum is taken after every move is written, so it reads the record at index
			// nMoves as it stands.
			m_pKifuData.dwCheckSum		= GetCheckSum();

			m_bRightKifu	= 1;
			m_bRomKifu = 0;
		}

		/// <summary>
		/// Copies the nine rule fields and the game mode from the stop data into Global;
		/// ImportGlobalInfos copies the same fields the other way.
		/// </summary>
		public static void ExportGlobalInfos()
		{
			Global.g_playRule.nCpuLevel =			m_stopData.m_rule.nCpuLevel;
			Global.g_playRule.nFirstPlayer =		m_stopData.m_rule.nFirstPlayer;
			Global.g_playRule.nTeaihatsu = 			m_stopData.m_rule.nTeaihatsu;
			Global.g_playRule.n1PHaveTime =			m_stopData.m_rule.n1PHaveTime;
			Global.g_playRule.n1PBoyomi =				m_stopData.m_rule.n1PBoyomi;
			Global.g_playRule.n1PTimeCount = 		m_stopData.m_rule.n1PTimeCount;
			Global.g_playRule.n2PHaveTime = 		m_stopData.m_rule.n2PHaveTime;
			Global.g_playRule.n2PBoyomi = 			m_stopData.m_rule.n2PBoyomi;
			Global.g_playRule.n2PTimeCount = 		m_stopData.m_rule.n2PTimeCount;

			Global.g_userInfo.SetGameMode( m_stopData.m_gameMode );
		}

		public static void ImportGlobalInfos()
		{
			m_stopData.m_rule.nCpuLevel =			Global.g_playRule.nCpuLevel;
			m_stopData.m_rule.nFirstPlayer =		Global.g_playRule.nFirstPlayer;
			m_stopData.m_rule.nTeaihatsu = 			Global.g_playRule.nTeaihatsu;
			m_stopData.m_rule.n1PHaveTime =			Global.g_playRule.n1PHaveTime;
			m_stopData.m_rule.n1PBoyomi =				Global.g_playRule.n1PBoyomi;
			m_stopData.m_rule.n1PTimeCount = 		Global.g_playRule.n1PTimeCount;
			m_stopData.m_rule.n2PHaveTime = 		Global.g_playRule.n2PHaveTime;
			m_stopData.m_rule.n2PBoyomi = 			Global.g_playRule.n2PBoyomi;
			m_stopData.m_rule.n2PTimeCount = 		Global.g_playRule.n2PTimeCount;

			m_stopData.m_gameMode = Global.g_userInfo.GetGameMode();
		}

		/// <summary>
		/// Accessors for the furikoma result and the no-undo, hint, three-choice mode and joseki
		/// random ID values stored in the stop data.
		/// </summary>
		public static MM_SENTE GetFurikomaResult() { return m_stopData.m_furikomaResult; }
		public static void SetFurikomaResult( MM_SENTE furikomaResult) { m_stopData.m_furikomaResult = furikomaResult; }

		public static int GetMataFlagInStop() { return m_stopData.m_fNoMata; }
		public static void SetMataFlagInStop(int fMata) { m_stopData.m_fNoMata = fMata; }

		public static int GetHintFlagInStop() { return m_stopData.m_fNoHint; }
		public static void SetHintFlagInStop(int fHint) { m_stopData.m_fNoHint = fHint; }

		public static int Get3SelModeFlagInStop() { return m_stopData.m_fNo3Mode; }
		public static void Set3SelModeFlagInStop(int fHint) { m_stopData.m_fNo3Mode = fHint; }

		public static int GetJongjokRandIDFlagInStop() { return m_stopData.m_nJongjokRand; }
		public static void SetJongjokRandIDFlagInStop(int nRand) { m_stopData.m_nJongjokRand = nRand; }
	}
}
