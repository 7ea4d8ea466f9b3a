/*
 * Sets up, starts and restarts games on the board screen, linking the engine library
 * (GameExtern.ShogiDXLib and the MM_/SS_ helpers) with the GameRes UI roots. Each mode's Init
 * method hides every root through DeactiveGameBoard, sends settings to the engine through
 * Setting2Engine, then turns back on only the roots that mode uses. OnNewGame resets play info,
 * timers and the move list and calls StartNewGame, which either starts the random piece-toss
 * coroutine or goes on to StartNewGame1. StartNewGame1 either plays the start message or calls
 * PostRunStartNewGame at once. In the first case OnAnimEnd(10) later picks the follow-up step from
 * the shared m_nStartStatus. The static fields m_state, m_nTurn, m_nStartStatus and the kifu
 * string lists carry state between these calls.
 */
using System;
using System.Text;
using UnityEngine;

namespace Game
{
    public partial class GameEngine : System.Object
    {
        /// <summary>
        /// Prepares a loaded game. It derives the first player from a freshly read furikoma result
        /// and the play rule, sends the setting to the engine, names the players, rebuilds the move
        /// list and clears m_nThinkRet.
        /// </summary>
        public static void LoadGameState()
        {
            // The turn colour passed to MM_CalcMMSetting is fixed at 1 here and in
            // LoadChallengeState.
            Int32 nTurnColor = 1;
            m_furikomaResult = GetFurikomaResult();
            Int32 firstPlayer = Global.g_playRule.GetFirstPlayer((int)m_furikomaResult);
            Save_SS_Interface();
            // Outside CPU games with a nonzero GetTeaihatsu value, the first player is flipped by
            // 1 - firstPlayer: 0 becomes 1 and 1 becomes 0.
            if (!Global.IsCpuGame() && Global.g_playRule.GetTeaihatsu() > 0) { firstPlayer = 1 - firstPlayer; }
            MM_CalcMMSetting(firstPlayer, nTurnColor);
            SS_SetStatus(1, -1, 1);
            DecideOtherPlayers();
            SetPlayerNames();
            ShowKifuToList();
            m_nThinkRet = 0;
        }
        /// <summary>
        /// Continuation of an ex game reuses the challenge load path unchanged.
        /// </summary>
        public static void LoadExContState() { LoadChallengeState(); }
        /// <summary>
        /// Follows the same steps as LoadGameState but keeps the stored m_furikomaResult instead of
        /// reading it again and skips the GetTeaihatsu flip. It then also calls OnController(9,
        /// true), turns the Jongjok engine setting off and realigns the board rotation.
        /// </summary>
        public static void LoadChallengeState()
        {
            Int32 nTurnColor = 1;
            Int32 firstPlayer = Global.g_playRule.GetFirstPlayer((int)m_furikomaResult);
            Save_SS_Interface();
            MM_CalcMMSetting(firstPlayer, nTurnColor);
            SS_SetStatus(1, -1, 1);
            DecideOtherPlayers();
            SetPlayerNames();
            ShowKifuToList();
            m_nThinkRet = 0;
            OnController(9, true);
            Setting2Engine_Jongjok(false);
            GameEngine.SetRotateBoard(null);
        }
        /// <summary>
        /// Turns off every game-screen root listed below and hides the panel. The Init methods call
        /// this first, so each mode starts from a blank screen and re-enables only its own roots.
        /// </summary>
        public static void DeactiveGameBoard()
        {
            GameRes.g_GameRes.boardBG.SetActive(false);
            GameRes.g_GameRes.modeTitleBG.SetActive(false);
            GameRes.g_GameRes.playerInfo_Root.SetActive(false);
            GameRes.g_GameRes.gameStatus.SetActive(false);
            GameRes.g_GameRes.cpuStatus_Root.SetActive(false);
            GameRes.g_GameRes.gameMes_Root.SetActive(false);
            GameRes.g_GameRes.board_Root.SetActive(false);
            GameRes.g_GameRes.analysis_Root.SetActive(false);
            GameRes.g_GameRes.ninteijo_Root.SetActive(false);
            GameRes.g_GameRes.controlButton_Root.SetActive(false);
            GameRes.g_GameRes.menu_Root.SetActive(false);
            GameRes.g_GameRes.dMenu_Root.SetActive(false);
            GameRes.g_GameRes.pMenu_Root.SetActive(false);
            GameRes.g_GameRes.pMenuWin_Root.SetActive(false);
            GameRes.g_GameRes.cr_Root.SetActive(false);
            GameRes.g_GameRes.tr_Root.SetActive(false);
            GameRes.g_GameRes.ts_Root.SetActive(false);
            GameRes.g_GameRes.dojo_Root.SetActive(false);
            GameRes.g_GameRes.pair_Root.SetActive(false);
            GameRes.g_GameRes.event_Root.SetActive(false);

            // With alpha at 0 the panel's widgets are invisible even though the GameRes object
            // itself stays active; ShowGameBoard and the Init methods set it back to 1.
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 0.0f;

            PlayerInfoRootControl.ME.ShowPlayerIcon(false);
        }
        /// <summary>
        /// ShowGameBoard and HideGameBoard always switch input and panel alpha together, so a
        /// hidden board never accepts keys.
        /// </summary>
        public static void ShowGameBoard()
        {
            GameRes.g_GameRes.EnableKey(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        public static void HideGameBoard()
        {
            GameRes.g_GameRes.EnableKey(false);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 0.0f;
        }
        /// <summary>
        /// Resets everything for a fresh game and then hands off to StartNewGame. The move list and
        /// cursor are rebuilt before the state changes and the game starts.
        /// </summary>
        public static void OnNewGame()
        {
            GameEngine.PLAY_SETTING newPlaySetting = new GameEngine.PLAY_SETTING();
            newPlaySetting.Reset();
            // Play info is read from the engine into a freshly reset setting and written straight
            // back with flag 1.
            GameExtern.ShogiDXLib.DoSS_GetPlayInfo(newPlaySetting);
            GameExtern.ShogiDXLib.DoSS_SetPlayInfo(newPlaySetting, 1);
            // Both players' clocks restart from zero; ResetTimeCount follows for the timer
            // counters.
            m_pUpPlayer.GetInfo().m_ElapsedTime = TimeSpan.Zero;
            m_pDownPlayer.GetInfo().m_ElapsedTime = TimeSpan.Zero;

            BackCursorPos(false);

            ResetTimeCount();

            UpdateBoard(DRAW_TYPE.ALL_BOARD);

            PlayerInfoRootControl.ME.ShowPlayerIcon(false);

            DeleteKifuList(-2);
            AddKifuList();

            // Both string lists are emptied and m_sKifuStrings gets the start entry, so index 0 is
            // the starting position that SetKifuCursorPos(0) points at.
            m_sKifuStrings.Clear();
            m_sShowKifuStrings.Clear();
            m_sKifuStrings.Add(IDS_KIFU_START);

            SetKifuCursorPos(0);

            // The state becomes STATE_MAIN before StartNewGame runs.
            SetGameState();

            StartNewGame();

            InitDrawJongjokMoves();
            InitDrawHintMoves();

            InitBestWorstMoves();
        }
        public static void SetGameState() { SetState(GAME_STATE.STATE_MAIN); }
        /// <summary>
        /// Stores the requested state in m_state. A repeated request for STATE_KEISEI_GRAPH while
        /// already in that state returns early.
        /// </summary>
        public static void SetState(GAME_STATE state)
        {
            if ((int)state > 2 && state == GAME_STATE.STATE_KEISEI_GRAPH && m_state == GAME_STATE.STATE_KEISEI_GRAPH) return;

            if (state == GAME_STATE.STATE_KEISEI_GRAPH)
            {
                m_state = state;
                return;
            }
            m_state = state;
        }

        /// <summary>
        /// Resets per-game flags and turns input off, then branches on the first-player setting.
        /// Input stays off until PostRunStartNewGame or OnAnimEnd(10) turns it back on.
        /// </summary>
        public static void StartNewGame()
        {
            SoundManager.m_pYomiSound.StopBGM();

            m_bHintUse = 0;

            // m_nVicType is set to VIC_WIN here, so the start jingle played later never triggers
            // the time-over sound in PlayWinLoseJingle.
            m_nVicType = (int)VICTORY_TYPE__.VIC_WIN;
            m_bRatingLevelUp = false;
            GameRes.g_GameRes.EnableKey(false);
            BackCursorPos(false);


            // When the first player is still undecided (MM_FURIKOMA), the piece-toss coroutine
            // takes over and StartNewGame1 is not called from here.
            if (MM_GetFirstPlayer() == ((int)MM_SENTE.MM_FURIKOMA))
            {
                GameEngine.FuriKomaProc();
                return;
            }
            StartNewGame1();
        }
        public static void StartNewGame1()
        {
            // Maps the engine's turn to 0 or 1: a value of 0 stays 0 and anything else becomes 1.
            m_nTurn = MM_GetTurn_1P2P() == 0 ? 0 : 1;
            MM_SetTurn(m_nTurn);

            // This rotation only happens when m_bRotateable is 0, and SetRotateBoard acts only
            // when it is nonzero, so at most one of the two rotation paths applies to a game.
            if (m_bRotateable == 0 && GetBottomPlayer().GetInfo().m_nPlayerNum != m_nUserRotateDownPlayNo)
                GameEngine.OnRotateBoard();

            //対局者の情報表示欄に更新を行う
            UpdatePlayerInfo(null);

            PlayerInfoRootControl.ME.ShowPlayerIcon(true);
            BackCursorPos(true);

            // Status 1 tells OnAnimEnd(10) to run PostRunStartNewGame once the start message ends.
            m_nStartStatus = 1;

            if (Global.IsDojoMode())
            {
                GameRes.g_GameRes.dojo_Root.SetActive(true);
                SetFace(0, true, false, true, false);
                // The -1 values clear the remembered face and score-face indices for the new dojo
                // game.
                m_nDojoSetFace = -1;
                m_nDojoPrevScoreFace = -1;
                m_nDojoBackScoreFace = -1;
            }
            if (Global.IsPairMode())
            {
                GameRes.g_GameRes.pair_Root.SetActive(true);
                SetFace(0, true, false, true, false);
                m_nPairSetFace = -1;
                m_nPairPrevScoreFace = -1;
                m_nPairBackScoreFace = -1;
            }
            // ShowStartAnim returns false only in kifu-input mode, and only then does the
            // post-start step run right away.
            if (!ShowStartAnim())
            {
                PostRunStartNewGame();
            }
        }

        /// <summary>
        /// Finishes the start of a new game. It sets the per-game flags to 1, turns on the Jongjok
        /// display, adds the current move to the list, redraws, sets the engine status to 2, starts
        /// the music, passes the turn and starts the clock, and last re-enables input.
        /// </summary>
        public static void PostRunStartNewGame()
        {
            m_bNoHint = 1;
            m_bNoMata = 1;
            m_bNo3Mode = 1;
            m_bShowJongjok = 1;
            Setting2Engine_Jongjok(true);
            // SetRotateBoard also checks m_bRotateable and returns at once when it is 0.
            if (m_bRotateable != 0)
                SetRotateBoard(null);

            AddKifuList();

            SetStartCursorPos();
            UpdateBoard(DRAW_TYPE.ALL_BOARD);


            if (Global.IsDojoMode())
            {
                GameRes.g_GameRes.dojo_Root.SetActive(true);
                // Unlike the call in StartNewGame1, the third SetFace argument is true here.
                SetFace(0, true, true, true, false);
            }
            if (Global.IsPairMode())
            {
                GameRes.g_GameRes.pair_Root.SetActive(true);
                SetFace(0, true, true, true, false);
            }
            m_bMustPlayTitleBgm = 0;
            // Status 2 is set here, after the load paths used status 1, and before PlayBGM_ByState
            // picks music by state.
            SS_SetStatus(2, -1, 1);
            GameEngine.PlayBGM_ByState(true);

            ChangeTurn();
            StartTimer_();

            GameRes.g_GameRes.EnableKey(true);
        }
        /// <summary>
        /// Returns whether the start message is being shown. In kifu-input mode it sets
        /// m_nStartStatus to 0, so a later OnAnimEnd(10) would run no post-start step.
        /// </summary>
        public static Boolean ShowStartAnim()
        {
            if (Global.IsKifuInput())
            {
                m_nStartStatus = 0;
                return false;
            }
            // Otherwise the start jingle plays and the message flags are set, and the rest of the
            // start waits for OnAnimEnd(10).
            PlayWinLoseJingle(WSD_START);
            m_bShowGameMessage = 1;
            m_bShowGameMessageStart = 1;
            GameRes.g_GameRes.ShowGameMesStart();
            return true;
        }
        /// <summary>
        /// Plays nothing in preview state. After a time-out loss it plays the time-over voice
        /// before the jingle.
        /// </summary>
        public static void PlayWinLoseJingle(Int32 nSeID)
        {
            if (m_state == GAME_STATE.STATE_PREVIEW) { return; }
            if (m_nVicType == (int)VICTORY_TYPE__.VIC_TIMEOUT) { PlayByoyomiEnd(); }
            SoundManager.m_pYomiSound.PlayJingle(nSeID);
        }
        public static void PlayByoyomiJingle(Int32 nSeID)
        {
            // The yomiage option is shifted to a 0-based index: option 1 gives index 0.
            int nYomiageType = Global.g_optionSetInfo.GetYomiageType() - 1;
            if (m_state == GAME_STATE.STATE_PREVIEW) {
                return; 
            }
            SoundManager.m_pYomiSound.PlayByoyomi(nYomiageType, nSeID);
        }
        public static void PlayByoyomiEnd()
        {
            int nYomiageType = Global.g_optionSetInfo.GetYomiageType() - 1;
            if (m_state == GAME_STATE.STATE_PREVIEW) { return; }
            // Only indices 0 to 2 play anything, so option values 1 to 3 are valid. For example,
            // option 2 gives index 1, which plays WSD_BYOYOMI_TIMEOVER_01 + 1, and option 0 gives
            // -1, which plays nothing.
            if (nYomiageType < 0 || nYomiageType > 2) { return; }
            SoundManager.m_pYomiSound.PlayOtherJingle(WSD_BYOYOMI_TIMEOVER_01 + nYomiageType);
        }
        /// <summary>
        /// PlayShowKakoiSenpo and PlayNinteijo stay silent in preview state, like the other jingle
        /// helpers.
        /// </summary>
        public static void PlayShowKakoiSenpo()
        {
            if (m_state == GAME_STATE.STATE_PREVIEW) { return; }
            SoundManager.m_pYomiSound.PlayOtherJingle(WSD_BYOYOMI_KAKOISENPO);
        }
        public static void PlayNinteijo()
        {
            if (m_state == GAME_STATE.STATE_PREVIEW) { return; }
            SoundManager.m_pYomiSound.PlayOtherJingle(WSD_BYOYOMI_NINTEIJO);
        }
        /// <summary>
        /// Handles the end of an animation by its id. Ids 9 and 11 do nothing, 10 ends the start
        /// message, 12 ends the game message and runs PostGameEnd, and 13 stops the music.
        /// </summary>
        public static void OnAnimEnd(Int32 nAnimId)
        {
            switch (nAnimId)
            {
                case 9:
                    break;
                case 10:
                    {
                        GameRes.g_GameRes.controlButton_Root.SetActive(true);
                        // Picks the button set by game mode. CPU new or continued games get VSCPU,
                        // 2P games VS2P, replay REPLAY, pair games VSPAIR and rating games
                        // VSCPU_RATING. Any other mode leaves the root active without a set chosen
                        // here.
                        if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_CPU_NEW)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU);
                        }
                        else if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_CPU_CONT)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU);
                        }
                        else if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_2P_CONT)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VS2P);
                        }
                        else if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_2P_NEW)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VS2P);
                        }
                        else if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_KIFU_REPLAY)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.REPLAY);
                        }
                        else if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_PAIR_NEW ||
                            Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_PAIR_CONT)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSPAIR);
                        }
                        else if(Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_RATING_NEW ||
                            Global.g_userInfo.GetGameMode() == Global.GAME_MODE.GAME_MODE_RATING_CONT)
                        {
                            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.VSCPU_RATING);
                        }
                        ShowText(true);

                        // m_nStartStatus picks the step to resume: 1 for a new game, 2 for an ex
                        // continuation, 3 for a restart. For 0 or any other value nothing runs.
                        if (m_nStartStatus == 1)
                        {
                            PostRunStartNewGame();
                        }
                        else if (m_nStartStatus == 2)
                        {
                            PostRunStartExContGame();
                        }
                        else if (m_nStartStatus == 3)
                        {
                            PostRunGameRestart();
                        }
                        
                        // Input is enabled here whatever the status, even when PostRunStartNewGame
                        // has already done so.
                        GameRes.g_GameRes.EnableKey(true);
                        break;
                    }
                case 11:
                    break;
                case 12:
                    m_bShowGameMessage = 0;
                    PostGameEnd();
                    break;
                case 13:
                    SoundManager.m_pYomiSound.StopBGM();
                    break;
            }
        }

        /// <summary>
        /// Resumes a game after its restart message. It returns false without passing the turn when
        /// CheckBoard(0) fails. Otherwise it passes the turn and returns true, and starts the
        /// music, the thinking timer and the cursor update only while the engine reports IN_GAME.
        /// </summary>
        public static Boolean PostRunGameRestart()
        {
            PlayManVoice(5, 0);
            m_bMustPlayTitleBgm = 0;
            if (!CheckBoard(0))
            {
                return false;
            }
            ChangeTurn();
            Int32 status = 0;
            if (GameExtern.ShogiDXLib.DoSS_GetStatus(ref status) == (int)SS_STATUS.IN_GAME)
            {
                GameEngine.PlayBGM_ByState(true);
                GameEngine.StartTimer(GameEngine.TimeReplay.TM_THINK);
                ChangeCursorPos();
            }
            return true;
        }
        /// <summary>
        /// FurikomaProc runs at once on the calling side, and only its result goes to the
        /// FuriKomaEnd coroutine, which runs on the GameRes component.
        /// </summary>
        public static void FuriKomaProc()
        {
            GameRes.g_GameRes.StartCoroutine(FuriKomaEnd(GameEngine.FurikomaProc()));
        }
        /// <summary>
        /// Outside 2P and CPU games it returns MM_FURIKOMA without showing the toss message.
        /// </summary>
        public static MM_SENTE FurikomaProc()
        {
            if (!Global.Is2PGame() && !Global.IsCpuGame())
                return MM_SENTE.MM_FURIKOMA;
            GameRes.g_GameRes.ShowFuriKomaMesStart();
            // Random.Range(0, 100) gives 0 to 99 and % 2 turns that into 0 or 1. For example, 37
            // gives 1, which is then cast to MM_SENTE.
            return (MM_SENTE)(UnityEngine.Random.Range(0, 100) % 2);
        }
        /// <summary>
        /// Compares the engine's bottom-player info with m_Player1's info using ==. Any other
        /// result returns m_Player2.
        /// </summary>
        public static PlayerInfo GetBottomPlayer()
        {
            if (MM_GetBottomPlayer() == m_Player1.GetInfo())
                return m_Player1;
            return m_Player2;
        }
        /// <summary>
        /// The CPU and 2P Init methods share one body: the new-game versions pass 1 to
        /// Setting2Engine and the continued versions pass 0. Each then shows the board, player
        /// info, CPU status and message roots.
        /// </summary>
        public static void InitCpuNewGame()
        {
            DeactiveGameBoard();
            Setting2Engine(1);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// Adds the engine's current move to the move list. With bMove true it also moves the
        /// cursor there and may read the move aloud; with bMove false it adds a detailed row
        /// without moving the cursor.
        /// </summary>
        public static void AddKifuList(Boolean bMove = true)
        {
            Int32 nCurMove = GameExtern.ShogiDXLib.DoSS_GetCurrentPos(0);
            // At position 0 the list is reset to the start entry alone, so the next move appended
            // gets index 1.
            if (nCurMove == 0)
            {
                m_sKifuStrings.Clear();
                m_sKifuStrings.Add(IDS_KIFU_START);
                DeleteItem(-1);
                AddMove("", "", IDS_KIFU_START, "", 3, "", "", 0, 0, 0);
                if (bMove == true)
                {
                    SetKifuCursorPos(0);
                }
                return;
            }
            GameEngine.MOVE move = new GameEngine.MOVE();
            GameExtern.ShogiDXLib.DoSS_GetKifuMove(move, nCurMove, 0, 0);
            byte[] pSZ = new byte[100];
            MoveToArray(move);
            GameExtern.ShogiDXLib.DoSS_GetStringFromMove_JP_A2(pSZ, nCurMove, 0);
            // The buffer is decoded as code page 932 (Shift_JIS), and trailing NUL padding from
            // the 100-byte buffer is trimmed.
            String strMove = Encoding.GetEncoding(932).GetString(pSZ).TrimEnd((Char)0x0);
            m_sKifuStrings.Add(strMove);
            GameRes.g_GameRes.UpdateKifuInfo(nCurMove);

            if (bMove)
            {
                SetKifuCursorPos(nCurMove);
                // The move is read aloud only when it becomes the cursor position and the yomiage
                // option is on.
                if (Global.g_optionSetInfo.IsYomiageEnable() == true)
                {
                    PlayVoiceKifuString(strMove);
                }
            }
            else
            {
                byte[] pSZFrom = new byte[100];
                byte[] pSZTo = new byte[100];
                byte[] pSZCaptured = new byte[100];
                byte[] pSZEffect = new byte[100];
                // The detailed path fills four separate 100-byte buffers from the same move for
                // the row fields.
                GameExtern.ShogiDXLib.DoSS_GetStringFromMove_JP_A3(nCurMove, pSZFrom, pSZTo, pSZCaptured, pSZEffect, 1);

                String strFrom = Encoding.GetEncoding(932).GetString(pSZFrom);
                String strTo = Encoding.GetEncoding(932).GetString(pSZTo);
                String strCaptured = Encoding.GetEncoding(932).GetString(pSZCaptured);
                String strEffect = Encoding.GetEncoding(932).GetString(pSZEffect);
                AddMove(strTo, strCaptured, strEffect, "--", 0, "", "--", 0, move.byType);
            }
        }
        public static void InitCpuContGame()
        {
            DeactiveGameBoard();
            Setting2Engine(0);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        public static void Init2pNewGame()
        {
            DeactiveGameBoard();
            Setting2Engine(1);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        public static void Init2pContGame()
        {
            DeactiveGameBoard();
            Setting2Engine(0);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// m_nDojoSetFace is cleared first. bNew is forwarded so one method covers both new and
        /// continued dojo games.
        /// </summary>
        public static void InitDojoGame(Int32 bNew = 1)
        {
            m_nDojoSetFace = -1;
            DeactiveGameBoard();
            Setting2Engine(bNew);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// Room, Tume and Tesuji setups show no player info or CPU status. Each one shows the
        /// control buttons with its own set plus its own root: cr, tr or ts.
        /// </summary>
        public static void InitRoomGame()
        {
            DeactiveGameBoard();
            Setting2Engine(1);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.controlButton_Root.SetActive(true);

            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.ROOM);

            GameRes.g_GameRes.cr_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        public static void InitTumeGame()
        {
            DeactiveGameBoard();
            Setting2Engine(1);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.controlButton_Root.SetActive(true);

            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.TUME);

            GameRes.g_GameRes.tr_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        public static void InitTesujiGame()
        {
            DeactiveGameBoard();
            Setting2Engine(1);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.controlButton_Root.SetActive(true);

            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.TESUJI);

            GameRes.g_GameRes.ts_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// Kifu input combines the player info and CPU status roots with the INPUT button set.
        /// </summary>
        public static void InitKifuInputGame()
        {
            DeactiveGameBoard();
            Setting2Engine(1);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.controlButton_Root.SetActive(true);

            ControlButton_Root.Instance.ShowSelctedButtonRoot(ControlButton_Root.BUTTON_ROOT.INPUT);

            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// Replay leaves the control buttons off here; OnAnimEnd(10) later shows the REPLAY set.
        /// </summary>
        public static void InitKifuReplayGame()
        {
            DeactiveGameBoard();
            Setting2Engine(0);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();

            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// Sets up a pair game. The friend level is fixed at 16, and the two computer levels are
        /// read from PAIR_LEVELS at the chosen character index and the next one, each plus 1. For
        /// example, PAIR_LEVELS[nNum] = 3 gives level 4. nNum + 1 must be a valid index.
        /// </summary>
        public static void InitPairGame(Int32 bNew = 1)
        {
            m_nPairSetFace = -1;
            DeactiveGameBoard();
            Setting2Engine(bNew);

            m_nPairFirend_Level = 16;

            Int32 nNum = Global.g_userInfo.GetPairChara();
            m_nPairCom1_Level = Global.PAIR_LEVELS[nNum] + 1;
            m_nPairCom2_Level = Global.PAIR_LEVELS[nNum + 1] + 1;

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;

            // The same character index also picks Player 1's name from SZ_DOJO_NAMES.
            PlayerInfoRootControl.ME.SetPlayer1Name(GameEngine.SZ_DOJO_NAMES[Global.g_userInfo.GetPairChara()]);
            PlayerInfoRootControl.ME.SetPlayer2Name(GameEngine.SZ_PLAYER);
        }
        public static void InitRatingGame(Int32 bNew = 1)
        {
            DeactiveGameBoard();
            Setting2Engine(bNew);

            GameRes.g_GameRes.boardBG.SetActive(true);
            GameRes.g_GameRes.modeTitleBG.SetActive(true);
            GameRes.g_GameRes.board_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.SetActive(true);
            GameRes.g_GameRes.playerInfo_Root.GetComponent<PlayerInfoRootControl>().Init();
            GameRes.g_GameRes.cpuStatus_Root.SetActive(true);
            GameRes.g_GameRes.gameMes_Root.SetActive(true);
            GameRes.g_GameRes.GetComponent<UIPanel>().alpha = 1.0f;
        }
        /// <summary>
        /// Reads the engine's play setting and swaps SS_UP and SS_DOWN in a local first-player
        /// value when nTeaiHatu is not SS_TEAIHATU_HIRATE. It then lines up the board orientation
        /// with SetRotateBoard.
        /// </summary>
        public static void DecideOtherPlayers()
        {
            GameEngine.SHOGI_PLAY_SETTING setting = new GameEngine.SHOGI_PLAY_SETTING();

            MM_GetPlayInfo(ref setting);
            Int32 first = setting.nFirstPlayer;
            if (setting.nTeaiHatu != SS_TEAIHATU_HIRATE)
            {
                if (first == SS_UP) first = SS_DOWN;
                else if (first == SS_DOWN) first = SS_UP;
            }
            SetRotateBoard(null);
        }
        /// <summary>
        /// Keeps the engine's rotation in line with who sits at the bottom and does nothing while
        /// rotation is off. Because OnRotateBoard toggles, each branch rotates only when the engine
        /// reports the wrong state, so repeated calls leave the board unchanged.
        /// </summary>
        public static void SetRotateBoard(GameEngine.SHOGI_PLAY_SETTING pSetting)
        {
            if (m_bRotateable == 0) return;
            if (m_pDownPlayer == m_Player2)
            {
                if (GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
                    GameEngine.OnRotateBoard();
                return;
            }
            if (GameExtern.ShogiDXLib.DoSS_IsRotated() == 1)
                GameEngine.OnRotateBoard();
        }
        /// <summary>
        /// Toggles the engine's board rotation and moves the selection box and both players'
        /// cursors with it, so they stay on the same squares. The old arrows are then removed and
        /// redrawn for the new orientation.
        /// </summary>
        public static void OnRotateBoard()
        {
            GameExtern.ShogiDXLib.DoSS_RotateBoard();
            GameRes.g_GameRes.UpdatePlayerFocus(m_nTurn);
            CursorPosRotate(ref m_ptSelBoxPos);
            CursorPosRotate(ref m_ptCursor[SS_UP]);
            CursorPosRotate(ref m_ptCursor[SS_DOWN]);
            GameRes.g_GameRes.RemoveArrow();
            GameEngine.DrawArrows();
        }
    }
}
