/*
 * Keeps the game record list, the player name panels, the analysis state and spoken move readouts
 * in step with the native shogi engine reached through ShogiDXLib. Every method is static on the
 * shared partial GameEngine. ShowKifuToList and AddMove rebuild m_MoveArray and m_nRealCount from
 * the engine's record. UpdateKifuPos, UpdateMoveString and SetGraphVisible turn a record position
 * into the scroll start m_nSItem and cursor row m_nCItem. OnKaisekiStart swaps in strong analysis
 * settings and starts a worker thread, and KaisekiEndStatus winds the analysis UI down.
 * GameRestart resets per-game flags, can end the game through CheckBoard, and re-runs the start
 * sequence.
 */
using System;
using System.Text;
using System.Threading;
using GameExtern;

namespace Game
{
    public partial class GameEngine
    {
        #region Other functions

        #region KifuKaiseki 和 Name设置

        /// <summary>
        /// 新PlayerInfo array功能
        /// </summary>
        /// <param name="pPlayer">Default=null</param>
        public static void UpdatePlayerInfo_Name(PlayerInfo pPlayer = null)
        {
            // The settings are read only for nTeaiHatu, which tells GetSenGoTe below whether the
            // game is an even game.
            var settings = new SHOGI_PLAY_SETTING();
            MM_GetPlayInfo(ref settings);
            
            // A null argument refreshes both slots; a specific player refreshes only the slot it
            // occupies, so a player found in neither slot changes nothing until the final
            // ShowPlayerIcon call.
            var player = GetTopPlayer();
            if (pPlayer == null || pPlayer == player)
            {
                // Slot background follows m_nPlayerNum alone: 0 gets the first background and any
                // other number gets the second.
                if (player.GetInfo().m_nPlayerNum == 0)
                {
                    //プレイヤー名スロット1の背景を変更する（先手：青色）
                    PlayerInfoRootControl.ME.SetPlayer1Back("I1_playerInfoBg_2");
                }
                else
                {
                    //プレイヤー名スロット1の背景を変更する（後手：赤色）
                    PlayerInfoRootControl.ME.SetPlayer1Back("I1_playerInfoBg_1");
                }
                // In a CPU game outside pair mode the slot shows the player's own name; in a CPU
                // pair game the name is left as it is; in any other game the fixed label
                // SZ_PLAYER1 or SZ_PLAYER2 is picked by m_nPlayerNum.
                if(Global.IsCpuGame())
                {
                    if (!Global.IsPairMode())
                    {
                        PlayerInfoRootControl.ME.SetPlayer1Name(player.GetPlayerName());
                    }
                }
                else
                {
                    if (player.GetInfo().m_nPlayerNum == 0)
                    {
                        PlayerInfoRootControl.ME.SetPlayer1Name(SZ_PLAYER1);
                    }
                    else
                    {
                        PlayerInfoRootControl.ME.SetPlayer1Name(SZ_PLAYER2);
                    }
                }
                //手前
                int nMyTurn = player.GetSenGoTe(settings.nTeaiHatu == SS_TEAIHATU_HIRATE);
                // GetSenGoTe returns -1 for a partner opponent, and then m_nPlayerNum, which is 0
                // or higher, is used as the icon index instead.
                if (nMyTurn == -1)
                {
                    nMyTurn = player.GetInfo().m_nPlayerNum; //ツレ相手の場合は常にプレイヤーの設定に従う
                }
                // Only results 0 to 3 pick an icon; any other value leaves the slot's icon
                // unchanged.
                switch (nMyTurn)
                {
                    case 0:
                        //プレイヤー名スロット1の駒表示を変更する
                        PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_1_1");
                        break;
                    case 1:
                        PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_1_2");
                        break;
                    case 2:
                        PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_2_1");
                        break;
                    case 3:
                        PlayerInfoRootControl.ME.SetPlayer1Icon("I1_playerInfoIcon_2_2");
                        break;
                }
            }
            //奥
            player = GetBottomPlayer();
            // The same rules as slot 1, applied to the bottom player and the Player2 setters.
            if (pPlayer == null || pPlayer == player)
            {
                if (player.GetInfo().m_nPlayerNum == 0)
                {
                    //プレイヤー名スロット２の背景を変更する（先手：青色）
                    PlayerInfoRootControl.ME.SetPlayer2Back("I1_playerInfoBg_2");
                }
                else
                {
                    //プレイヤー名スロット２の背景を変更する（後手：赤色）
                    PlayerInfoRootControl.ME.SetPlayer2Back("I1_playerInfoBg_1");
                }
                if(Global.IsCpuGame())
                {
                    if (!Global.IsPairMode())
                    {
                        PlayerInfoRootControl.ME.SetPlayer2Name(player.GetPlayerName());
                    }
                }
                else
                {
                    if (player.GetInfo().m_nPlayerNum == 0)
                    {
                        PlayerInfoRootControl.ME.SetPlayer2Name(SZ_PLAYER1);
                    }
                    else
                    {
                        PlayerInfoRootControl.ME.SetPlayer2Name(SZ_PLAYER2);
                    }
                }
                //奥
                int nHisTurn = player.GetSenGoTe(settings.nTeaiHatu == SS_TEAIHATU_HIRATE);
                if (nHisTurn == -1)
                {
                    nHisTurn = player.GetInfo().m_nPlayerNum; //ツレ相手の場合は常にプレイヤーの設定に従う
                }
                switch (nHisTurn)
                {
                    case 0:
                        PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_1_1");
                        break;
                    case 1:
                        PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_1_2");
                        break;
                    case 2:
                        PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_2_1");
                        break;
                    case 3:
                        PlayerInfoRootControl.ME.SetPlayer2Icon("I1_playerInfoIcon_2_2");
                        break;
                }
            }
            // Runs on every call, whichever slots were refreshed.
            PlayerInfoRootControl.ME.ShowPlayerIcon(true);
        }

