/*
 * Declares the data types nested in GameEngine: command enums, a snapshot of a stopped game,
 * per-player clock state, move records, and play and engine settings. GameData is built from a
 * rule set, a game mode, a furigoma result and kifu data, and GetGameData copies it back out into
 * a new GAME_STOP_DATA. SHOGI_PLAYER_INFO holds one player's clock. Its TickTime packs a phase and
 * a seconds value into one uint, and PlayerInfo wraps it to produce display text. The
 * ByteSerialize subclasses read and write their fields in one fixed order. A saved stream only
 * loads back if both methods keep that order.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

namespace Game
{
    /// <summary>
    /// 将棋基本的な部分。
    /// 共通部以
    /// </summary>
    public partial class GameEngine
    {


        #region Data
        /// <summary>
        /// クラス結線タイプ
        /// </summary>
        public enum BK
        {
            /// <summary>
            /// BK_NON is -1, outside the 0 to 2 range of the other three values, so it can be told
            /// apart from any real value.
            /// </summary>
            BK_NON = -1,
            BK_BOARD = 0,	// 盤上の手
            BK_FOCUS = 1,	// 他作業所
            BK_ROAD = 2,	// 既定の手順
        };
        #endregion

        #region オートプレイコメンド
        /// <summary>
        /// オートプレイコメンド
        /// </summary>
        public enum AUTOPLAY_COMMAND_ID
        {
            /// <summary>
            /// Only the first value is explicit. The rest count up from 1, so ID_TENSTEPBACK is 7,
            /// ID_TENSTEPFORWARD is 8 and ID_GOTOLAST is 9. Inserting a member anywhere above
            /// shifts every later value.
            /// </summary>
            ID_GOTOFIRST = 1,   // 最初へ
            ID_STEPBACK,        // 一手戻す
            ID_AUTOBACK,        // 自動的に戻す
            ID_AUTOPLAYSTOP,    // 自動再生を止める
            ID_AUTOPLAY,        // 自動再生する
            ID_STEPFORWARD,     // 一手進む
            ID_TENSTEPBACK,
            ID_TENSTEPFORWARD,
            ID_GOTOLAST,        // 最後へ
        };
        #endregion

        #region GameData
	    public partial class GameData
	    {
		    /// <summary>
		    /// Copies the rule set's timing and level fields, the game mode, the furigoma result
		    /// and the kifu header and moves into this object. GetGameData reverses the copy.
		    /// </summary>
		    public GameData( Global.StRuleSetInfo ruleSetInfo
		
              ,Global.GAME_MODE gameMode
              ,MM_SENTE fKomaResult
              , KIFU_DATA kifu_Data)
		    {
    		    nCpuLevel            = ruleSetInfo.nCpuLevel;
			    nFirstPlayer	     = ruleSetInfo.nFirstPlayer;
	    		nTeaihatsu		  	 = ruleSetInfo.nTeaihatsu;
			    n1PHaveTime			 = ruleSetInfo.n1PHaveTime;
			    n1PBoyomi            = ruleSetInfo.n1PBoyomi;
			    n1PTimeCount         = ruleSetInfo.n1PTimeCount;
		        n2PHaveTime			 = ruleSetInfo.n2PHaveTime;
			    n2PBoyomi		     = ruleSetInfo.n2PBoyomi;		
			    n2PTimeCount         = ruleSetInfo.n2PTimeCount;

                m_gameMode           = gameMode;
                furiKomaResult       = fKomaResult;

			    dwCheckSum			 = kifu_Data.dwCheckSum;
			    byDifficulty		 = kifu_Data.byDifficulty;
			    byDiverCount		 = kifu_Data.byDiverCount;
			    chUpPlayer			 = kifu_Data.chUpPlayer;
			    chDownPlayer		 = kifu_Data.chDownPlayer;
                // The three byte[] initial-position fields take kifu_Data's array references,
                // replacing the arrays allocated by the field initializers. GameData and kifu_Data
                // therefore share the same board and piece-stand arrays.
                byIniBoardX2         = kifu_Data.byIniBoardX2;
			    byIniUpDai			 = kifu_Data.byIniUpDai;
			    byIniDownDai		 = kifu_Data.byIniDownDai;

			    byIniTurn			 = kifu_Data.byIniTurn    ;
			    chUpLevel			 = kifu_Data.chUpLevel     ;
			    chDownLevel 		 = kifu_Data.chDownLevel   ;
			    chTeai				 = kifu_Data.chTeai  ;
			    chUpTime			 = kifu_Data.chUpTime   ;
			    chDownTime			 = kifu_Data.chDownTime  ;
			    chUpByoyomi			 = kifu_Data.chUpByoyomi  ;
			    chDownByoyomi 	 	 = kifu_Data.chDownByoyomi  ;
			    chUpKouryo			 = kifu_Data.chUpKouryo  ;
			    chDownKouryo		 = kifu_Data.chDownKouryo   ;
	    		byUnUsed			 = kifu_Data.byUnUsed   ;
		    	nMoves			     = kifu_Data.nMoves   ;

			    // Each kifu row holds 5 bytes, and MAX_SAVE_KIFU_SIZE rows are copied. The
			    // moveData field is sized 410 rows, so MAX_SAVE_KIFU_SIZE must not exceed 410.
			    for( int i = 0 ; i < MAX_SAVE_KIFU_SIZE ; i++)
			    {
				    for(int j=0; j<5; j++)
				    {
		                // This break leaves only the inner loop, so a null source row is skipped
		                // and its 5 bytes stay 0 while later rows are still copied.
		                if( kifu_Data.moveData[i] == null)
        		            break;
				        moveData[i, j] = kifu_Data.moveData[i].data[j];
				    }
			    }

			    // Copies the text columns of each move entry. It stops at the first entry whose
			    // szNo is null, so entries after a gap are not copied.
			    for(int k=0; k < m_nRealCount ;k++)
			    {
				    if(kifu_Data.m_MoveArray[k].szNo == null)
					    break;
				    szNo[k]		 	  = kifu_Data.m_MoveArray[k].szNo;
				    szWho[k]		  = kifu_Data.m_MoveArray[k].szWho;
				    szMoves[k]		  = kifu_Data.m_MoveArray[k].szMoves;
				    szProp[k]		  = kifu_Data.m_MoveArray[k].szProp;
				    szBranch[k]		  = kifu_Data.m_MoveArray[k].szBranch;
				    szValue[k]		  = kifu_Data.m_MoveArray[k].szValue;
				    nValue[k]		  = kifu_Data.m_MoveArray[k].nValue;
				    nProperty[k]      = kifu_Data.m_MoveArray[k].nProperty;
				    nNotGraph[k]      = kifu_Data.m_MoveArray[k].nNotGraph;
			    }
		    }

		    // 将棋情盤
		    public byte[]	byIniBoardX2 = new byte[81];

		    // その他
		    public byte[]	byIniUpDai = new byte[8];
		    public byte[]	byIniDownDai = new byte[8];

		    // 棋譜部	MAX_SAVE_KIFU_SIZE以上の手数の変化はと棋譜表示では
		    //          表示できないので、なにもしません。

		    public byte[,]	    moveData = new byte[410,5];
		    public string[] 	szNo = new string[410];
		    public string[] 	szWho = new string[410];
		    public string[] 	szMoves =new string[410];
		    public string[] 	szProp =new string[410];
		    public string[] 	szBranch =new string[410];
		    public string[] 	szValue =new string[410];
		    public int[] 	    nValue =new int[410];
		    public int[] 	    nProperty =new int[410];
		    public int[] 	    nNotGraph =new int[410];

            /// <summary>
            /// Builds a fresh GAME_STOP_DATA from the stored fields, in the same grouping the
            /// constructor used to read them.
            /// </summary>
            public GAME_STOP_DATA GetGameData()
            {
                GAME_STOP_DATA gameData = new GAME_STOP_DATA();

                gameData.m_rule.nCpuLevel = nCpuLevel;
                gameData.m_rule.nFirstPlayer = nFirstPlayer;
                gameData.m_rule.nTeaihatsu = nTeaihatsu;
                gameData.m_rule.n1PHaveTime = n1PHaveTime;
                gameData.m_rule.n1PBoyomi = n1PBoyomi;
                gameData.m_rule.n1PTimeCount = n1PTimeCount;
                gameData.m_rule.n2PHaveTime = n2PHaveTime;
                gameData.m_rule.n2PBoyomi = n2PBoyomi;
                gameData.m_rule.n2PTimeCount = n2PTimeCount;

                gameData.m_gameMode = m_gameMode;
                gameData.m_furikomaResult = furiKomaResult;

                gameData.m_kifuData.dwCheckSum = dwCheckSum;
                gameData.m_kifuData.byDifficulty = byDifficulty;
                gameData.m_kifuData.byDiverCount = byDiverCount;
                gameData.m_kifuData.chUpPlayer = chUpPlayer;
                gameData.m_kifuData.chDownPlayer = chDownPlayer;
                // The arrays are handed over by reference, so the returned object shares the
                // initial board and piece-stand arrays with this GameData.
                gameData.m_kifuData.byIniBoardX2 = byIniBoardX2;
                gameData.m_kifuData.byIniUpDai = byIniUpDai;
                gameData.m_kifuData.byIniDownDai = byIniDownDai;

                gameData.m_kifuData.byIniTurn = byIniTurn;
                gameData.m_kifuData.chUpLevel = chUpLevel;
                gameData.m_kifuData.chDownLevel = chDownLevel;
                gameData.m_kifuData.chTeai = chTeai;
                gameData.m_kifuData.chUpTime = chUpTime;
                gameData.m_kifuData.chDownTime = chDownTime;
                gameData.m_kifuData.chUpByoyomi = chUpByoyomi;
                gameData.m_kifuData.chDownByoyomi = chDownByoyomi;
                gameData.m_kifuData.chUpKouryo = chUpKouryo;
                gameData.m_kifuData.chDownKouryo = chDownKouryo;
                gameData.m_kifuData.byUnUsed = byUnUsed;
                gameData.m_kifuData.nMoves = nMoves;

                for (int i = 0; i < MAX_SAVE_KIFU_SIZE; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        // Writes into the rows of the new object's moveData, so those rows must
                        // already exist once GAME_STOP_DATA is constructed.
                        gameData.m_kifuData.moveData[i].data[j]  = moveData[i, j];
                    }
                }

                // The loop bound is the destination's length, not 410. Unlike the constructor it
                // copies every entry, null ones included, so m_MoveArray must not be longer than
                // 410.
                for (int k = 0; k < gameData.m_kifuData.m_MoveArray.Length; k++ )
                {
                    gameData.m_kifuData.m_MoveArray[k].szNo = szNo[k]; 
                    gameData.m_kifuData.m_MoveArray[k].szWho = szWho[k];
                    gameData.m_kifuData.m_MoveArray[k].szMoves = szMoves[k];
                    gameData.m_kifuData.m_MoveArray[k].szProp = szProp[k]; 
                    gameData.m_kifuData.m_MoveArray[k].szBranch = szBranch[k]; 
                    gameData.m_kifuData.m_MoveArray[k].szValue = szValue[k];

                    gameData.m_kifuData.m_MoveArray[k].nValue = nValue[k];
                    gameData.m_kifuData.m_MoveArray[k].nProperty = nProperty[k]; 
                    gameData.m_kifuData.m_MoveArray[k].nNotGraph = nNotGraph[k];
                }
                
                return gameData;
            }
	    }
        #endregion
	
        #region プレイヤー毎の情報クラス
	    /// <summary>
	    /// One player's clock and identity. TickTime advances through main time, byoyomi and the
	    /// repeated fixed-length periods, and the Get methods turn the same fields into display
	    /// strings.
	    /// </summary>
	    public class SHOGI_PLAYER_INFO : Global.ByteSerialize
	    {
		    /// <summary>
		    /// プレーヤ Ｂ、Ｗ
		    /// </summary>
		    public int m_nPlayerNum;
		
		    /// <summary>
		    /// プレイヤタイプ 
		    /// </summary>
		    public int m_nPlayerType;
		
		    /// <summary>
		    /// プレイヤレベル(CPUの時だけ使われる)
		    /// </summary>
		    public int m_nPlayerLevel;
		
		    /// <summary>
		    /// 先手なら０後手なら１
		    /// </summary>
		    public int m_nSenGoTe;
		
		    /// <summary>
		    /// 現在の経過時間
		    /// </summary>
		    public TimeSpan m_ElapsedTime;
		
		    /// <summary>
		    /// 持ち時間以降の固有時間の残り回数
		    /// </summary>
		    public int m_nRemainKouryoCount;
		
		    /// <summary>
		    /// 持ち時間以降の固有時間内での経過時間
		    /// </summary>
		    public int m_nKouryoTime;
		
		    /// <summary>
		    /// 現在固有時間で動いているかを示すフラグ(1:固有時間)
		    /// </summary>
		    public int m_bIsNowKoryo;
		
		    /// <summary>
		    /// Result of the last TickTime, with the phase in the top 8 bits and a seconds value in
		    /// the low 24. Reset seeds it with the unlimited phase and a value of 0.
		    /// </summary>
		    public uint m_dwTickResult;
		
		    /// <summary>
		    /// Set to 1 only when TickTime runs out of periods, and cleared at the start of every
		    /// TickTime call.
		    /// </summary>
		    public int m_bTimeOutted;
		
		    /// <summary>
		    /// 持ち時間(秒)
		    /// </summary>
		    public int m_cMainTime;
		
		    /// <summary>
		    /// 秒読み時間（秒）
		    /// </summary>
		    public int m_cByoyomi;
		
		    /// <summary>
		    /// 固有時間(秒)
		    /// </summary>
		    public int m_cKouryoTime;
		
		    /// <summary>
		    /// 固有時間の回数
		    /// </summary>
		    public int m_cKouryoCount;
		
		    /// <summary>
		    /// 持ち時間、固有時間のセット(1:有り 0:無し)
		    /// </summary>
		    public int m_cTimeSet;

		    /// <summary>
		    /// 対局者の名前
		    /// </summary>
		    public string m_szName;
		
		    /// <summary>
		    /// ヒント回数
		    /// </summary>
		    public int m_nHintCount;

		    /// <summary>
		    /// Reads the fields in exactly the order Save writes them.
		    /// </summary>
		    override public BinaryReader  Load(BinaryReader binReader)
		    {
                Read(binReader, ref m_nPlayerNum);
			    Read(binReader, ref m_nPlayerType);
			    Read(binReader, ref m_nPlayerLevel);
			    Read(binReader, ref m_nSenGoTe);
			
                // The TimeSpan is stored as its Int64 tick count and rebuilt here.
                Int64 tmElapsedTimeTicks = 0;
			    Read(binReader, ref tmElapsedTimeTicks);
			    m_ElapsedTime = new TimeSpan(tmElapsedTimeTicks);
			
			    Read(binReader, ref m_nRemainKouryoCount);
			    Read(binReader, ref m_nKouryoTime);
			    Read(binReader, ref m_bIsNowKoryo);
			    Read(binReader, ref m_dwTickResult);
			    Read(binReader, ref m_bTimeOutted);
			    Read(binReader, ref m_cMainTime);
			    Read(binReader, ref m_cByoyomi);
			    Read(binReader, ref m_cKouryoTime);
			    Read(binReader, ref m_cKouryoCount);
			    Read(binReader, ref m_cTimeSet);
			
                // The name is read with a fixed length of 64, matching the length Save passes.
                Read(binReader, ref m_szName ,64);
			    Read(binReader, ref m_nHintCount);
			    return base.Load(binReader);
		    }
		
		    /// <summary>
		    /// Calls base.Save before writing its own fields. The field order must stay identical
		    /// to Load's.
		    /// </summary>
		    override public BinaryWriter  Save( BinaryWriter binWriter = null )
		    {
                binWriter = base.Save(binWriter);

                Write(binWriter, m_nPlayerNum);
			    Write(binWriter, m_nPlayerType);
			    Write(binWriter, m_nPlayerLevel);
			    Write(binWriter, m_nSenGoTe);
                Write(binWriter, m_ElapsedTime.Ticks);
			    Write(binWriter, m_nRemainKouryoCount);
			    Write(binWriter, m_nKouryoTime);
			    Write(binWriter, m_bIsNowKoryo);
			    Write(binWriter, m_dwTickResult);
			    Write(binWriter, m_bTimeOutted);
			    Write(binWriter, m_cMainTime);
			    Write(binWriter, m_cByoyomi);
			    Write(binWriter, m_cKouryoTime);
			    Write(binWriter, m_cKouryoCount);
			    Write(binWriter, m_cTimeSet);
			
                Write(binWriter, m_szName ,64);
                Write(binWriter, m_nHintCount);
            return base.Save(binWriter);
		    }
		    
		    public void SetHintCount(int hintvalue)
		    {
			    m_nHintCount = hintvalue;
		    }
		
		    public SHOGI_PLAYER_INFO()
		    {
			    Reset();
		    }

		    /// <summary>
		    /// Restores defaults rather than zeros in several places: level 1, period length 60
		    /// seconds, time set on, and an unlimited tick result.
		    /// </summary>
		    public override void Reset ()
		    {
			    m_nPlayerNum = 0;
			    m_nPlayerType = 0;
			    m_nPlayerLevel = 1;
			    // -1 means no side is assigned yet. PlayerInfo.GetSenGoTe returns -1 and
			    // GetSenGoTeText returns "--" for any value other than 0 or 1.
			    m_nSenGoTe = -1;
			    m_ElapsedTime = TimeSpan.Zero;
		        
			    m_nRemainKouryoCount = 0;
			    m_nKouryoTime = 0;
			    m_bTimeOutted = 0;
			    m_bIsNowKoryo = 0;
			    m_cMainTime = 0;
			    m_cByoyomi = 0;
			    m_cKouryoTime = 60;
			    m_cKouryoCount = 0;
			    m_cTimeSet = 1;
			    m_dwTickResult = (uint)ETICK_RESULT.TICK_TIMEUNLMT << 24;
			    m_szName = "";
			    m_nHintCount = 0;

            }

		    public void Init()
		    {
                Reset();
		    }

		    /// <summary>
		    /// Computes the clock phase after tmCount more seconds of the current move, without
		    /// adding tmCount to m_ElapsedTime. Only the period bookkeeping fields are updated. The
		    /// result is (status &lt;&lt; 24) | value and is also kept in m_dwTickResult.
		    /// </summary>
		    public uint TickTime(TimeSpan tmCount)
		    {
			    m_bTimeOutted = 0;

			    int nStatus;
			    int nValue;

			    // A main time of -2 means unlimited. The result carries only the unlimited phase,
			    // with value 0.
			    if (m_cMainTime == -2)
			    {		// 時間無制限
				    nStatus = (int)ETICK_RESULT.TICK_TIMEUNLMT;
				    nValue = 0;
				    m_dwTickResult = (uint)((nStatus << 24) | nValue);
				    return m_dwTickResult;
			    }

			    int nTotalSec       = m_cMainTime;
			    int nByoYomi        = m_cByoyomi;
			    // Whole seconds only. The fractional part of the elapsed time and of tmCount is
			    // dropped by the int casts.
			    int nElapsedTime    = (int)m_ElapsedTime.TotalSeconds; 

			    int nKouryo         = m_nRemainKouryoCount;
			    int nTimeout        = (int)tmCount.TotalSeconds;
			    int nDuring;
			    // A main time of 0 means the move is counted against byoyomi from the start.
			    if (nTotalSec == 0)
			    {		// 秒読み中
				    nDuring = nByoYomi - nTimeout;
				    nStatus = (int)ETICK_RESULT.TICK_BYOYOMI;
				    nValue = nDuring;
			    }
			    else
			    {
				    // Seconds of main time left before this move's tmCount is applied.
				    nDuring = nTotalSec - nElapsedTime;
				    if (nDuring <= 0)	// 持ち時間＋経過時間（秒）
				    {		// とうに秒読み
					    nDuring = nByoYomi - nTimeout;
					    nStatus = (int)ETICK_RESULT.TICK_BYOYOMI;
					    nValue = nDuring;
				    }
				    else if (nDuring < nTimeout)
				    {	// 今回の秒を足したら、持ち時間以降へ
					    // This move crosses from main time into byoyomi. For example, with 600
					    // main, 590 elapsed, 30 byoyomi and 15 this move: 10 + 30 - 15 = 25
					    // seconds of byoyomi remain.
					    nDuring += nByoYomi;	// 前回返している秒読み考慮し
					    nDuring -= nTimeout;	// 加算してやった分を減らす
					    nStatus = (int)ETICK_RESULT.TICK_BYOYOMI;
					    nValue = nDuring;
				    }
				    else if (nDuring == nTimeout)
				    {	// ここではじめて秒読みに引っかかる
					    // Main time ends exactly now. With byoyomi the value is the full byoyomi
					    // length. Without byoyomi, nDuring is forced to 0 so the period block
					    // below runs with nBack 0.
					    if (nByoYomi > 0)
					    {
						    nStatus = (int)ETICK_RESULT.TICK_BYOYOMI;	// 秒読みフェーズの始まり
						    nValue = nByoYomi;
					    }
					    else
					    {
						    nDuring = 0;
						    nStatus = (int)ETICK_RESULT.TICK_KOURYO;
						    nValue = m_cKouryoTime;
					    }
				    }
				    else
				    {
					    // Still inside main time. The value is the main seconds left after this
					    // move.
					    nDuring -= nTimeout;
					    nStatus = (int)ETICK_RESULT.TICK_NOCHANGE;
					    nValue = nDuring;
				    }
			    }

			    int   nOut;

			    // A zero or negative nDuring means byoyomi is used up as well. nBack is the number
			    // of seconds past its end.
			    if (nDuring <= 0)
			    {		// 固有へ移行＋ここにくるときnDuringは常にマイナス
				    int   nBack = -nDuring;
				    // On the first overrun, the seconds already spent are split into whole
				    // periods, which are taken off the count, and a remainder kept in
				    // m_nKouryoTime. The flag is set only if at least one period remained.
				    if (m_bIsNowKoryo == 0)
				    {		// 最初の１回(持ち時間＋秒読み突入)
					    if (nKouryo > 0)
					    {
						    m_bIsNowKoryo = 1;
					    }
					    // Uses % and / on m_cKouryoTime, so the period length must be non-zero
					    // here or integer division throws.
					    m_nKouryoTime = nBack % m_cKouryoTime;
					    nKouryo -= (nBack / m_cKouryoTime);
				    }
				    // 固有時間残り計算
				    nOut = (nBack - m_nKouryoTime) % m_cKouryoTime;
				    // nOut is the position inside the current period. It is 0 when a period
				    // boundary is reached, and then one more period is used up. For example, with
				    // period 60, count 3 and nBack 5 on the first overrun: m_nKouryoTime 5, nOut
				    // 0, count 2, value 60.
				    if (nOut == 0)
				    {
					    nKouryo -= 1;
					    if (nKouryo >= 0)
					    {
						    m_nRemainKouryoCount = nKouryo;
					    }
				    }

				    // The value is the seconds left in the current period. Continuing the example,
				    // a later tick with nBack 10 gives nOut 5 and value 55.
				    nDuring = m_cKouryoTime - nOut;
				    nStatus = (int)ETICK_RESULT.TICK_KOURYO;
				    nValue = nDuring;
				    // The count has gone below zero, so no period is left. The player is flagged
				    // timed out with the no-more-time phase and a value of 0.
				    if (nKouryo < 0)
				    {
					    m_nRemainKouryoCount = 0;
					    m_bTimeOutted = 1;
					    nStatus = (int)ETICK_RESULT.TICK_NOMORETIME;
					    nValue = 0;

				    }
			    }
			    // The value is ORed straight into the low bits, so it must fit in 24 bits and not
			    // be negative to leave the status byte intact.
			    m_dwTickResult = (uint)((nStatus << 24) | nValue);

			    return m_dwTickResult;
		    }

		    public int IsTimeOutted()
		    {
			    return m_bTimeOutted;
		    }

		    public uint GetTickResult()
		    {
			    return m_dwTickResult;
		    }

		    /// <summary>
		    /// Commits tmCount into the elapsed total, then re-ticks with zero so m_dwTickResult
		    /// matches the new total.
		    /// </summary>
		    public void AddElapseTime(TimeSpan tmCount)
		    {
			    m_ElapsedTime += tmCount;
			    TickTime(TimeSpan.Zero); // 不感地帯に入った時の点滅タイミングを合わせるため足しただけではTickしない
		    }

		    public void InitKoryoFlag()
		    {
			    m_bIsNowKoryo = 0;
		    }

            public string GetMainMotiJikan()
            {
                if (m_cMainTime == -2)
                {
                    return "無制限";
                }
                else
                {
                    // Minutes and seconds of main time, with minutes not wrapped at 60. For
                    // example, 3725 seconds gives "62:05".
                    return string.Format("{0:D2}:{1:D2}", m_cMainTime / 60, m_cMainTime % 60);
                }
            }

            public string GetTotalKouryoCount()
		    {
                // A negative period count is shown as "00" instead of a negative number.
                if(m_cKouryoCount < 0)
                {
                    return "00";
                }
                else
                {
                    return string.Format("{0:D2}", m_cKouryoCount);
                }
		    }

		    public int GetTotalByoyomiCount()
		    {
			    return m_cByoyomi;
		    }

		    public string GetElapsedTime(TimeSpan tmCount)
		    {
			    return GetElapsedTime(tmCount, 0);
		    }

		    /// <summary>
		    /// bRemain 0 shows time used and non-zero shows main time left. Both include tmCount
		    /// and are clamped at 0.
		    /// </summary>
		    public string GetElapsedTime(TimeSpan tmCount, int bRemain )
		    {
		        // Unlimited time has no remainder to show, so it always falls back to showing time
		        // used.
		        if( m_cMainTime == -2)
		        {
		            bRemain = 0;
		        }
			    TimeSpan tmElapse = m_ElapsedTime + tmCount;

			    int nTotalSeconds;
			    if (bRemain != 0)
			    {    // Remain
				    nTotalSeconds = m_cMainTime - (int)tmElapse.TotalSeconds;
			    }
			    else
			    {
				    nTotalSeconds = (int)tmElapse.TotalSeconds;
			    }
			    if (nTotalSeconds < 0)
			    {
				    nTotalSeconds = 0;
			    }

                int nHour = 0;
                int nMinute = 0;
                int nSecond = 0;
			
			    nSecond = nTotalSeconds % 60;
			    nMinute = nTotalSeconds / 60 % 60;
			    nHour = nTotalSeconds / 60 / 60;

                // Formatted as H:MM:SS with the hour taken modulo 10. For example, 3725 seconds
                // shows "1:02:05", and 10 hours shows "0:00:00".
                return String.Format("{0,1:D}:{1:D2}:{2:D2}", nHour % 10, nMinute, nSecond);
		    }

            public string GetKouryoTime(TimeSpan tmCount)
		    {
			    return GetKouryoTime( tmCount ,0);
		    }

		    /// <summary>
		    /// Returns the seconds of the current period as two digits: left when bRemain is
		    /// non-zero, used otherwise.
		    /// </summary>
		    public string GetKouryoTime(TimeSpan tmCount, int bRemain )
		    {
			    //経過時間－持ち時間
			    int nTimes = (int)m_ElapsedTime.TotalSeconds - m_cMainTime;
			    // If main time was not yet over before this move, the overrun comes from elapsed
			    // plus this move. Otherwise all of this move's seconds count as overrun.
			    if (nTimes < 0)
			    {
				    nTimes = (int)(m_ElapsedTime + tmCount).TotalSeconds - m_cMainTime;
			    }
			    else
			    {
				    nTimes = (int)tmCount.TotalSeconds;
			    }
			    // Byoyomi is used before any period, so it is taken off the overrun first.
			    nTimes -= m_cByoyomi;
			    if (nTimes < 0)
			    {
				    nTimes = 0;
			    }
                int nRtime;
			    if (bRemain != 0)
			    {    // Remain
				    // Once overrun covers every period, nothing is left. For example, with period
				    // 60, count 3, byoyomi 30 and 100 seconds overrun: 70 remains, 70 % 60 is 10,
				    // and the result is "50".
				    if (nTimes >= m_cKouryoTime * m_cKouryoCount)
				    {
					    nRtime = 0;
				    }
				    else
				    {
					    nTimes %= m_cKouryoTime;
					    nRtime = m_cKouryoTime - nTimes;
				    }
			    }
			    else
			    { // Elapse
				    nTimes %= m_cKouryoTime;
				    nRtime = nTimes;
			    }

                return String.Format("{0:D2}", nRtime);
		    }

		    public string GetKouryCount(TimeSpan tmCount)
		    {
			    return GetKouryCount(tmCount, 0);
		    }

		    /// <summary>
		    /// Counts periods from the same overrun as GetKouryoTime. The remaining count comes
		    /// from the value TickTime maintains, and the used count is overrun divided by period
		    /// length.
		    /// </summary>
		    public string GetKouryCount(TimeSpan tmCount, int bRemain )
		    {
                int nTimes;
			    //経過時間－持ち時間
			    nTimes = (int)m_ElapsedTime.TotalSeconds - m_cMainTime;
			    if (nTimes < 0)
			    {
				    nTimes = (int)(m_ElapsedTime + tmCount).TotalSeconds - m_cMainTime;
			    }
			    else
			    {
				    nTimes = (int)tmCount.TotalSeconds;
			    }
			    nTimes -= m_cByoyomi;
			    if (nTimes < 0)
			    {
				    nTimes = 0;
			    }
                int nCount;
			    if (bRemain != 0)
			    {    // Remain
				    nCount = m_nRemainKouryoCount;
			    }
			    else
			    { // Elapse
				    nCount = nTimes / m_cKouryoTime;
			    }

			    // Both modes are clamped to the range 0 to m_cKouryoCount before formatting as two
			    // digits.
			    if (nCount < 0)
			    {
				    nCount = 0;
			    }
			    if (nCount > m_cKouryoCount)
			    {
				    nCount = m_cKouryoCount;
			    }

                return String.Format("{0:D2}", nCount);
		    }

		    public int GetByoyomiTime(TimeSpan tmCount)
		    {
			    return GetByoyomiTime(tmCount, 0);
		    }

		    /// <summary>
		    /// Seconds of byoyomi left (bRemain non-zero) or used, clamped to 0 through m_cByoyomi.
		    /// For example, with 600 main, 590 elapsed, 30 byoyomi and 15 this move: 5 used, 25
		    /// left.
		    /// </summary>
		    public int GetByoyomiTime(TimeSpan tmCount, int bRemain)
		    {
			    int nTimes = (int)m_ElapsedTime.TotalSeconds - m_cMainTime;
			    if (nTimes < 0)
			    {
				    nTimes = (int)(m_ElapsedTime + tmCount).TotalSeconds - m_cMainTime;
			    }
			    else
			    {
				    nTimes = (int)tmCount.TotalSeconds;
			    }

                int  nRtime;
			    if (bRemain != 0)
			    {    // Remain
				    // Unlike the period methods, byoyomi is not taken off the overrun, because
				    // byoyomi is the first phase after main time.
				    nRtime = m_cByoyomi - nTimes;
			    }
			    else
			    { // Elapse
				    nRtime = nTimes;
			    }
			    if (nRtime < 0)
			    {
				    nRtime = 0;
			    }
			    if (nRtime > m_cByoyomi)
			    {
				    nRtime = m_cByoyomi;
			    }
			    return nRtime;
		    }

            public int GetByoyomi()
		    {
			    return m_cByoyomi;
		    }

		    public int GetKouryoCount()
		    {
			    return m_nRemainKouryoCount;
		    }
    	}
	

	    #endregion

        #region

	    public class SHOGI_PLAY_SETTING : Global.ByteSerialize
	    {
		    /// <summary>
		    /// 初期振り駒結果(0:先手1なら後手2 他)
		    /// ステートには関係なし、互換用の為
		    /// </summary>
		    public int nFirstPlayer;
		
		    /// <summary>
		    /// 手合
		    /// </summary>
		    public int nTeaiHatu;
		
		    /// <summary>
		    /// Who先後手
		    /// </summary>
		    public int nWho;
		
		    /// <summary>
		    /// 最後まで指す
		    /// </summary>
		    public int nPlayToEnd;
		
		    /// <summary>
		    /// 定跡
		    /// </summary>
		    public int nUseJoseki;
		
		    /// <summary>
		    /// ﾊﾟﾀｰﾝを使う
		    /// </summary>
		    public int nPatternUse;
	
		    public int nViewJongJok;
		
		    public int nViewKiki;
		
		    /// <summary>
		    /// 布石進行にランダム度を
		    /// </summary>
		    public int nRandomize;
		
		    public SHOGI_PLAY_SETTING()
		    {
			    Reset();
		    }


		    public override void Reset ()
		    {
			    nFirstPlayer = 0;
			    nTeaiHatu = 0;
			    nWho = 0;
			    nPlayToEnd = 0;
			    nUseJoseki = 0;
			    nPatternUse = 0;
			    nViewJongJok = 0;
			    nViewKiki = 0;
			    nRandomize = 0;
		    }

            /// <summary>
            /// 読み込む
            /// </summary>
		    override public BinaryReader Load(BinaryReader binReader)
		    {
			    Read(binReader, ref nFirstPlayer );
			    Read(binReader, ref nTeaiHatu );
			    Read(binReader, ref nWho );
			    Read(binReader, ref nPlayToEnd );
			    Read(binReader, ref nUseJoseki );
			    Read(binReader, ref nPatternUse );
			    Read(binReader, ref nViewJongJok );
			    Read(binReader, ref nViewKiki );
			    Read(binReader, ref nRandomize );
			    return base.Load(binReader);
		    }

		    override public BinaryWriter Save(BinaryWriter binWriter = null)
		    {
			    binWriter = base.Save(binWriter);
			    Write(binWriter, nFirstPlayer );
			    Write(binWriter, nTeaiHatu );
			    Write(binWriter, nWho );
			    Write(binWriter, nPlayToEnd );
			    Write(binWriter, nUseJoseki );
			    Write(binWriter, nPatternUse );
			    Write(binWriter, nViewJongJok );
			    Write(binWriter, nViewKiki );
			    Write(binWriter, nRandomize );
            return base.Save(binWriter);
        }
	
	    };
	    #endregion

        #region プレイヤ共通基本情報クラス
	    /// <summary>
	    /// プレイヤー情報クラス
	    /// </summary>
	    public class PlayerInfo
	    {
		    /// <summary>
		    /// ソフトのネイティブなメモリ
		    /// </summary>
		    private SHOGI_PLAYER_INFO   m_pPlayer;
		    /// <summary>
		    /// Name and hint count are kept here, separate from the wrapped object's m_szName and
		    /// m_nHintCount. Setting them here does not change that object.
		    /// </summary>
		    private string              m_szName;
		    /// <summary>
		    /// ヒント回数
		    /// </summary>
		    private int                 m_nHintCount;

		    /// <summary>
		    /// コンストラクタ
		    /// </summary>
		    public	PlayerInfo()
		    {
			    // Init right after allocates a fresh SHOGI_PLAYER_INFO, so m_pPlayer is never null
			    // after construction unless SetInfo passes null.
			    m_pPlayer = null;
			    Init();
		    }
		
		    /// <summary>
		    /// 初期化
		    /// </summary>
		    public void Init()
		    {
			    m_pPlayer = new SHOGI_PLAYER_INFO();
			    m_szName = "";
			    m_nHintCount = 0;
		    }

		    /// <summary>
		    /// リスナのタイム
		    /// </summary>
		    public uint TickTime(TimeSpan tmCount)
		    {
			    // Forwards to the wrapped clock. The packed result is the same one stored in its
			    // m_dwTickResult.
			    return m_pPlayer.TickTime(tmCount);
		    }
		
		    /// <summary>
		    /// プレイヤーの名前
		    /// </summary>
		    public string GetPlayerName()
		    {
			    return m_szName;
		    }
		
		    public void SetPlayerName(string szName)
		    {
			    m_szName = szName;
		    }
		    
		    /// <summary>
		    /// 先手か後手を取得する
		    /// </summary>
		    /// <returns>m_pPlayer.m_nSenGoTeが0or1以外なら-1 先手後手で0,1</returns>
		    public int GetSenGoTe(bool bHirate)
		    {    // 0:^^  1:vv  2:^v  3:v^
			    // Only 0 and 1 are valid sides. Anything else, including the -1 default, gives -1.
			    if ((m_pPlayer.m_nSenGoTe != 0) && (m_pPlayer.m_nSenGoTe != 1))
			    {
				    return -1;
			    }
			    int nRet = (m_pPlayer.m_nSenGoTe == 0)?0:1;
			    if (bHirate == false)
			    {
				    // In a handicap game the side is renumbered: 0 becomes 3 and 1 becomes 2.
				    // These numbers are also the indices GetSenGoTeText uses into its four labels.
				    nRet = (m_pPlayer.m_nSenGoTe == 0)?3:2;
			    }
			    return nRet;
		    }

		    public string GetSenGoTeText(bool bHirate)
		    {
			    if ((m_pPlayer.m_nSenGoTe != 0) && (m_pPlayer.m_nSenGoTe != 1))
			    {
				    return "--";
			    }
			
			    // The label order matches GetSenGoTe's return values: 0 and 1 for an even game, 3
			    // and 2 for a handicap game.
			    string [] szName ={"先手","後手","下手","上手"};
                string szRet = "";

			    switch(m_pPlayer.m_nSenGoTe)
			    {
			    case 0:
				    {
					    if(bHirate)
					    {
						    szRet = szName[0];
					    }
					    else
					    {
						    szRet = szName[3];
					    }
				    }
				    break;

			    case 1:
				    {
					    if(bHirate)
					    {
						    szRet = szName[1];
					    }
					    else
					    {
						    szRet = szName[2];
					    }
				    }
				    break;

			    default:
				    {
				    }
				    break;
			    }
			
			    return szRet;
		    }

		    public string GetTimeText(TimeSpan tmCount)
		    {
			    string szRet ="";
			    // A main time of -2 shows time used, -1 shows a placeholder, and any other value
			    // shows main time left.
			    switch (m_pPlayer.m_cMainTime)
			    {
			    case -2:
				    szRet = m_pPlayer.GetElapsedTime(tmCount,0);	// 時間無制限
				    break;
			    case -1:
				    szRet =  "--:--";
				
				    break;
			    default:
				    szRet = m_pPlayer.GetElapsedTime(tmCount, 1);
				    break;
			    }
			    return szRet;
		    }

		    public int GetTotalByoyomiCount()
		    {
			    return m_pPlayer.GetTotalByoyomiCount();
		    }

		    public string GetByoyomiTimeText(TimeSpan tmCount)
		    {		// 秒読み残り
			    string szRet = "";
			    // Before the period phase this shows byoyomi seconds left, as total minus used.
			    // Once TickTime has set the period flag, it shows seconds left in the current
			    // period instead.
			    if (m_pPlayer.m_bIsNowKoryo == 0)
			    {
				    // 秒読み回数
				    int nTotal = m_pPlayer.GetTotalByoyomiCount();
				    int nReamin = m_pPlayer.GetByoyomiTime(tmCount,0); 
				    // A byoyomi length of 0 shows "--" instead of a number.
				    if (nTotal == 0)
				    {
					    szRet = "--";	// 秒読みなし
				    }
				    else
				    {
					    szRet = GameRes.g_GameRes.ConvertIntToStr(nTotal - nReamin);
				    }
			    }
			    else
			    {		// 固有時間
				    szRet = m_pPlayer.GetKouryoTime(tmCount,1);
			    }
			
			    return szRet;
		    }
		
		    public string GetKoryoTimeText(TimeSpan tmCount)
		    {
			    string szRet = "";
			
			    // With no periods configured, "--" is shown. Otherwise the remaining count from
			    // GetKouryCount is shown.
			    if (m_pPlayer.m_cKouryoCount == 0)
			    {
				    szRet = "--";
			    }
			    else
			    {
				    szRet = m_pPlayer.GetKouryCount(tmCount,1);
			    }
			
                return szRet;
		    }
		    public int IsTimeOutted()
		    {
			    return m_pPlayer.m_bTimeOutted;
		    }

            public int GetHintCount()
            {
                return m_nHintCount;
            }

		    public void SetHintCount(int count)
		    {
			    m_nHintCount = count;
		    }

		    /// <summary>
		    /// Decrements before testing. A count of 2 becomes 1 and returns true, while 1 becomes
		    /// 0 and returns false. The count is held at 0 after that.
		    /// </summary>
		    public bool DecHintCount()
		    {    // カウントが０以下になったらfalseを返す
			    if (--m_nHintCount <= 0)
			    {
				    m_nHintCount = 0;
				    return false;
			    }
			    return true;
		    }
		    /// <summary>
		    /// Returns the wrapped instance itself, so changes made through it show up in this
		    /// PlayerInfo's clock methods.
		    /// </summary>
		    public SHOGI_PLAYER_INFO GetInfo()
		    {
			    return m_pPlayer;
		    }
		
		    /// <summary>
		    /// Replaces the wrapped clock object. TickTime and the text methods then read the new
		    /// object's fields.
		    /// </summary>
		    public void SetInfo(SHOGI_PLAYER_INFO pInfo)
		    {
			    m_pPlayer = pInfo;
		    }
	
	}
	#endregion

        #region MOVE　の　雛形
    /// <summary>
    /// MOVE構造体
    /// </summary>
    public class MOVE : Global.ByteSerialize
	{
		/// <summary>
		/// A move as stored by Load and Save. Positions use the packed form produced by
		/// getBoardPos.
		/// </summary>
		public int 	nSrcPos;
		public int	nDstPos;
		public int	nNaru;
		public int	nSrcKind;
		public int	nDstKind;
		public int	nTime;
		public int	nProperty;
		public int	nFrequency;
		public int 	nRating;
		public int  nMode;
		public byte	byType;

		public	MOVE()
		{
			Reset();
		}

		/// <summary>
		/// トラッキングしてる位置情報を得る
		/// </summary>
		static public int getBoardPos(GameObject target)
		{
			return getBoardPos(getBoardVector(target));
		}

		static public int getBoardPos(UnityEngine.Vector2 target)
		{
			// Packs y into the high nibble and x into the low nibble, so (3, 7) gives 0x73. For a
			// piece-stand vector y is 0, so the result is just x.
			return((int)target.y << 4) | ((int)target.x);
		}

		/// <summary>
		/// Turns a scene object into a board vector from its parent's name and its own name. A null
		/// target, a missing parent, or an unrecognised parent gives (0, 0).
		/// </summary>
		static public UnityEngine.Vector2 getBoardVector(UnityEngine.GameObject target)
		{
			string posName = "";
			UnityEngine.Vector2 retVal = UnityEngine.Vector2.zero;
			if (null == target || null == target.transform.parent)
			{
				return retVal;
			}
			if (target.transform.parent.name == "board")
			{       // 盤内の駒　or 盤外から進入中の駒(6C:ーーＶＶ　などの命名規則は無視するもよう)
				// Drops the first two characters of the name and reads the next two digits, the
				// first as y and the second as x. For example, "b_73" gives (3, 7), matching the
				// names getBoardObject builds.
				posName = target.name.Substring(2);
				retVal = new UnityEngine.Vector2(int.Parse(posName.Substring(1, 1)), int.Parse(posName.Substring(0, 1)));
			}
			else
			{       // 空き駒
				if (target.transform.parent.name == "UpdaiRoot")
				{
					// Upper-stand pieces read a number from the fifth character on and OR in
					// MASK_GOTE, while lower-stand pieces read from the fourth character on
					// without it. int.Parse throws if that part is not numeric.
					retVal = new UnityEngine.Vector2(int.Parse(target.name.Substring(4)) | MASK_GOTE, 0);
				}
				else if (target.transform.parent.name == "DowndaiRoot")
				{
					retVal = new UnityEngine.Vector2(int.Parse(target.name.Substring(3)), 0);
				}
			}

			return retVal;
		}

		static public UnityEngine.Vector2 getBoardVector(int pos)
		{
			// Splits the low nibble into x and the high nibble into y. Example: 0x73 gives (3, 7).
			return new UnityEngine.Vector2(pos & 0x0f , pos >> 4);
		}

		/// <summary>
		/// Builds the child path "Board_Root/board/b_" + y + x. For example, 0x73 looks up b_73.
		/// </summary>
		static public UnityEngine.GameObject getBoardObject(int pos)
		{
			UnityEngine.Vector2 posVec = getBoardVector(pos);
			return TransformUtils.GetChild<UnityEngine.Transform>(GameRes.g_GameRes, ("Board_Root/board/b_" + posVec.y.ToString() + posVec.x.ToString())).gameObject;
		}

		override public void Reset()
		{
			nSrcPos = 0;
			nDstPos = 0;
			nNaru = 0;
			nSrcKind = 0;
			nDstKind = 0;
			nTime = 0;
			nProperty = 0;
			nFrequency = 0;
			nRating = 0;
			nMode = 0;
			byType = 0;
		}

		/// <summary>
		/// Reads the eleven fields in the same order Save writes them. byType is read as a single
		/// byte.
		/// </summary>
		override public BinaryReader Load(BinaryReader binReader)
		{
			Read(binReader, ref nSrcPos);
			Read(binReader, ref nDstPos);
			Read(binReader, ref nNaru);
			Read(binReader, ref nSrcKind);
			Read(binReader, ref nDstKind);
			Read(binReader, ref nTime);
			Read(binReader, ref nProperty);
			Read(binReader, ref nFrequency);
			Read(binReader, ref nRating);
			Read(binReader, ref nMode);
			Read(binReader, ref byType);
			return base.Load(binReader);
		}

		override public BinaryWriter Save(BinaryWriter binWriter = null)
		{
			binWriter = base.Save(binWriter);
			Write(binWriter, nSrcPos);
			Write(binWriter, nDstPos);
			Write(binWriter, nNaru);
			Write(binWriter, nSrcKind);
			Write(binWriter, nDstKind);
			Write(binWriter, nTime);
			Write(binWriter, nProperty);
			Write(binWriter, nFrequency);
			Write(binWriter, nRating);
			Write(binWriter, nMode);
			Write(binWriter, byType);
			return base.Save(binWriter);
		}
	}
	#endregion

    #region PLAY_SETTING　プレイセットクラス
	/// <summary>
	/// _準備完了のボタンが押されたら最終後の情報を　SHOGI_PLAY_SETTINGに
	/// 保存ができる。（設定情報を入れる）
	/// CommonClassの中の一つ設定クラス
	/// </summary>
	public class PLAY_SETTING : Global.ByteSerialize
	{
		/// <summary>
		/// 上の先後手0:先手 1:後手
		/// </summary>
		public int nUpPlayer;
		/// <summary>
		/// 下の先後手0:先手 1:後手
		/// </summary>
		public int nDownPlayer;
		/// <summary>
		/// Like every field of this class, it is -1 until set. The up and down sides each have four
		/// time-related fields, read and written in the same relative order.
		/// </summary>
		public int nTeaiHatu;
		/// <summary>
		/// 上の強さ
		/// </summary>
		public int nUpLevel;
		/// <summary>
		/// 下の強さ
		/// </summary>
		public int nDownLevel;
		public int nUpTime;
		public int nUpByoyomi;
		public int nUpKouryo;
		public int nUpTimeSet;
		public int nDownTime;
		public int nDownByoyomi;
		public int nDownKouryo;
		public int nDownTimeSet;
		public int nWho;
		public int nPlayToEnd;
		public int nViewKiki;
		public int nUseJoseki;
		public int nPatternUse;
		public int nStudyUse;
		public int nViewJongJok;
		/// <summary>
		/// 布石進行にランダム度を
		/// </summary>
		public int nRandomize;

		/// <summary>
		/// Unlike SHOGI_PLAY_SETTING, which resets to 0, every field here starts at -1.
		/// </summary>
		public PLAY_SETTING()
		{
			Reset();
		}

		override public void Reset()
		{
			nUpPlayer = -1;
			nDownPlayer = -1;
			nTeaiHatu = -1;
			nUpLevel = -1;
			nDownLevel = -1;
			nUpTime = -1;
			nUpByoyomi = -1;
			nUpKouryo = -1;
			nUpTimeSet = -1;
			nDownTime = -1;
			nDownByoyomi = -1;
			nDownKouryo = -1;
			nDownTimeSet = -1;
			nWho = -1;
			nPlayToEnd = -1;
			nViewKiki = -1;
			nUseJoseki = -1;
			nPatternUse = -1;
			nStudyUse = -1;
			nViewJongJok = -1;
			nRandomize = -1;
		}

		/// <summary>
		/// Field order must match Save exactly. Adding a field means inserting it at the same
		/// position in both methods.
		/// </summary>
		override public BinaryReader Load(BinaryReader binReader)
		{
			Read(binReader, ref nUpPlayer);
			Read(binReader, ref nDownPlayer);
			Read(binReader, ref nTeaiHatu);
			Read(binReader, ref nUpLevel);
			Read(binReader, ref nDownLevel);
			Read(binReader, ref nUpTime);
			Read(binReader, ref nUpByoyomi);
			Read(binReader, ref nUpKouryo);
			Read(binReader, ref nUpTimeSet);
			Read(binReader, ref nDownTime);
			Read(binReader, ref nDownByoyomi);
			Read(binReader, ref nDownKouryo);
			Read(binReader, ref nDownTimeSet);
			Read(binReader, ref nWho);
			Read(binReader, ref nPlayToEnd);
			Read(binReader, ref nViewKiki);
			Read(binReader, ref nUseJoseki);
			Read(binReader, ref nPatternUse);
			Read(binReader, ref nStudyUse);
			Read(binReader, ref nViewJongJok);
			Read(binReader, ref nRandomize);
            return base.Load(binReader);
		}

		override public BinaryWriter Save(BinaryWriter binWriter = null)
		{
			binWriter = base.Save(binWriter);
			Write(binWriter, nUpPlayer);
			Write(binWriter, nDownPlayer);
			Write(binWriter, nTeaiHatu);
			Write(binWriter, nUpLevel);
			Write(binWriter, nDownLevel);
			Write(binWriter, nUpTime);
			Write(binWriter, nUpByoyomi);
			Write(binWriter, nUpKouryo);
			Write(binWriter, nUpTimeSet);
			Write(binWriter, nDownTime);
			Write(binWriter, nDownByoyomi);
			Write(binWriter, nDownKouryo);
			Write(binWriter, nDownTimeSet);
			Write(binWriter, nWho);
			Write(binWriter, nPlayToEnd);
			Write(binWriter, nViewKiki);
			Write(binWriter, nUseJoseki);
			Write(binWriter, nPatternUse);
			Write(binWriter, nStudyUse);
			Write(binWriter, nViewJongJok);
			Write(binWriter, nRandomize);
            return base.Save(binWriter);
		}
	}

    #endregion

	

        #region　エンジンのパラメータ

	/// <summary>
	/// Sequential layout with Pack=1 lays the fields out back to back with no padding.
	/// szComBattleType is stored inline as a fixed 20-character ANSI buffer, which includes the
	/// terminating null.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential,Pack=1, CharSet = CharSet.Ansi)]
	public struct	ENGINE_PARAM
	{
		/// <summary>
		/// 対局者レベル
		/// </summary>
		public int nComLevel;
		/// <summary>
		/// マナーの種類
		/// </summary>
		public int nMannerType;
		/// <summary>
		/// 対局種類
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
		public string szComBattleType;
		/// <summary>
		/// 定跡
		/// </summary>
		public int nUseJoseki;
		/// <summary>
		/// パターン
		/// </summary>
		public int nPatternUse;
		/// <summary>
		/// 勉強
		/// </summary>
		public int nStudyUse;
		public int nViewJongJok;
		public int nComHaveTime;
		public int nComByoyomi;
		public int nManHaveTime;
		public int nManByoyomi;
		/// <summary>
		/// 先手、後手
		/// </summary>
		public int nWho;
		/// <summary>
		/// 布石指し手へランダム指し手が入る確率
		/// </summary>
		public int nJongJokRand;
		/// <summary>
		/// 終盤絶対に指す
		/// </summary>
		public int nPlayToEnd;

		/// <summary>
		/// Sets every int to -1 and the string to empty, the same as Reset. new ENGINE_PARAM()
		/// without an argument instead leaves the ints at 0 and the string null.
		/// </summary>
		public ENGINE_PARAM(bool  b)
		{
			nComLevel = -1;
			nMannerType = -1;
			szComBattleType = "";
			nUseJoseki = -1;
			nPatternUse = -1;
			nStudyUse = -1;
			nViewJongJok = -1;
			nComHaveTime = -1;
			nComByoyomi = -1;
			nManHaveTime = -1;
			nManByoyomi = -1;
			nWho = -1;
			nJongJokRand = -1;
			nPlayToEnd = -1;
		}

		public void Reset()
		{
			nComLevel = -1;
			nMannerType = -1;
			szComBattleType = "";
			nUseJoseki = -1;
			nPatternUse = -1;
			nStudyUse = -1;
			nViewJongJok = -1;
			nComHaveTime = -1;
			nComByoyomi = -1;
			nManHaveTime = -1;
			nManByoyomi = -1;
			nWho = -1;
			nJongJokRand = -1;
			nPlayToEnd = -1;		
		}
	}
    #endregion
    }
}