        /// <summary>
        /// Writes the analysis text fields of one existing record entry and moves the view to it;
        /// it returns false only when nIndex is past m_nRealCount. szNo, szWho and szMoves are left
        /// untouched.
        /// </summary>
        public static bool UpdateMoveString(int nIndex, string szProp, int nProp, string szBranch, string szValue, int nValue)
        {
            // nIndex equal to m_nRealCount passes this check, so the slot one past the last
            // counted entry can be written.
            if (m_nRealCount < nIndex)
            {
                return false;
            }
            //赋值各种属性
            m_MoveArray[nIndex].szProp = szProp;
            m_MoveArray[nIndex].szBranch = szBranch;
            m_MoveArray[nIndex].szValue = szValue;
            m_MoveArray[nIndex].nValue = nValue;
            m_MoveArray[nIndex].nProperty = nProp;

            // nPos is the last row that can hold the cursor before scrolling starts. Example with
            // m_nViewCount 10: nPos is 9; a record of 20 entries with m_nCurSetPos 15 gives
            // m_nSItem 15 - 8 = 7 and m_nCItem 8.
            m_nCurSetPos = nIndex;
            int nPos = m_nViewCount - 1;
            if (m_nRealCount < nPos)
            {
                m_nSItem = 0;
            }
            else
            {
                if (m_nCurSetPos < nPos)
                {
                    m_nSItem = 0;
                }
                else
                {
                    //计算开始位置
                    m_nSItem = m_nCurSetPos - (nPos - 1);
                }
            }
            m_nCItem = m_nCurSetPos - m_nSItem;
            // SetGraphVisible(true) computes the window again from the engine's current position,
            // and that result is what remains after this method returns.
            SetGraphVisible(true);
            return true;
        }

        /// <summary>
        /// Sets m_bVisible and m_bVisiblingFlag, which signals that visibility changed. When
        /// showing, it also recomputes the scroll window from the engine's current record position.
        /// </summary>
        public static void SetGraphVisible(bool bVisible)
        {
            // The old value is compared after the update to tell a real change from a repeated
            // request.
            bool bOldFlag = m_bVisible;//先回避旧状态以供稍后参考

            m_bVisible = bVisible;

            if (m_bVisible == true)
            {
                SetHirateTexture();
                //获取当前棋谱位置并设置m_nSItem和m_nCItem
                m_nCurSetPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
                int nPos = m_nViewCount - 1;
                if (m_nRealCount < nPos)
                {
                    m_nSItem = 0;
                }
                else
                {
                    if (m_nCurSetPos < nPos)
                    {
                        m_nSItem = 0;
                    }
                    else
                    {
                        m_nSItem = m_nCurSetPos - (nPos - 1);
                    }
                }
                m_nCItem = m_nCurSetPos - m_nSItem;
            }

            //Choice显示标志
            if (bOldFlag != m_bVisible)
            {
                // On a change to visible the flag is simply raised.
                if (m_bVisible == true)
                {
                    m_bVisiblingFlag = true;
                }
                else
                {
                    // On a change to hidden, m_bVisible is put back to true and the flag is
                    // raised; the field is not left false here.
                    m_bVisible = true;
                    m_bVisiblingFlag = true;
                }
            }
            else
            {
                // With no change the requested value is kept and the flag is cleared, so calling
                // twice with the same value clears a pending flag.
                m_bVisible = bVisible;
                m_bVisiblingFlag = false;
            }
        }

        /// <summary>
        /// Moves the cursor to nIndex without touching entry data and returns false when nIndex is
        /// past m_nRealCount.
        /// </summary>
        public static bool UpdateKifuPos(int nIndex)
        {
            if (m_nRealCount < nIndex)
            {
                return false;
            }

            m_nCurSetPos = nIndex; //指定开始棋谱位置（-1是初始局面）
            int nPos = m_nViewCount - 1;
            if (m_nRealCount < nPos)
            {
                m_nSItem = 0;
            }
            else
            {
                if (m_nCurSetPos < nPos)
                {
                    m_nSItem = 0;
                }
                else
                {
                    m_nSItem = m_nCurSetPos - (nPos - 1);
                }
            }
            // For nIndex -1 on a list at least m_nViewCount - 1 long, m_nSItem is 0 and m_nCItem
            // becomes -1, which puts the cursor above the first row.
            m_nCItem = m_nCurSetPos - m_nSItem;

            return true;
        }

        /** 是否已经有变化 */
        public static bool IsAreadyHaveBranch(int nIndex)
        {
            //szBranch可能为null，进行null检查
            if(m_MoveArray[nIndex + 1].szBranch == null)
            {
                return false;
            }
            // NUL padding is removed first, so a branch string holding only '\0' characters counts
            // as no branch.
            string sBranch00 = m_MoveArray[nIndex + 1].szBranch.Replace("\0", string.Empty);
            if (sBranch00 != "" && sBranch00.Length > 0)
            {
                return true;
            }
            return false;
        }

        public static void SetHirateTexture()
        {
            var setting = new PLAY_SETTING();
            ShogiDXLib.DoSS_GetPlayInfo(setting);
        }
        #endregion

        #region Kifu 解析状态开启、结束方法

        /// <summary>
        /// 开始解析 图标开始表示（元：pcta.kaisekiStartStatus()）
        /// </summary>
        public static void KaisekiStartStatus()
        {
            AnalyticsButton.Instance.StartProgressAnimation();
        }
        /// <summary>
        /// 棋谱解析结束（元：pcta.KaisekiEndStatus()）
        /// </summary>
        public static void KaisekiEndStatus()
        {
            // Buttons come back and the busy flag is cleared before the engine is told to stop
            // thinking.
            AnalyticsButton.Instance.ActivateButtons();
            AnalyticsButton.Instance.StopProgressAnimation();
            AnalyticsButton.Instance.isAnalysing = false;
            GameExtern.ShogiDXLib.DoSS_StopThink(0, 1);
            int nStatus = 0;
            //获取状态
            GameExtern.ShogiDXLib.DoSS_GetStatus(ref nStatus);

            //Analysis Graph: Checks the last mov number done and sets the graph according to that
            int movNumber00 = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);

            // The graph window starts 8 moves before the last analysed move. Example: move 25
            // gives indexPos 17, and the horizontal cursor at 8 marks row 25 - 17. Move 6 gives
            // indexPos 0 and the cursor on row 6.
            if (movNumber00 < 10)
            {
                AnalysisGraph.Instance.indexPos = 0;
            }
            else
            {
                AnalysisGraph.Instance.indexPos = movNumber00 - 8;
            }

            //Go to the last kifu position done and pint it on the Analysis Kifu Info Views
            GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);

            //Move the cursor of the graph to the last position available
            AnalysisGraph.Instance.DrawSelectedVerticalLine(movNumber00);
            AnalysisGraph.Instance.DrawSelectedHorizontalLine((movNumber00 < 10) ? movNumber00 : 8);

        }
        #endregion

        #region KillEngine 线程 | AddMove | DeleteItem | LoadMoveString |

        public static void KillEngineThread()
        {
            // Only posts WM_NONE to the engine message queue; the call does not join or abort
            // _thread.
            PostMessage(EngineUserMessage.WM_NONE, 0, 0);
        }

        /// <summary>
        /// 元：addMoveEx = function(szNo, szWho, szMoves, szProp, nProp, szBranch, szValue, nValue, byType, nNotGraph)
        /// </summary>
        public static bool AddMove(string szNo, string szWho, string szMoves, string szProp, int nProp, string szBranch, string szValue, int nValue, byte byType, int nNotGraph = 0)
        {
            //赋值中间变量
            MOVE_ITEM item = new MOVE_ITEM();
            item.szNo = szNo;
            item.szWho = szWho;
            item.szMoves = szMoves;
            item.szProp = szProp;
            item.szBranch = szBranch;
            item.szValue = szValue;
            item.nValue = nValue;
            item.nProperty = nProp;
            item.nNotGraph = nNotGraph;
            // For rows flagged as kept off the graph, property codes below 4 lose their property
            // and value texts; codes 4 and above keep them.
            if (nNotGraph != 0)
            {
                if (nProp < 4)
                {
                    item.szProp = "";
                    item.szValue = "";
                }
            }
            //越界检查
            if (m_nRealCount + 1 >= MAX_SAVE_KIFU_SIZE)
            {
                return false;
            }
            //赋值上述MOVE_ITEM值
            m_MoveArray[m_nRealCount].szNo = item.szNo;
            m_MoveArray[m_nRealCount].szWho = item.szWho;
            m_MoveArray[m_nRealCount].szMoves = item.szMoves;
            m_MoveArray[m_nRealCount].szProp = item.szProp;
            m_MoveArray[m_nRealCount].szBranch = item.szBranch;
            m_MoveArray[m_nRealCount].szValue = item.szValue;
            m_MoveArray[m_nRealCount].nValue = item.nValue;
            m_MoveArray[m_nRealCount].nProperty = item.nProperty;
            m_MoveArray[m_nRealCount].nNotGraph = item.nNotGraph;

            // The count is raised only after every field is copied.
            m_nRealCount++;
            return true;
        }

        /// <summary>
        /// Truncates the list by count only: entries after nLastPos stay in m_MoveArray but are
        /// outside m_nRealCount. nLastPos 4 keeps indexes 0 to 4 (count 5); any negative value
        /// empties the list.
        /// </summary>
        public static void DeleteItem(int nLastPos)
        {
            if (nLastPos < 0)
            {
                m_nRealCount = 0;
                return;
            }
            m_nRealCount = nLastPos + 1;
        }

        public static void LoadMoveString()
        {
            // The array goes by ref, so the callee can fill it or swap in a different array
            // instance.
            GetMoveItemPtr(ref m_MoveArray);
        }

        /// <summary>
        /// 改变解析状态
        /// </summary>
        public static void SetKaisekiState(bool bFlag)
        {
            // The analysis flag is kept as an int, 1 or 0.
            if (bFlag)
            {
                m_bKifuKaiseki = 1;
            }
            else
            {
                m_bKifuKaiseki = 0;
            }
        }
        #endregion

        #region Behavior start kifu batch 解析

        /// <summary>
        /// 点击了“棋譜解析”按钮，启动解析 执行[元：kifuKaiseki]
        /// </summary>
        public static void OnKaisekiStart()
        {
            // Runs the whole start sequence for batch analysis on the current record: it rewinds
            // to the start, saves the user's play settings, replaces them with analysis settings,
            // then starts the think loop on a new thread.
            m_bKifuKaiSekiStart = true;
            //开始解析图标表示[元：kaisekiStartStatus]
            KaisekiStartStatus();
            SetKaisekiState(true);
            //将棋譜移動到开始位置
            MoveReplay_Rel(SS_REPLAY_START);
            SetKifuCursorPos(0);
            /** 初期局面での定式IDを探す [元：josekiID.calculateJosekiIDOnPos(0)] */
            CalculateTimeOnPos(0);
            
            //Holds the current player's play settings
            PLAY_SETTING settings = new PLAY_SETTING();
            ShogiDXLib.DoSS_GetPlayInfo(settings);
            // Each field is copied into g_nSavePlaySetting before the same settings object is
            // overwritten below, so the user's values are held there.
            g_nKifuCurNumber = 0;
            g_nSavePlaySetting.nUpPlayer = settings.nUpPlayer;
            g_nSavePlaySetting.nDownPlayer = settings.nDownPlayer;
            g_nSavePlaySetting.nTeaiHatu = settings.nTeaiHatu;
            g_nSavePlaySetting.nUpLevel = settings.nUpLevel;
            g_nSavePlaySetting.nDownLevel = settings.nDownLevel;
            g_nSavePlaySetting.nUpTime = settings.nUpTime;
            g_nSavePlaySetting.nUpByoyomi = settings.nUpByoyomi;
            g_nSavePlaySetting.nUpKouryo = settings.nUpKouryo;
            g_nSavePlaySetting.nUpTimeSet = settings.nUpTimeSet;
            g_nSavePlaySetting.nDownTime = settings.nDownTime;
            g_nSavePlaySetting.nDownByoyomi = settings.nDownByoyomi;
            g_nSavePlaySetting.nDownKouryo = settings.nDownKouryo;
            g_nSavePlaySetting.nDownTimeSet = settings.nDownTimeSet;
            g_nSavePlaySetting.nWho = settings.nWho;
            g_nSavePlaySetting.nPlayToEnd = settings.nPlayToEnd;
            g_nSavePlaySetting.nViewKiki = settings.nViewKiki;
            g_nSavePlaySetting.nUseJoseki = settings.nUseJoseki;
            g_nSavePlaySetting.nPatternUse = settings.nPatternUse;
            g_nSavePlaySetting.nStudyUse = settings.nStudyUse;
            g_nSavePlaySetting.nViewJongJok = settings.nViewJongJok;
            g_nSavePlaySetting.nRandomize = settings.nRandomize;
            
            /** 検討の条件にする設定値 */
            settings.nUpPlayer = 1;
            settings.nDownPlayer = 1;
            settings.nDownLevel = 9;
            settings.nUpLevel = 9;
            settings.nDownTime = -2;
            settings.nUpTime = -2;
            /* 連続して解析するので終局まで解析しとく */
            settings.nPlayToEnd = 1;
            // The changed settings take effect on the current game (0).
            ShogiDXLib.DoSS_SetPlayInfo(settings, 0);//0=CurrentGame

            int nKifuSize = ShogiDXLib.DoSS_GetKifuSize(0);
            int nKifuPos = MoveReplay_Rel(g_nKifuCurNumber);
            UpdateKifuPos(g_nKifuCurNumber);
            SetKifuPos(nKifuPos);

            // g_nKifuCurNumber is 0 here, so this branch is taken only for a record with no moves;
            // analysis ends at once and the board is redrawn.
            if(g_nKifuCurNumber >= nKifuSize)
            {
                OnKaisekiEnd();
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
                return;
            }
            
            //Sets the current position of the Analysis Graph
            AnalysisGraph.Instance.currentGraphPos = g_nKifuCurNumber;
            // The graph window starts 10 moves back from the current move, or at 0 below move 10;
            // from move 0 it always starts at 0.
            AnalysisGraph.Instance.indexPos = (g_nKifuCurNumber < 10) ? 0 : (g_nKifuCurNumber - 10);
            AnalysisGraph.Instance.textPos = g_nKifuCurNumber;
            //检出越界
            AnalysisGraph.Instance.textPosIsCorrect();
            GameRes.g_GameRes.UpdateAnalysisKifuInfo(AnalysisGraph.Instance.indexPos);

            //设置解析状态
            SS_SetStatus(2, -1, 1);
            UpdateBoard(DRAW_TYPE.ALL_BOARD);
            GameExtern.ShogiDXLib.DoSS_SetEngineType(SS_ENGINE_NORM);
            //线程开始
            PostMessage(EngineUserMessage.WM_STARTTHINK, 0, 0);
            _thread = new Thread(OnThreadFunc);//结束部分在KillEngineThread方法内
            _thread.Start();
        }

        /// <summary>
        /// Restarts from the current position only in record input mode and returns true; in any
        /// other mode it shows the replay confirmation window and returns false.
        /// </summary>
        public static bool OnRestart()
        {
            bool bRet = false;

            Global.GAME_MODE nGameMode = Global.g_userInfo.GetGameMode();
            int nKifuSize = ShogiDXLib.DoSS_GetKifuSize(0);
            int nPos = ShogiDXLib.DoSS_GetCurrentPos(0);
            int nCond = 0;
            if (Global.IsKifuInput())
            {
                nCond = 2;
            }
            else
            {
                GameRes.g_GameRes.ShowReplayComfirmWnd();
                return bRet;
            }
            switch (nCond)
            {
                case 2:
                {
                        // Trims the move item list at the current engine position before the
                        // restart.
                        ResetMoveItemPtr(nPos);
                        if (!Global.IsKifuInput())
                        {
                            if (!Global.Is2PGame())
                            {
                                ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU);
                            }
                            else
                            {
                                ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VS2P);
                            }
                        }
                        GameRestart();
                        bRet = true;
                        break;
                }
                case 1:
                {
                        if (!SwitchWnd2Settings())
                        {
                            PlayBGM_ByState(true);
                            return false;
                        }
                        SoundManager.m_pYomiSound.StopBGM();
                        bRet = true;
                        break;
                }
                case 0:
                {
                        bRet = false;
                        break;
                }
                default:
                {
                        SoundManager.m_pYomiSound.StopBGM();
                        bRet = false;
                        break;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Restarts with changed settings: it keeps the same game mode, pushes the settings to the
        /// engine, trims the move list at the current position and restarts without the cut-record
        /// path.
        /// </summary>
        public static void DifferentSettingToGameRestart()
        {
            int nPos = ShogiDXLib.DoSS_GetCurrentPos(0);
            Global.GAME_MODE nGameMode = Global.g_userInfo.GetGameMode();
            // The mode is read and written back unchanged, so anything SetGameMode triggers runs
            // again.
            Global.g_userInfo.SetGameMode(nGameMode);
            //设置引擎基本设定
            Setting2Engine(0);
            Setting2Engine_Jongjok(false);

            ResetMoveItemPtr(nPos);
            if (!Global.IsKifuInput())
            {
                if (!Global.Is2PGame())
                {
                    GameRes.g_GameRes.controlButton_Root.GetComponent<ControlButton_Root>().ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU);
                }
                else
                {
                    GameRes.g_GameRes.controlButton_Root.GetComponent<ControlButton_Root>().ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VS2P);
                }
            }
            
            // With bConfirmCutKifu false, GameRestart finishes by setting the record position to
            // the engine's current position.
            GameRestart(false);
            // Names and icons are refreshed for both slots after the restart has chosen the
            // players.
            UpdatePlayerInfo_Name(null);
            // The replay timer is stopped last, after the restart.
            KillTimer(TimeReplay.TR_GAME);
        }
        #endregion

        #region GameRestart 游戏（再开始）
        /// <summary>
        /// Resets per-game state and the board for a new game, then either plays the start
        /// animation or runs PostRunGameRestart straight away.
        /// </summary>
        public static void GameRestart(bool bConfirmCutKifu = true)
        {
            if (Global.g_optionSetInfo.IsYomiageEnable() || Global.g_optionSetInfo.IsBoyomiEnable())
            {
                ShogiYomiage.Instance.YomiAgeSoundStop();
            }
            //if being a 2p game, check if its 2p1 or 2p2
            if (Global.Is2PGame())
            {
                // In a 2P game with the 2P applet on, controller 2 is used when present; otherwise
                // controller 1 is checked and used.
                if (Global.IsEnabled2PApplet())
                {
                    if(Global.CheckController2())
                    {
                        GameRes.g_GameRes.SetKeyControllerMode(2);//Updates the controller in this game
                    }
                    else
                    {
                        Global.CheckController1(true);
                        GameRes.g_GameRes.SetKeyControllerMode(1);//Updates the controller in this game
                    }
                }
            }

            /// 思考結果の初期化 [元：f_thinkRet = 0]
            m_nThinkRet = 0;
            /// 定跡の初期化
            InitDrawJongjokMoves();
            /// 次の一手の初期化
            InitDrawHintMoves();
            /// 次の一手、最善手、最悪手の初期化
            InitBestWorstMoves();


            //为了ゲームの初期化
            int nSt = 0;
            int ret = ShogiDXLib.DoSS_GetStatus(ref nSt);
            bool bCutFlag = false;
            // Per-game flags go back to their start values: joseki shown, the three restriction
            // flags set, no random joseki ID, victory type 0 and no rating level-up.
            m_bShowJongjok = 1;
            m_bNoHint = 1;
            m_bNoMata = 1;
            m_bNo3Mode = 1;
            m_nJosekiRandID = -1;
            m_nVicType = 0;
            m_bRatingLevelUp = false;
            //执行[元：DecideOtherCharactors]
            DecideOtherPlayers();
            SetPlayerNames();
            // Engine status 1 takes the path that trims the record; any other status rebuilds the
            // record list with ShowKifuToList.
            if (ret == 1)
            {
                if (Global.IsKifuInput())
                {
                    // CheckBoard here runs its record input branch, which only asks the engine
                    // whether thinking may start and cannot end the game.
                    if (!CheckBoard())
                    {
                        bCutFlag = true;
                    }
                }

                // When the board fails that check, one move is taken back, but only if the
                // position is past 0.
                if (bCutFlag && (ShogiDXLib.DoSS_GetCurrentPos(0) > 0))
                {
                    SetKifuPos(MoveReplay_Rel(-1));
                }

                DeleteKifuList(-1);//Delete the last one kifu list
                SetRotateBoard(null);

                SetStartCursorPos();
                BackCursorPos();

                UpdateBoard(DRAW_TYPE.ALL_BOARD);
                // The status is set after the full redraw, then the influence board is set before
                // SetGameState.
                ShogiDXLib.DoSS_SetStatus(2, -1, 1);
                ShogiDXLib.DoSS_SetKikiBoard();//棋盤效き筋表示ボードセット

                SetGameState();
                UpdateBoard(DRAW_TYPE.ALL_BOARD);
            }
            else
            {
                SetRotateBoard(null);

                SetStartCursorPos();
                BackCursorPos();
                UpdateBoard(DRAW_TYPE.ALL_BOARD);

                SS_SetStatus(2, -1, 1);
                SetGameState();
                ShowKifuToList();
            }

            SoundManager.m_pYomiSound.StopBGM();//对局中的音楽停止

            if (!bConfirmCutKifu)
            {
                SetKifuPos(ShogiDXLib.DoSS_GetCurrentPos(0));
            }

            // Start status 3 is set before the animation is asked for.
            m_nStartStatus = 3;

            // When ShowStartAnim returns false, no animation runs, so PostRunGameRestart is called
            // here.
            if(!ShowStartAnim())
            {
                PostRunGameRestart();
            }
        }
        /// <summary>
        /// Returns true when play may go on. In the end-of-game and normal paths it shows a board
        /// error or ends the game through GameEnd and returns false. Engine status picks the path:
        /// 1 in record input mode, 3, or anything else.
        /// </summary>
        public static bool CheckBoard(int nCheckMode = 0)
        {
            int nError = 0;

            int nStatus = 0;
            int ret2p = ShogiDXLib.DoSS_GetStatus(ref nStatus);

            if (ret2p == 1 && Global.IsKifuInput())
            {
                int nBan_BeforeThink = 0;
                ShogiDXLib.DoSS_CheckBeforeThink(0, 0, ref nBan_BeforeThink);//0=CurrentGame
                // In record input the engine reports -1 when thinking may start; any other value
                // fails without a message.
                if (nBan_BeforeThink != -1)
                {
                    return false;
                }
                return true;
            }

            //对局结束
            if (ret2p == 3)
            {
                // Only error codes -1, -3, -8, -2 and -7 have a message; other nonzero codes
                // return false silently.
                nError = ShogiDXLib.DoSS_CheckBoard(nCheckMode);
                string strError = "";
                switch (nError)
                {
                    case -1:
                        strError = IDS_OTE;
                        break;
                    case -3:
                        strError = IDS_NIHU;
                        break;
                    case -8:
                        strError = IDS_NOOU;
                        break;
                    case -2:
                        strError = IDS_CANTMOVE;
                        break;
                    case -7:
                        strError = IDS_BOARDERROR;
                        break;
                }
                if (nError == 0)
                {
                    return true;
                }
                // The message box is shown only after m_bFirstInited is set, so an error found
                // earlier returns false with no message.
                if (strError.Length != 0 && m_bFirstInited != 0)
                {
                    GameRes.g_GameRes.AfxMessageBox(strError);
                }

                return false;
            }

            int ret = 0;
            //棋譜再確認 通常局面(0)
            GameExtern.ShogiDXLib.DoSS_CheckBeforeThink(0, 0, ref ret);//0=CurrentGame
            GAME_RESULT gameRet = (GAME_RESULT)ret;
            if (gameRet != GAME_RESULT.NONE)
            {
                // bCom is true when the turn is 2P, and it flips the winner for mate and for
                // pawn-drop mate.
                bool bCom = MM_GetTurn_1P2P() == MM_TURN_1P2P.MM_TURN_2P;
                switch (gameRet)
                {
                    // Mate gives winner 0 on a 2P turn and 1 otherwise; pawn-drop mate gives the
                    // opposite, both with the same second argument 0.
                    case GAME_RESULT.TUMI:
                        if (bCom)
                        {
                            //Tsumi（イベント）
                            GameEnd(0, 0, -3);
                        }
                        else
                        {
                            //Tsumi（イベント）
                            GameEnd(1, 0, -3);
                        }
                        break;
                    case GAME_RESULT.UTIFU_TUMI:
                        if (bCom)
                        {
                            //Ufutsumi（イベント）
                            GameEnd(1, 0, -2);
                        }
                        else
                        {
                            //Ufutsumi（イベント）
                            GameEnd(0, 0, -2);
                        }
                        break;
                    case GAME_RESULT.CONTINUE_OUTE:
                        GameEnd_SenititeOte(0);
                        break;
                    case GAME_RESULT.SENNICHITE:
                        GameEnd(2, 0, 4);
                        break;
                    // Results other than the four handled ones leave the game running and return
                    // true.
                    default:
                        return true;
                }
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Rebuilds m_sKifuStrings and the move list from the engine's record; when the record
        /// holds a result entry, it is added after the moves.
        /// </summary>
        public static void ShowKifuToList()
        {
            string szTmp;

            // SS_KIFU_ONLY counts moves only and SS_KIFU_NUM counts all entries; when they differ,
            // the entry at nTYokusu is read as the result.
            int nKYokusu = GameExtern.ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_ONLY);
            int nTYokusu = GameExtern.ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_NUM);
            int nKifuPos = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0); //0:CurrentGame //棋譜の再生位置を取得

            //清除棋谱字符串
            m_sKifuStrings.Clear();
            m_sKifuStrings.Add(IDS_KIFU_START);

            // The list is emptied, then an opening row with property code 3 and the start label
            // goes at index 0, so move i lands at index i.
            DeleteItem(-1);
            AddMove("", "", IDS_KIFU_START, "", 3, "", "", 0, 0, 0);

            for (int i = 1; i <= nKYokusu; i++)
            {
                // Fresh 100-byte buffers per move, filled by the engine with the whole line,
                // number, side and move text.
                byte[] bLine = new byte[100];
                byte[] bNo = new byte[100];
                byte[] bWho = new byte[100];
                byte[] bMoves = new byte[100];

                string szNo;
                string szWho;//先後手番 
                string szMoves;//指し手
                GameExtern.ShogiDXLib.DoSS_GetStringFromMove_JP_A3(i, bLine, bNo, bWho, bMoves, 1);
                // All 100 bytes are decoded with code page 932; the '\0' padding after the text is dropped.
                string strLine = Encoding.GetEncoding(932).GetString(bLine).TrimEnd('\0');
                szNo = Encoding.GetEncoding(932).GetString(bNo).TrimEnd('\0');
                szWho = Encoding.GetEncoding(932).GetString(bWho).TrimEnd('\0');
                szMoves = Encoding.GetEncoding(932).GetString(bMoves).TrimEnd('\0');
                
                szTmp = strLine;

                m_sKifuStrings.Add(szTmp);

                MOVE move = new MOVE();
                // Only move.byType is used from this move, and it is passed to AddMove.
                GameExtern.ShogiDXLib.DoSS_GetKifuMove(move, i, 0, 0);//0:CurrentGame

                //棋譜の再構成
                MOVE_ITEM strMove = new MOVE_ITEM();
                // The engine's number text is replaced by the index padded to three digits: 7
                // becomes "007" and 1234 stays "1234".
                szNo = i.ToString("D3");
                strMove.szNo = szNo;
                strMove.szWho = szWho;
                strMove.szMoves = szMoves;
                strMove.szProp = "";
                strMove.nProperty = 0;
                strMove.szBranch = "";
                strMove.szValue = "";
                strMove.nValue = 0;

                AddMove(strMove.szNo, strMove.szWho, strMove.szMoves, strMove.szProp, strMove.nProperty, strMove.szBranch, strMove.szValue, strMove.nValue, move.byType, 0);
            }

            // The cursor is set before the early return, so it moves even when there is no result
            // entry.
            SetKifuCursorPos(nKifuPos);
            if (nKYokusu == nTYokusu)
            {
                // An empty record also resets the record info panels.
                if (nKYokusu == 0)
                {
                    GameRes.g_GameRes.InitKifuInfos();
                }
                return;
            }

            //result取得
            MOVE resultMove=new MOVE();
            // The result entry sits at index nTYokusu, just after the last move.
            GameExtern.ShogiDXLib.DoSS_GetKifuMove(resultMove, nTYokusu, 0, 0);

            pdoc_m_InfoGame_sGameResult = GetResultMoveText(resultMove);
            AddGameResultToKifuList();
        }
        #region オプション设置メッセージ・ボイス

        /// <summary>
        /// Returns the character index to use for the partner who moved before, worked out from the
        /// pair turn and whether the first player setting is 0; an unmatched turn returns 8.
        /// </summary>
        private static int Pair_GetPrevCharaIndex()
        {
            var settings = new SHOGI_PLAY_SETTING();
            MM_GetPlayInfo(ref settings);
            //いまは先手/后手どちらか
            bool bForePlay =((settings.nFirstPlayer != 0) ? 0 : 1) != 0;

            int nTsureNum = Global.g_userInfo.GetPairChara();
            int nPrevCharaNum = 8;
            switch (MM_GetPairTurn())
            {
                case MM_PAIR_TURN.ID_PAIR_TURN_COMl:
                    nPrevCharaNum = (bForePlay ? 8 : 7);
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_COM2:
                    nPrevCharaNum = (bForePlay ? 7 : 8);
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_HUMAN:
                    // Human and friend turns use the partner character or the next index. Example:
                    // partner 3 with bForePlay true gives 4 on a human turn and 3 on a friend
                    // turn.
                    nPrevCharaNum = (bForePlay ? (nTsureNum + 1) : nTsureNum);
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_FRIEND:
                    nPrevCharaNum = (bForePlay ? nTsureNum: (nTsureNum + 1));
                    break;
            }
            return nPrevCharaNum;
        }

        /// <summary>
        /// OUTE[元：outewosasiteiru]
        /// </summary>
        public static void DrawOuteAnime(bool bCom, bool bTumi = false)
        {
            // Plays the check sound, sets a face and shows the check message for whichever side
            // gave check.
            SoundManager.m_pYomiSound.PlaySE(WSD_SE_OUTE);
            
            int nSpeakChara;
            if (bCom)
            {
                // A computer check speaks as character 9 unless dojo or pair mode replaces it;
                // pair mode shows its message and returns early.
                nSpeakChara = 9;
                //道場モード用の上書き
                if (Global.IsDojoMode())
                {
                    SetFace(5, true, true, !bTumi);
                    nSpeakChara = Global.g_userInfo.GetDojoChara1();
                }
                else if (Global.IsPairMode())
                {
                    SetFace(5, true, true, !bTumi);
                    nSpeakChara = Pair_GetPrevCharaIndex();
                    GameRes.g_GameRes.ShowWangShouMesForCpu(nSpeakChara);
                    return;
                }
                GameRes.g_GameRes.ShowWangShouMesForCpu(nSpeakChara);
            }
            else
            {
                nSpeakChara = 0;
                // On a player check, bTumi is passed to SetFace twice, once negated.
                SetFace(6, true, true, !bTumi, bTumi);
                if(Global.IsPairMode())
                {
                    GameRes.g_GameRes.ShowWangShouMesForPlayer(nSpeakChara);
                    return;
                }
                // In a 2P game the speaker is 1 on a 2P turn and 2 otherwise; outside 2P and pair
                // mode it stays 0.
                if (Global.Is2PGame())
                {
                    if(MM_GetTurn_1P2P() == MM_TURN_1P2P.MM_TURN_2P)
                    {
                        nSpeakChara = 1;
                    }
                    else
                    {
                        nSpeakChara = 2;
                    }
                }
                GameRes.g_GameRes.ShowWangShouMesForPlayer(nSpeakChara);
            }
        }
        
        /// <summary>
        /// Stage 1 sets face 10, stage 5 hides the text, and any other m_nDojoSetFace value does
        /// nothing.
        /// </summary>
        private static void Dojo_SetFaceStatus()
        {
            if (m_nDojoSetFace == 1)
            {
                SetFace(10, true, true, true);
                return;
            }
            //setTextやめる
            else if (m_nDojoSetFace == 5)
            {
                ShowText(false);
            }
        }

        /// <summary>
        /// 元：d_tsure_setfaceSettei_testok
        /// </summary>
        private static void Pair_SetFaceStatus()
        {
            // Same rule as Dojo_SetFaceStatus, read from m_nPairSetFace.
            if (m_nPairSetFace == 1)
            {
                SetFace(10, true, true, true);
                return;
            }
            //setTextやめる
            else if (m_nPairSetFace == 5)
            {
                ShowText(false);
            }
        }

        /// <summary>
        /// Parses a Japanese move string into side, square, piece and move-mark codes and reads it
        /// aloud, but only when reading aloud is on and engine status is 2. It returns without
        /// sound whenever a part cannot be matched.
        /// </summary>
        public static void PlayVoiceKifuString(string strKifu)
        {
            string szBuffer = strKifu;

            int nStatus = 0;
            int ret2p = ShogiDXLib.DoSS_GetStatus(ref nStatus);
            if (Global.g_optionSetInfo.IsYomiageEnable() && ret2p == 2)
            {
                int yoSente = 0;
                int yoX, yoY;
                int yoGoma = 0;
                int yoCont;
                int nPos;

                yoX = yoY = yoGoma = yoCont = 0;
                
                string strBuf = IDS_SENTEKOMA;
                nPos = szBuffer.IndexOf(strBuf);
                char[] szBufChars = szBuffer.ToCharArray();

                GameEngine.PLAY_SETTING setting = new GameEngine.PLAY_SETTING();
                ShogiDXLib.DoSS_GetPlayInfo(setting);
                // Side code: a first-player mark gives 1 in an even game and 4 in a handicap game;
                // a second-player mark gives 2 or 3; no mark returns.
                if(GetPosFromCharArray(szBufChars, senteChar) != -1)
                {
                    if (setting.nTeaiHatu == SS_TEAIHATU_HIRATE)
                    {
                        yoSente = 1;
                    }
                    else
                    {
                        yoSente = 4;
                    }
                }
                else
                {
                    strBuf = IDS_GOTEKOMA;
                    nPos = szBuffer.IndexOf(strBuf);
                    if (GetPosFromCharArray(szBufChars, goteChar) != -1)
                    {
                        if (setting.nTeaiHatu == SS_TEAIHATU_HIRATE)
                        {
                            yoSente = 2;
                        }
                        else
                        {
                            yoSente = 3;
                        }
                    }
                    if (yoSente == 0)
                    {
                        return;
                    }
                }
                // nPos starts at the IDS_SENTEKOMA or IDS_GOTEKOMA match found above and is moved
                // past the one-character mark.
                nPos++;
                //左右の部分を見る（１～９付きの数字）
                if (szBuffer.IndexOf("同", 0) != -1)
                {
                    // A same-square move uses 100 for both coordinates, skips the mark and one
                    // optional full-width space.
                    yoX = 100;
                    yoY = 100;
                    nPos++;
                    strBuf = szBuffer.Substring(nPos, 1);
                    if (strBuf.Equals("\u3000"))
                    {
                        nPos++;
                    }
                }
                else
                {
                    strBuf = szBuffer.Substring(nPos, 1);
                    // Coordinates are table index plus one: a column match at g_sArabiNum1[6]
                    // gives 7. No match leaves 10, which returns.
                    for (yoX = 1; yoX <= 9; yoX++)
                    {
                        if (strBuf.Equals(g_sArabiNum1[yoX - 1]))
                            break;
                    }

                    strBuf = szBuffer.Substring(nPos + 1, 1);
                    for (yoY = 1; yoY <= 9; yoY++)
                    {
                        if (strBuf.Equals(g_sKanjiNumJP[yoY - 1]))
                            break;
                    }
                    if (yoX > 9 || yoY > 9)
                    {
                        return;
                    }
                    nPos += 2;
                }

                //駒の部分を見る（成駒は２文字）
                strBuf = szBuffer.Substring(nPos, 1);
                // A piece text starting with 成 is two characters long; any other piece text is
                // one.
                if (strBuf.Equals("成"))
                {
                    strBuf = szBuffer.Substring(nPos, 2);
                    nPos += 2;
                }
                else
                {
                    nPos++;
                }
                for (yoGoma = 1; yoGoma < 16; yoGoma++)
                {
                    if (strBuf.Equals(g_sKomaName[yoGoma]))
                        break;
                }
                // Only table indexes 1 to 15 are tried; index 13 and no match both return without
                // sound.
                if (yoGoma == 13 || yoGoma >= 16)
                {
                    return;
                }

                int __RTgoma = yoGoma;
                // Indexes 9 to 12 shift up by one before playing, so 12 is sent as 13; all others
                // are sent as found.
                if (yoGoma > 8 && yoGoma < 13)
                {
                    __RTgoma++;
                }

                //変化・成不成の部分を見る
                string strNari = "";
                // 不 anywhere marks a non-promotion and takes two characters from there; otherwise
                // 成 after nPos marks promotion; otherwise the move marks run to the next space or
                // to the end.
                int koseiPos = szBuffer.IndexOf("不", 0);
                if (koseiPos != -1)//means 不成
                {
                    strBuf = szBuffer.Substring(nPos, koseiPos - nPos);
                    strNari = szBuffer.Substring(koseiPos, 2);
                }
                else
                {
                    koseiPos = szBuffer.IndexOf("成", nPos);
                    if (koseiPos != -1)//means 成
                    {
                        strBuf = szBuffer.Substring(nPos, koseiPos - nPos);
                        strNari = szBuffer.Substring(koseiPos, 1);
                    }
                    else
                    {
                        koseiPos = szBuffer.IndexOf(" ", nPos);
                        int nWideSpacePos = szBuffer.IndexOf("\u3000", nPos);
                        if (koseiPos > 0)
                        {
                            if (nWideSpacePos < koseiPos)
                            {
                                koseiPos = nWideSpacePos;
                            }
                        }
                        else if (nWideSpacePos >= 0)
                        {
                            koseiPos = nWideSpacePos;
                        }
                        if (koseiPos != -1)
                        {
                            strBuf = szBuffer.Substring(nPos, koseiPos - nPos);
                        }
                        else
                        {
                            strBuf = szBuffer.Substring(nPos);
                        }
                    }
                }

                yoCont = 0;
                int shiDigit = 1;
                // Each move mark adds its code in the next hex digit, lowest first, and parsing
                // stops at the first character not in g_sControlString. Example: marks at indexes
                // 0 then 3 give 6 + 3 × 16 = 0x36, and shiDigit ends at 0x100.
                for (; !strBuf.Equals(""); shiDigit *= 0x10, strBuf = strBuf.Substring(1))
                {
                    string szCont = strBuf.Substring(0, 1);
                    for (koseiPos = 0; koseiPos <= 8; koseiPos++)
                    {
                        if (szCont.Equals(g_sControlString[koseiPos]))
                            break;
                    }
                    if (koseiPos > 8)
                    {
                        break;
                    }
                    
                    switch (koseiPos)
                    {
                        case 0:
                            yoCont += 6 * shiDigit;
                            break;
                        case 1:
                            yoCont += 5 * shiDigit;
                            break;
                        case 2:
                            yoCont += 9 * shiDigit;
                            break;
                        case 3:
                            yoCont += 3 * shiDigit;
                            break;
                        case 4:
                            yoCont += 4 * shiDigit;
                            break;
                        case 5:
                            yoCont += 7 * shiDigit;
                            break;
                        case 6:
                            yoCont += 10 * shiDigit;
                            break;
                        case 8:
                            //上
                            yoCont += 8 * shiDigit;
                            break;
                    }
                }
                // The promotion flag goes one hex digit above the last mark: 不成 adds 2 and 成 adds
                // 1 there, so the example with 成 becomes 0x136.
                if (strNari.Equals("不成"))
                {
                    yoCont += 2 * shiDigit;
                }
                else if (strNari.Equals("成"))
                {
                    yoCont += shiDigit;
                }


                if (ret2p == 1)
                {
                    yoCont |= int.MinValue;
                    UpdateBoard(DRAW_TYPE.ALL_BOARD);
                }
                
                PlaySoundKifu(yoSente, yoX, yoY, __RTgoma, yoCont);
            }
        }

        public static int GetPosFromCharArray(char[] str, char findStr)
        {
            // Linear search for the first matching character; an empty array returns -1.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == findStr)
                {
                    return i;
                }
            }
            return -1;
        }

        public static void PlaySoundKifu(int nSente, int nX, int nY, int nGoma, int nInfo)
        {
            // Passes the five codes straight to the move readout.
            ShogiYomiage.Instance.YomiAgeGibo(nSente, nX, nY, nGoma, nInfo);
        }

        /// <summary>
        /// 人物の声　nOption：0=通常声；1=計時設定では確認；2＝考慮トップ；3＝あと秒間；4＝ありがとう（ルール啓発用）
        /// </summary>
        public static void PlayManVoice(int nID, int nOption)
        {
            // The two switches are gated by separate options. Each option value appears in only
            // one switch, so at most one sound is started, and values outside 0 to 6 play nothing.
            if (Global.g_optionSetInfo.IsMsgSeEnable())
            {
                switch (nOption)
                {
                    case 0:
                        ShogiYomiage.Instance.YomiAgeGame(nID);
                        break;
                    case 4:
                        ShogiYomiage.Instance.YomiAgeRule(nID);
                        break;
                }
            }
            if (Global.g_optionSetInfo.IsBoyomiEnable())
            {
                switch (nOption)
                {
                    case 1:
                        // Each timing readout first stops the sound already playing.
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeTimeInfo(nID);
                        break;
                    case 2:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeThinkingTime(nID);
                        break;
                    case 3:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeSecond(nID);
                        break;
                    case 5:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeNumber(nID);
                        break;
                    case 6:
                        ShogiYomiage.Instance.YomiAgeSoundStop();
                        ShogiYomiage.Instance.YomiAgeNogori(nID);
                        break;
                }
            }
        }
        #endregion
        #endregion
    }
}
