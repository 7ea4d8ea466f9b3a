/*
 * Handles the end of rating, pair and dojo games, and drives the character reactions, cursor slots
 * and player panels shown around them. The rating ending derives a new rating and level from the
 * CPU level against the user's level, the stored result history and win or loss streaks, then
 * saves and shows a message. Pair and dojo endings set an end face through SetFace, snapshot the
 * game with PreSaveGameState and then open a menu. SetFace routes to Dojo_SetFace or Pair_SetFace,
 * which share state across calls through the static fields m_nDojoSetFace, m_nPairBackScoreFace
 * and m_bPass2Pair. The remaining methods build player names and result texts, handle the menu
 * button and refresh the title, clock and icon panels.
 */
using System;
using System.Windows;
using System.Media;
using Microsoft.Win32;
using UnityEngine;

namespace Game
{
    public partial class GameEngine
    {
        /// @brief	レーティング戦終了処理
        public static void OnGameEnd_Rating(int nResult)
        {
            // The user's current rating and level are compared with the CPU level from the play
            // rule, and the level difference picks the base change w.
            int nCurRating = Global.g_userInfo.GetCurRating();
            int nCurLevel = Global.g_userInfo.GetCurLevel();
            int nCpuLevel = Global.g_playRule.nCpuLevel;
            int w;
            int nNewRating;
            int nNewLevel;
            int nDate;
            int nSeiseki;
            int i;
            float per = 1.0f;

            // nResult 0 is a win and 1 a loss; any other value is handled as a draw. Beating a
            // stronger CPU gains the most and losing to a weaker one costs the most. For example,
            // user level 4 against CPU level 6 gives +20 on a win and -10 on a loss.
            if (nResult == 0 /*HUMAN_WIN*/)
            {
                if (nCpuLevel > nCurLevel)
                {
                    w = 20;
                }
                else if (nCpuLevel == nCurLevel)
                {
                    w = 15;
                }
                else
                {
                    w = 10;
                }

                // nSeiseki packs the CPU level and the outcome into one history value. The tens
                // hold the CPU level and the last digit is 3 for a win, 1 for a loss and 2 for a
                // draw, so CPU level 5 with a win stores 53. The streak check below reads that
                // last digit back with % 10.
                nSeiseki = nCpuLevel * 10 + 3;
                Global.g_userInfo.AddScoreWin(17);
            }
            else if (nResult == 1 /*HUMAN_LOSE*/)
            {
                if (nCpuLevel > nCurLevel)
                {
                    w = -10;
                }
                else if (nCpuLevel == nCurLevel)
                {
                    w = -15;
                }
                else
                {
                    w = -20;
                }

                nSeiseki = nCpuLevel * 10 + 1;
                Global.g_userInfo.AddScoreLose(17);
            }
            else
            {
                // A draw leaves w at 0, so the streak multiplier below cannot change the rating.
                w = 0;
                nSeiseki = nCpuLevel * 10 + 2;
                Global.g_userInfo.AddScoreDraw(17);
            }

            /* Set Result */
            DateTime dt = DateTime.Now;
            // Today's date is packed as year*10000 + month*100 + day; for example, month 3 and day
            // 2 add 302 to the year part.
            nDate = dt.Year * 10000 + dt.Month * 100 + dt.Day;
            // Shifts the history down one slot starting from the oldest end, so slot i is copied
            // to i+1 before slot i is overwritten; running upward would copy slot 0 into every
            // slot. Slot 8 receives the old slot 7, and the previous slot 8 is lost.
            for (i = 7; i >= 0; i--)
            {
                int d = Global.g_userInfo.GetHistoryDate(i);
                int s = Global.g_userInfo.GetHistoryVal(i);
                Global.g_userInfo.AddHistory(i + 1, d, s);
            }

            // The new result goes into slot 0, so from here on slots 1 and 2 hold the two previous
            // games.
            Global.g_userInfo.AddHistory(0, nDate, nSeiseki);

            /* 連ボーナス */
            if (nResult == 0 /*HUMAN_WIN*/)
            {
                // Streak bonus: a win after one earlier win scales w by 1.2, and after two earlier
                // wins by 1.4. Losses mirror this for losing streaks. Draws and broken streaks
                // keep the factor at 1.0.
                if (Global.g_userInfo.GetHistoryVal(1) % 10 == 3)
                {
                    if (Global.g_userInfo.GetHistoryVal(2) % 10 == 3)
                    {
                        per = 1.4f;
                    }
                    else
                    {
                        per = 1.2f;
                    }
                }
            }
            else if (nResult == 1 /*HUMAN_LOSE*/)
            {
                if (Global.g_userInfo.GetHistoryVal(1) % 10 == 1)
                {
                    if (Global.g_userInfo.GetHistoryVal(2) % 10 == 1)
                    {
                        per = 1.4f;
                    }
                    else
                    {
                        per = 1.2f;
                    }
                }
            }

            // The cast truncates toward zero; for example, w 20 with per 1.2 gives 24, and w -10
            // with per 1.2 gives -12.
            w = (int)(w * per);
            nNewRating = nCurRating + w;

            // The rating is clamped to 0..1799 before the level is derived, so the level table
            // only ever sees values in that range.
            if (nNewRating < 0)
            {
                nNewRating = 0;
            }
            if (nNewRating > 1799)
            {
                nNewRating = 1799;
            }

            // Scans G_RATING_DAN from index 16 down to 1 and takes the first threshold the rating
            // reaches. Ratings below the index 1 threshold fall through to level 0, and index 0 is
            // never compared.
            nNewLevel = 0;
            for (i = 16; i > 0; i--)
            {
                if (nNewRating >= G_RATING_DAN[i])
                {
                    nNewLevel = i;
                    break;
                }
            }

            // Level and rating are written and the user data saved here, before the message is
            // built, so the stored values do not depend on the display path below.
            Global.g_userInfo.SetCurLevel(nNewLevel);
            Global.g_userInfo.SetCurRating(nNewRating);
            ShogiSaveData.g_shogiSaveData.SaveAllUserData();

            /* Show Resault */
            m_bRatingLevelUp = false;
            string sText;
            // m_bRatingLevelUp is reset above and set again only on a win that raises the level. A
            // demotion after a loss is reported in the text but leaves the flag false.
            switch (nResult)
            {
                case 0 /*HUMAN_WIN*/:
                    // The cap check comes first, so a win reaching 1799 shows the cap message even
                    // if the level also rose; the level-up flag is still set below in that case.
                    if (nNewRating >= 1799)
                    {
                        sText = w.ToString() + "ポイント上がり、\n1799ポイントになりました。\nポイント上限値です。";
                    }
                    else if (nNewLevel > nCurLevel)
                    {
                        sText = w.ToString() + "ポイント上がり、\n" + nNewRating.ToString() + "ポイントになりました。\n" + G_SZ_LEVEL[nNewLevel] + "に昇格しました。";
                    }
                    else
                    {
                        sText = w.ToString() + "ポイント上がり、\n" + nNewRating.ToString() + "ポイントになりました。";
                    }
                    if (nNewLevel > nCurLevel)
                    {
                        m_bRatingLevelUp = true;
                    }
                    break;
                case 1 /*HUMAN_LOSE*/:
                    // w is negative on a loss, so -w shows the points lost as a positive number.
                    if (nNewLevel < nCurLevel)
                    {
                        sText = (-w).ToString() + "ポイント下がり、\n" + nNewRating.ToString() + "ポイントになりました。\n" + G_SZ_LEVEL[nNewLevel] + "に降格しました。";
                    }
                    else
                    {
                        sText = (-w).ToString() + "ポイント下がり、\n" + nNewRating.ToString() + "ポイントになりました。";
                    }
                    break;
                default:
                    // A draw shows the fixed draw text with no point figures.
                    sText = string.Format(IDS_RATING_DRAW);
                    break;
            }

            GameRes.g_GameRes.ShowRatingResulttMessage(sText);
        }

        /// @brief	将棋ペア終了処理
        public static void OnGameEnd_Pair(int nResult)
        {
            // The pair record, and with a win the partners it unlocks, is saved first.
            if (nResult == 0/*HUMAN_WIN*/)
            {
                Global.g_userInfo.AddPairWin();
            }
            else if (nResult == 1/*HUMAN_LOSE*/)
            {
                Global.g_userInfo.AddPairLose();
            }
            else
            {
                Global.g_userInfo.AddPairDraw();
            }
            ShogiSaveData.g_shogiSaveData.SaveAllUserData();
            // The end face is chosen from m_nEndResult rather than nResult. The exception codes 8,
            // 7 and 9 are used for a win, a loss and any other result in SetFace's event table.
            if (m_nEndResult == 0/*HUMAN_WIN*/)
            {
                SetFace(8, true);
            }
            else if (m_nEndResult == 1/*HUMAN_LOSE*/)
            {
                SetFace(7, true);
            }
            else
            {
                SetFace(9, true);
            }
            // PreSaveGameState runs after the face is set and before either menu opens, storing
            // the finished game's moves and stop-state flags.
            PreSaveGameState();

            int nCurCharaIndex = Global.g_userInfo.GetPairChara();
            // bWin is true only when GetPairWin for the current partner returns exactly 1.
            bool bWin = (Global.g_userInfo.GetPairWin(nCurCharaIndex) == 1);

            // After the first win against this partner, or in a story game, the win menu
            // replaces the end-position menu. The story flag is cleared so it applies to this one
            // result only.
            if (nResult == 0/*HUMAN_WIN*/ && (bWin || m_bPairStoryGame))
            {
                m_bPairStoryGame = false;

                GameRes.g_GameRes.pMenuWin_Root.SetActive(true);
                GameRes.g_GameRes.pMenuWin_Root.GetComponent<PMenuWin_Root>().ShowWindow();

                // Returning here skips the end-position menu, so only one of the two menus is ever
                // opened for a result.
                return;
            }

            /* 終局図 */
            GameRes.g_GameRes.pair_Root.SetActive(true);
            // Otherwise the pair board root and the end-position menu are both activated, and the
            // menu window is then shown.
            GameRes.g_GameRes.pMenu_Root.SetActive(true);
            GameRes.g_GameRes.pMenu_Root.GetComponent<PMenu_Root>().ShowWindow();
        }

        /// @brief	将棋DOJO終了処理
        public static void OnGameEnd_Dojo(int nResult)
        {
            // Uses the same end-face selection as the pair path, but no win, loss or draw record
            // is written here and nResult is not read.
            if (m_nEndResult == 0/*HUMAN_WIN*/)
            {
                SetFace(8, true);
            }
            else if (m_nEndResult == 1/*HUMAN_LOSE*/)
            {
                SetFace(7, true);
            }
            else
            {
                SetFace(9, true);
            }
            PreSaveGameState();

            /* 終局図 */
            GameRes.g_GameRes.dMenu_Root.GetComponent<DMenu_Root>().OnInitWindow();
            // The menu component is initialised while its root may still be inactive; the root is
            // then activated and the window shown.
            GameRes.g_GameRes.dMenu_Root.SetActive(true);
            GameRes.g_GameRes.dMenu_Root.GetComponent<DMenu_Root>().ShowWindow();
        }
        
        /// <summary>
        /// Snapshots the finished game into the save interface. The game-mode flag is ORed with CPU
        /// or 2P only while the calls below run, and the original mode is written back at the end,
        /// so callers see the mode unchanged. The method always returns true.
        /// </summary>
        public static bool PreSaveGameState()
        {
            Global.GAME_MODE gameMode = Global.g_userInfo.GetGameMode();

            if (Global.IsCpuGame())
            {
                Global.g_userInfo.SetGameMode(gameMode | Global.GAME_MODE.GAME_MODE_CPU);
            }
            else
            {
                Global.g_userInfo.SetGameMode(gameMode | Global.GAME_MODE.GAME_MODE_2P);
            }

            // The move array is handed over before Load_SS_Interface, and the stop-state flags are
            // written only after ImportGlobalInfos.
            SetMoveString(m_MoveArray);
            Load_SS_Interface();

            ImportGlobalInfos();

            SetFurikomaResult(m_furikomaResult);
            SetMataFlagInStop(m_bNoMata);
            SetHintFlagInStop(m_bNoHint);
            Set3SelModeFlagInStop(m_bNo3Mode);
            SetJongjokRandIDFlagInStop(m_nJosekiRandID);

            string szKifuDataTitle = "";
            int nKifuSize = GameExtern.ShogiDXLib.DoSS_GetKifuSize(SS_KIFU_NUM);
            // A kifu size of zero or less gives the fixed zero-moves title; otherwise the title is
            // the kifu string at the move count, so m_sKifuStrings must hold more than nKifuSize
            // entries.
            if (nKifuSize <= 0)
            {
                szKifuDataTitle = "0手";
            }
            else
            {
                szKifuDataTitle = m_sKifuStrings[nKifuSize];
            }

            SetKifuDataTitle(szKifuDataTitle);
            SetContentInfo(szKifuDataTitle);

            Global.g_userInfo.SetGameMode(gameMode);

            return true;
        }

        /// @brief	鑑賞時のコメントを表示
        public static void SetFace(int nScore, bool bException, bool showText = true, bool playVoice = true, bool bTumi = false)
        {
            // Routes to the dojo or pair handler; in any other mode the call does nothing.
            // bException selects the handlers' fixed event table, and otherwise nScore is read as
            // an evaluation score.
            if (Global.IsDojoMode())
            {
                Dojo_SetFace(nScore, bException, showText, playVoice, bTumi);
            }
            else if (Global.IsPairMode())
            {
                Pair_SetFace(nScore, bException, showText, playVoice, bTumi);
            }
        }

        /// <summary>
        /// Picks a face image and a talk line for the dojo character. nFace selects the texture
        /// suffix (nFace + 1), while nIndex and nSetNo index g_sz_dojo_talk by category and
        /// variant. nSetNo is 0..2, taken from Random.Range(0, 100) % 3.
        /// </summary>
        static void Dojo_SetFace(int nScore, bool bException, bool showText, bool playVoice, bool bTumi)
        {
            // A repeated non-zero event code is ignored, so the same reaction is not replayed.
            // Code 0 and evaluation scores always pass this check.
            if (bException && nScore != 0 && m_nDojoSetFace == nScore)
            {
                return;
            }

            int nChara;
            bool bShowText = showText;

            int nFace = -1;
            int nIndex = 0;
            int nSetNo = 0;

            // The last-event marker is cleared first. A score update leaves it at -1, which lets
            // the next event through even if it equals the one before.
            m_nDojoSetFace = -1;

            if (bException)
            {
                m_nDojoSetFace = nScore;
                switch (nScore)
                {
                    case 0:
                        nFace = 2;
                        nIndex = 0;
                        break;
                    // Event 1 stores face 2 in m_nDojoBackScoreFace and shows face 7 without text;
                    // event 10 later restores the stored face.
                    case 1:
                        if (nFace == -1)
                        {
                            m_nDojoBackScoreFace = 2;
                        }
                        else
                        {
                            m_nDojoBackScoreFace = nFace;
                        }
                        nFace = 7;
                        bShowText = false;
                        break;

                    //投了
                    case 2:
                        nFace = 5;
                        nIndex = 2;
                        break;
                    //待った
                    case 3:
                        nFace = 6;
                        nIndex = 1;
                        break;
                    //千日手
                    case 4:
                        nFace = 2;
                        nIndex = 3;
                        break;
                    // Events 5 to 8 pick one of three talk variants at random. Event 9 instead
                    // randomises the face itself among 0..2 and keeps variant 0.
                    case 5:
                        nFace = 0;
                        nIndex = 12;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        break;
                    case 6:
                        nFace = 4;
                        nIndex = 13;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        break;
                    case 7:
                        nFace = 5;
                        nIndex = 4;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        break;
                    case 8:
                        nFace = 6;
                        nIndex = 5;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        break;
                    case 9:
                        nFace = UnityEngine.Random.Range(0, 100) % 3;
                        nIndex = 6;
                        break;

                    //まだ表示していない評価値点数でかぼすために退避
                    case 10:
                        // Event 10 brings back the face saved by event 1 and shows no text,
                        // because nIndex is still 0 at this point.
                        nFace = m_nDojoBackScoreFace;
                        if (nIndex == 0)
                        {
                            bShowText = false;
                        }
                        break;
                    // Unknown event codes fall back to the neutral face 2 with talk category 0,
                    // the same as event 0.
                    default:
                        nFace = 2;
                        nIndex = 0;
                        break;
                }
            }
            else
            {
                // The evaluation bands are 1000 and above, 300..999, -300..299, -1000..-301 and
                // below -1000, mapped to faces 0 to 4. For example, 450 gives face 1 with talk
                // category 9, and -1200 gives face 4 with category 8.
                if (nScore >= 1000)
                {
                    nFace = 0;
                    nIndex = 10;
                }
                else if (nScore >= 300)
                {
                    nFace = 1;
                    nIndex = 9;
                }
                else if (nScore >= -300)
                {
                    nFace = 2;
                    nIndex = 11;
                }
                else if (nScore >= -1000)
                {
                    nFace = 3;
                    nIndex = 7;
                }
                else
                {
                    nFace = 4;
                    nIndex = 8;
                }

                nSetNo = UnityEngine.Random.Range(0, 100) % 3;

                if (nScore > 3000)
                {
                    nScore = 3000;
                }
                else if (nScore < -3000)
                {
                    nScore = -3000;
                }
            }

            // The character index from the user's dojo setting picks texture set chr01..chr09 for
            // indices 0..8. The talk text below is read with this same index.
            nChara = Global.g_userInfo.GetDojoChara1();
            string texturePath = "";
            switch (nChara)
            {
                case 0:
                    texturePath = "COMN_chr01_act" + (nFace + 1).ToString();
                    break;
                case 1:
                    texturePath = "COMN_chr02_act" + (nFace + 1).ToString();
                    break;
                case 2:
                    texturePath = "COMN_chr03_act" + (nFace + 1).ToString();
                    break;
                case 3:
                    texturePath = "COMN_chr04_act" + (nFace + 1).ToString();
                    break;
                case 4:
                    texturePath = "COMN_chr05_act" + (nFace + 1).ToString();
                    break;
                case 5:
                    texturePath = "COMN_chr06_act" + (nFace + 1).ToString();
                    break;
                case 6:
                    texturePath = "COMN_chr07_act" + (nFace + 1).ToString();
                    break;
                case 7:
                    texturePath = "COMN_chr08_act" + (nFace + 1).ToString();
                    break;
                case 8:
                    texturePath = "COMN_chr09_act" + (nFace + 1).ToString();
                    break;
            }
            GameRes.g_GameRes.dojoT_chrAvatar.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + texturePath) as Texture;

            // bTumi only changes the text, replacing the talk line with the mate warning; the face
            // chosen above still applies. When the text is hidden, ShowText(false) deactivates the
            // bubble's parent object.
            if (bShowText)
            {
                ShowText(true);
                if (bTumi)
                {
                    GameRes.g_GameRes.dojoT_chrText.GetComponent<UILabel>().text = IDS_TUMI_WARN;
                }
                else
                {
                    GameRes.g_GameRes.dojoT_chrText.GetComponent<UILabel>().text = g_sz_dojo_talk[nChara, nIndex, nSetNo];
                }
            }
            else
            {
                ShowText(false);
            }
        }

        /// <summary>
        /// Hands the turn over with a fixed reaction. The side-to-move cursor is stored and
        /// cleared, and the chr08 face 1 image is shown with the pass text. m_bPass2Pair is then
        /// set, so the next story-start event (code 5) in Pair_SetFace speaks as character 7;
        /// Pair_SetFace clears the flag at its end unless it returns early.
        /// </summary>
        static void Pair_SetFace_Pass()
        {
            BackCursorPos(true);

            GameRes.g_GameRes.pairT_chrAvatar.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/COMN_chr08_act1") as Texture;
            ShowText(true);
            GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text = IDS_PAIR_PASS;
            m_bPass2Pair = true;
        }

        /// <summary>
        /// Pair-mode counterpart of Dojo_SetFace. The speaker depends on whose turn it is: the
        /// human maps to 8, the friend to 7, the first computer to the chosen partner index and the
        /// second computer to the index after it. For example, partner 3 makes COM2 speak as 4.
        /// Unlike the dojo handler, there is no repeat check on m_nPairSetFace.
        /// </summary>
        static void Pair_SetFace(int nScore, bool bException, bool showText, bool playVoice, bool bTumi)
        {
            bool bShowText = showText;

            string source_string = "";
            int nFace = -1;
            int nIndex = 0;
            int nSetNo = 0;
            int nPrevCharIndex = Global.g_userInfo.GetPairChara();
            MM_PAIR_TURN nTurn = MM_GetPairTurn();
            int nChara = 0;
            switch (nTurn)
            {
                case MM_PAIR_TURN.ID_PAIR_TURN_HUMAN:
                    nChara = 8;
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_FRIEND:
                    nChara = 7;
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_COMl:
                    nChara = nPrevCharIndex;
                    break;
                case MM_PAIR_TURN.ID_PAIR_TURN_COM2:
                    nChara = nPrevCharIndex + 1;
                    break;
            }

            m_nPairSetFace = -1;
            if (bException)
            {
                m_nPairSetFace = nScore;
                // nSaveExceptChara comes from Pair_GetPrevCharaIndex and is used by the story
                // events 5, 6 and 10 instead of the turn-based speaker.
                int nSaveExceptChara = Pair_GetPrevCharaIndex();
                switch (nScore)
                {
                    // Event 1 saves face 2 in m_nPairBackScoreFace and shows face 7 without text;
                    // the speaker stays the turn-based one.
                    case 1:
                        if (nFace == -1)
                        {
                            m_nPairBackScoreFace = 2;
                        }
                        else
                        {
                            m_nPairBackScoreFace = nFace;
                        }
                        nFace = 7;
                        bShowText = false;
                        break;

                    //対局開始
                    case 0:
                        {
                            SHOGI_PLAY_SETTING sPlaySet = new SHOGI_PLAY_SETTING();
                            MM_GetPlayInfo(ref sPlaySet);
                            int nIsHumanTop;
                            // When the setting's first player is 0, the human is treated as the
                            // top side and speaks as 8; any other value lets the partner speak.
                            if (sPlaySet.nFirstPlayer != 0)
                            {
                                nIsHumanTop = 0;
                            }
                            else
                            {
                                nIsHumanTop = 1;
                            }

                            nFace = 2;
                            nIndex = 0;
                            nChara = (nIsHumanTop != 0) ? 8 : nPrevCharIndex;
                        }
                        break;

                    //投了
                    case 2:
                        // Resign, matta and end codes 7 and 8 use face 5 when a computer is to
                        // move and face 6 otherwise. All of them are voiced by character 7, as are
                        // events 4 and 9.
                        if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
                        {
                            nFace = 5;
                        }
                        else
                        {
                            nFace = 6;
                        }
                        nIndex = 2;
                        nChara = 7;
                        break;

                    //待った
                    case 3:
                        if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
                        {
                            nFace = 5;
                        }
                        else
                        {
                            nFace = 6;
                        }
                        nIndex = 1;
                        nChara = 7;
                        break;

                    //千日手
                    case 4:
                        nFace = 2;
                        nIndex = 3;
                        nChara = 7;
                        break;

                    case 7:
                        if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
                        {
                            nFace = 5;
                        }
                        else
                        {
                            nFace = 6;
                        }
                        nIndex = 4;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        nChara = 7;
                        break;

                    case 8:
                        if (nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COMl || nTurn == MM_PAIR_TURN.ID_PAIR_TURN_COM2)
                        {
                            nFace = 5;
                        }
                        else
                        {
                            nFace = 6;
                        }
                        nIndex = 5;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        nChara = 7;
                        break;

                    case 9:
                        nFace = UnityEngine.Random.Range(0, 100) % 3;
                        nIndex = 6;
                        nChara = 7;
                        break;

                    //物語開始
                    case 5:
                        nFace = 0;
                        // After a pass (m_bPass2Pair set), the story-start line comes from
                        // character 7; otherwise it comes from the saved previous character.
                        if (m_bPass2Pair)
                        {
                            nChara = 7;
                        }
                        else
                        {
                            nChara = nSaveExceptChara;
                        }
                        nIndex = 12;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        break;

                    //物語開始（対しゅー戦用）
                    case 6:
                        nFace = 0;
                        nChara = nSaveExceptChara;
                        nIndex = 12;
                        nSetNo = UnityEngine.Random.Range(0, 100) % 3;
                        break;

                    //まだ表示していない評価値点数でかぼすために退避
                    case 10:
                        // Restores the face saved by event 1 for the previous character, with no
                        // text because nIndex is still 0.
                        nFace = m_nPairBackScoreFace;
                        nChara = nSaveExceptChara;
                        if (nIndex == 0)
                        {
                            bShowText = false;
                        }
                        break;
                    // Unlisted codes use face 2 and category 0 and keep the turn-based speaker.
                    default:
                        nFace = 2;
                        nIndex = 0;
                        break;
                }
            }
            else
            {
                // Uses the same evaluation bands and random variant as the dojo handler.
                if (nScore >= 1000)
                {
                    nFace = 0;
                    nIndex = 10;
                }
                else if (nScore >= 300)
                {
                    nFace = 1;
                    nIndex = 9;
                }
                else if (nScore >= -300)
                {
                    nFace = 2;
                    nIndex = 11;
                }
                else if (nScore >= -1000)
                {
                    nFace = 3;
                    nIndex = 7;
                }
                else
                {
                    nFace = 4;
                    nIndex = 8;
                }

                nSetNo = UnityEngine.Random.Range(0, 100) % 3;

                if (nScore > 3000)
                {
                    nScore = 3000;
                }
                else if (nScore < -3000)
                {
                    nScore = -3000;
                }
            }

            // Indices 7 and 8 share the chr08 texture set, so the friend and the human show the
            // same images; they still read different rows of the talk table.
            switch (nChara)
            {
                case 0:
                    source_string = "COMN_chr01_act" + (nFace + 1).ToString();
                    break;
                case 1:
                    source_string = "COMN_chr02_act" + (nFace + 1).ToString();
                    break;
                case 2:
                    source_string = "COMN_chr03_act" + (nFace + 1).ToString();
                    break;
                case 3:
                    source_string = "COMN_chr04_act" + (nFace + 1).ToString();
                    break;
                case 4:
                    source_string = "COMN_chr05_act" + (nFace + 1).ToString();
                    break;
                case 5:
                    source_string = "COMN_chr06_act" + (nFace + 1).ToString();
                    break;
                case 6:
                    source_string = "COMN_chr07_act" + (nFace + 1).ToString();
                    break;
                case 7:
                case 8:
                    source_string = "COMN_chr08_act" + (nFace + 1).ToString();
                    break;
            }
            GameRes.g_GameRes.pairT_chrAvatar.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + source_string) as Texture;

            if (bShowText)
            {
                ShowText(true);

                // A story start whose previous character is 8 reads talk row 7, so it uses the
                // same lines as the friend.
                if (bException && nScore == 5 && Pair_GetPrevCharaIndex() == 8)
                {
                    GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text = g_sz_pair_talk[7, nIndex, nSetNo];
                }
                else
                {
                    GameRes.g_GameRes.pairT_chrText.GetComponent<UILabel>().text = g_sz_pair_talk[nChara, nIndex, nSetNo];
                }
            }
            else
            {
                ShowText(false);
                // When the text is hidden and nScore is 1 or 10, the method returns before
                // clearing m_bPass2Pair, so a pending pass survives these face-only changes.
                if (nScore == 1 || nScore == 10)
                {
                    /* 待ったの場合は表情情報は変えるだけで、戻らない（何もしない） */
                    return;
                }
            }
            // Every other path clears the pass flag, so it affects only the first reaction after
            // Pair_SetFace_Pass.
            m_bPass2Pair = false;
        }

        /// <summary>
        /// Shows or hides the talk bubble by toggling the parent object of the current mode's text
        /// label; outside dojo and pair modes nothing changes.
        /// </summary>
        public static void ShowText(bool bVisible = true)
        {
            if (Global.IsDojoMode())
            {
                GameRes.g_GameRes.dojoT_chrText.transform.parent.gameObject.SetActive(bVisible);
            }
            else if (Global.IsPairMode())
            {
                GameRes.g_GameRes.pairT_chrText.transform.parent.gameObject.SetActive(bVisible);
            }
        }

        /// @brief	下側にした時のスコアを返す
        public static int GetScore_Bottom(int nScore)
        {
            // The score is negated unless the bottom player is the computer and the play setting's
            // nTeaiHatu is non-zero. A human at the bottom always gets -nScore; for example, 500
            // becomes -500.
            if (GetBottomPlayer().GetInfo().m_nPlayerType == (int)GameEngine.PLAYER_TYPE.COM_PLAYER)
            {
                SHOGI_PLAY_SETTING PlayInfo = new SHOGI_PLAY_SETTING();
                MM_GetPlayInfo(ref PlayInfo);

                if (PlayInfo.nTeaiHatu == 0)
                {
                    return -nScore;
                }
                else
                {
                    return nScore;
                }
            }

            return -nScore;
        }
        
        /// @brief	カーソル位置の保存／読込
        /// @param[in]	bBack		true=読込/false=保存
        public static void BackCursorPos(bool bBack = true)
        {
            // With bBack true, the current cursor is stored in the slot of the side to move (SS_UP
            // or SS_DOWN); with false, nothing is stored. The cursor is cleared either way.
            if (bBack)
            {
                if (GameExtern.ShogiDXLib.DoSS_GetTurn() == SS_UP)
                {
                    m_ptCursor[SS_UP] = GetCursorPos();
                }
                else
                {
                    m_ptCursor[SS_DOWN] = GetCursorPos();
                }
            }

            SetCursorPos(null);
        }

        /// <summary>
        /// Pairs with BackCursorPos by re-applying the position saved for the side to move.
        /// </summary>
        public static void ChangeCursorPos()
        {
            if (GameExtern.ShogiDXLib.DoSS_GetTurn() == SS_UP)
            {
                SetCursorPos(m_ptCursor[SS_UP]);
            }
            else
            {
                SetCursorPos(m_ptCursor[SS_DOWN]);
            }
        }

        /// <summary>
        /// Resets both sides' stored cursors to two fixed board objects, swapped when the board is
        /// rotated. It then applies the one for the side to move and keeps it in m_ptBackBoardPos.
        /// </summary>
        public static void SetStartCursorPos()
        {
            int nTurn = GameExtern.ShogiDXLib.DoSS_GetTurn();
            m_ptCursor[SS_UP] = KomaBoard.getObject(0x15, -1);
            m_ptCursor[SS_DOWN] = KomaBoard.getObject(149, -1);

            if (GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
            {
                m_ptCursor[SS_UP] = KomaBoard.getObject(149, -1);
                m_ptCursor[SS_DOWN] = KomaBoard.getObject(0x15, -1);
            }


            if (nTurn == SS_DOWN)
            {
                SetCursorPos(m_ptCursor[SS_DOWN]);
                m_ptBackBoardPos = m_ptCursor[SS_DOWN];
            }
            else
            {
                SetCursorPos(m_ptCursor[SS_UP]);
                m_ptBackBoardPos = m_ptCursor[SS_UP];
            }
        }

        public static void SetKifuCursorPos(int nKifuNum)
        {
            int nOffset = 1;
            int nLine = nKifuNum - nOffset + 2;
            if (nLine > m_sKifuStrings.Count)
            {
                nLine = m_sKifuStrings.Count;
            }

            m_nShowKifuNo = nKifuNum;
        }
        
        /// @brief	プレイヤー名登録
        public static void SetPlayerNames()
        {
            // Both players are named with player number 0, so each name depends only on that
            // player's type and the current mode.
            int nPlayerType1 = m_Player1.GetInfo().m_nPlayerType;
            m_Player1.SetPlayerName(MakePlayerName(nPlayerType1, 0));

            int nPlayerType2 = m_Player2.GetInfo().m_nPlayerType;
            m_Player2.SetPlayerName(MakePlayerName(nPlayerType2, 0));
        }

        /// @brief	プレイヤー名作成
        public static string MakePlayerName(int nPlayerType, int nPlayerNum = 0)
        {
            // Computers are named after the dojo or pair character, and in other modes get the
            // prefix plus the CPU level text; in pair mode, nPlayerNum offsets the partner index.
            // Users get the stored user name only in CPU games and otherwise a fixed first or
            // second player name, as do replays. Unknown types return an empty string.
            string szStarCadet = "銀星 ";
            string szPlayer = "";
            switch (nPlayerType)
            {
                case (int)GameEngine.PLAYER_TYPE.COM_PLAYER:
                    if (Global.IsDojoMode())
                    {
                        szPlayer = SZ_DOJO_NAMES[Global.g_userInfo.GetDojoChara1()];
                    }
                    else if (Global.IsPairMode())
                    {
                        szPlayer = SZ_DOJO_NAMES[Global.g_userInfo.GetPairChara() + nPlayerNum];
                    }
                    else
                    {
                        szPlayer = szStarCadet + Global.g_playRule.GetCpuLevelText();
                    }
                    break;
                case (int)GameEngine.PLAYER_TYPE.USER_PLAYER:
                    if (Global.IsCpuGame())
                    {
                        szPlayer = GetUserName();
                    }
                    else
                    {
                        if (nPlayerNum == 0)
                        {
                            szPlayer = SZ_PLAYER1;
                        }
                        else
                        {
                            szPlayer = SZ_PLAYER2;
                        }
                    }
                    break;
                case (int)GameEngine.PLAYER_TYPE.REPLAY:
                    if (nPlayerNum == 0)
                    {
                        szPlayer = SZ_PLAYER1;
                    }
                    else
                    {
                        szPlayer = SZ_PLAYER2;
                    }
                    break;
                default:
                    break;
            }
            return szPlayer;
        }

        /// <summary>
        /// The result code is read from the move's nDstKind field. A move with nNaru set yields an
        /// empty string, as does any code not listed below.
        /// </summary>
        public static string GetResultMoveText(MOVE pMove)
        {
            string szText = "";
            int nResult = pMove.nDstKind;
            if (pMove.nNaru != 0)
            {
                return szText;
            }

            switch (nResult)
            {
                case (int)RESULT.TSUMI:
                    szText = IDS_TUMI;
                    break;
                case (int)RESULT.HANSOKUMAKE:
                    szText = IDS_BANCHIK_MAKE;
                    break;
                case (int)RESULT.SENNICHITE:
                    szText = IDS_SENICHITE;
                    break;
                case (int)RESULT.JISHOGI:
                    szText = IDS_JISHOGI;
                    break;
                case (int)RESULT.TIMEOUTMAKE:
                    szText = IDS_TIMEOUT_MAKE;
                    break;
                case (int)RESULT.TORYO:
                    szText = IDS_TORYO;
                    break;
                case (int)RESULT.HUZUMI:
                    szText = IDS_FUZUMI;
                    break;
                case (int)RESULT.ERROR:
                    szText = IDS_ERROR;
                    break;
                case (int)RESULT.KACHI:
                    szText = IDS_KACHI;
                    break;
                case (int)RESULT.HIKIWAKE:
                    szText = IDS_HIKIWAKE;
                    break;
                case (int)RESULT.RESULT_TORYO:
                    szText = "投了";
                    break;
                case (int)RESULT.RESULT_HANSOKU:
                    szText = "反則負け";
                    break;
                case (int)RESULT.RESULT_TIME_ERR:
                    szText = "切れ負け";
                    break;
                case (int)RESULT.RESULT_TSUMI:
                    szText = "詰み";
                    break;
                case (int)RESULT.RESULT_WIN:
                    szText = "勝ち";
                    break;
                case (int)RESULT.RESULT_DRAW:
                    szText = "引き分け";
                    break;
                case (int)RESULT.RESULT_SENNITITE:
                    szText = IDS_SENNITITE;
                    break;
                case (int)RESULT.RESULT_JISHOGI:
                    szText = "持将棋";
                    break;
                case (int)RESULT.RESULT_CHUDAN:
                    szText = "中断";
                    break;
                case (int)RESULT.RESULT_LOSE:
                    szText = "負け";
                    break;
                case (int)RESULT.RESULT_TORYO_EN:
                    szText = "TORYO";
                    break;
                case (int)RESULT.RESULT_HANSOKU_EN:
                    szText = "HANSOKUMAKE";
                    break;
                case (int)RESULT.RESULT_TIME_ERR_EN:
                    szText = "TIMEOUTMAKE";
                    break;
                case (int)RESULT.RESULT_TSUMI_EN:
                    szText = "TSUMI";
                    break;
                case (int)RESULT.RESULT_WIN_EN:
                    szText = "KACHI";
                    break;
                case (int)RESULT.RESULT_DRAW_EN:
                    szText = "HIKIWAKE";
                    break;
                case (int)RESULT.RESULT_SENNITITE_EN:
                    szText = "SENNICHITE";
                    break;
                case (int)RESULT.RESULT_JISHOGI_EN:
                    szText = "JISHOGI";
                    break;
                case (int)RESULT.RESULT_CHUDAN_EN:
                    szText = "CHUDAN";
                    break;
            }
            return szText;
        }

        /// @brief	設定画面への切り替え
        public static bool SwitchWnd2Settings()
        {
            // m_bSwitching is raised only while the BGM is stopped and is cleared again before
            // returning; the method always returns false.
            m_bSwitching = 1;
            SoundManager.m_pYomiSound.StopBGM();
            m_bSwitching = 0;
            return false;
        }

        public static void OnBtnMenu()
        {
            // The menu button is ignored while a piece is held, while another move is in motion or
            // while auto play is active.
            if (IsKomaPickked() != 0 || MM_IsOtherMoving() != 0 || m_bAutoPlay != 0)
            {
                return;
            }

            MENU_TYPE MenuType = MENU_TYPE.MENU_DEFAULT;

            int nType = 0;
            int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nType);
            // When stopped, kifu input, the special modes (ex game, dojo and pair) and everything
            // else each get their own menu. When playing, kifu input gets the re-input menu, the
            // special modes get no menu at all and the rest get the replay menu. Any other status
            // keeps MENU_DEFAULT.
            if (nStatus == (int)SS_STATUS.SS_STOP)
            {
                if (Global.IsKifuInput())
                {
                    MenuType = MENU_TYPE.MENU_INPUT;
                }
                else if (IsExGameMode() || Global.IsDojoMode() || Global.IsPairMode())
                {
                    MenuType = MENU_TYPE.MENU_EXPLAY;
                }
                else
                {
                    MenuType = MENU_TYPE.MENU_DEFAULT;
                }
            }
            else if (nStatus == (int)SS_STATUS.SS_PLAY)
            {
                if (Global.IsKifuInput())
                {
                    MenuType = MENU_TYPE.MENU_REINPUT;
                }
                else if (IsExGameMode() || Global.IsDojoMode() || Global.IsPairMode())
                {
                    return;
                }
                else
                {
                    MenuType = MENU_TYPE.MENU_REPLAY;
                }
            }

            if (nStatus == (int)SS_STATUS.SS_PLAY && m_bAutoPlay == 1)
            {
                ShogiYomiage.Instance.YomiAgeSoundStop();
                OnController((int)SHIFT_OPERATION.CONTROL_REPLAY_STOP, true);
            }

            OnMenu(MenuType, true);
        }

        public static void OnMenu(MENU_TYPE menuType, bool bMaster)
        {
            bool isUse = IsMustPlayBuza();
            bool isError = false;

            if (!bMaster)
            {
                return;
            }

            /* タイムリミット残り１秒のブザー */
            if (isUse && isError)
            {
                int nType = 0;
                int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nType);
                if (nStatus == (int)SS_STATUS.SS_STOP)
                {
                    PlayEM_Ex(WSD_SE_CHESCLOCK_TIMEUP);
                }
            }
        }

        public static PlayerInfo GetTopPlayer()
        {
            // Player 1 is returned when its info equals the engine's top player info; otherwise
            // player 2 is returned.
            return (MM_GetTopPlayer() == m_Player1.GetInfo()) ? m_Player1 : m_Player2;
        }

        public static void UpdateBoard(DRAW_TYPE drawType)
        {
            // UP_INFO and DOWN_INFO refresh only that side's clock texts; ALL_BOARD redraws the
            // title, both player panels and the board.
            switch (drawType)
            {
                case DRAW_TYPE.UP_INFO:
                    UpdatePlayerInfo_MotiJikan(m_pUpPlayer);
                    break;
                case DRAW_TYPE.DOWN_INFO:
                    UpdatePlayerInfo_MotiJikan(m_pDownPlayer);
                    break;
                case DRAW_TYPE.ALL_BOARD:
                    UpdateTitleWnd();
                    UpdatePlayerInfo();
                    DrawMainBoard();
                    break;
                default:
                    // 不正な値のため何もしない
                    break;
            }
        }

        public static void UpdateTitleWnd()
        {
            string texID = "";

            int nType = 0;
            int nStatus = GameExtern.ShogiDXLib.DoSS_GetStatus(ref nType);

            // Modes are checked in priority order, so rating, dojo, school, tsume and tesuji
            // override the preview and play-status titles; school and tesuji share the same
            // texture. If nothing matches, texID stays empty.
            if (Global.IsRatingMode())
            {
                texID = "I1_modeTitleTex_05";
            }
            else if (Global.IsDojoMode())
            {
                texID = "I1_modeTitleTex_06";
            }
            else if (Global.IsSchoolMode())
            {
                texID = "I1_modeTitleTex_07";
            }
            else if (Global.IsTumeMode())
            {
                texID = "I1_modeTitleTex_08";
            }
            else if (Global.IsTesujiMode())
            {
                texID = "I1_modeTitleTex_07";
            }
            else if (m_state == GameEngine.GAME_STATE.STATE_PREVIEW)
            {
                texID = "I1_modeTitleTex_04";
            }
            else if (nStatus == (int)SS_STATUS.SS_STOP)
            {
                if (Global.IsKifuInput())
                {
                    texID = "I1_modeTitleTex_03";
                }
                else
                {
                    texID = "I1_modeTitleTex_01";
                }
            }
            else if (nStatus == (int)SS_STATUS.SS_PLAY)
            {
                texID = "I1_modeTitleTex_02";
            }

            GameRes.g_GameRes.modeTitleBG.transform.Find("modeTitle_1").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + texID) as Texture;
        }

        public static void UpdatePlayerInfo(PlayerInfo pPlayer = null)
        {
            // Nothing is updated while the player info panel is inactive. A null pPlayer refreshes
            // both sides.
            if (!PlayerInfoRootControl.ME.gameObject.activeSelf)
            {
                return;
            }

            UpdatePlayerInfo_Name(pPlayer);
            UpdatePlayerInfo_MotiJikan(pPlayer);
        }

        public static void UpdatePlayerInfo_MotiJikan(PlayerInfo pPlayer = null)
        {
            TimeSpan ts1 = TimeSpan.Zero;
            TimeSpan ts2 = TimeSpan.Zero;
            SHOGI_PLAY_SETTING PlayInfo = new SHOGI_PLAY_SETTING();

            MM_GetPlayInfo(ref PlayInfo);
            // The running count nCountSec is passed only to the side to move, the top side in ts1
            // or the bottom side in ts2. The other side's texts are built with zero elapsed time.
            if (MM_GetTurn_TopBottom() == (int)TOP_BOTTOM.TURN_TOP)
            {
                ts1 = new TimeSpan(0, 0, GameRes.g_GameRes.nCountSec);
            }
            else
            {
                ts2 = new TimeSpan(0, 0, GameRes.g_GameRes.nCountSec);
            }


            string szTime;
            string szByoTime;
            string szKouryoTime;
            int cMainTime;
            PlayerInfo pWorkPlayer = new PlayerInfo();

            /*--上が先手--*/
            pWorkPlayer = GetTopPlayer();
            // The top player always fills the Player1 fields and the bottom player the Player2
            // fields, whichever of them moved first.
            if (pPlayer == null || pPlayer == pWorkPlayer)
            {
                szTime = pWorkPlayer.GetTimeText(ts1);
                szByoTime = pWorkPlayer.GetByoyomiTimeText(ts1);
                szKouryoTime = pWorkPlayer.GetKoryoTimeText(ts1);
                cMainTime = pWorkPlayer.GetInfo().m_cMainTime;
                // m_cMainTime -2 shows the main time with dashes for byoyomi and koryo, and -1
                // leaves this side's fields unchanged. Any other value shows all three texts.
                if (cMainTime == -2)
                {
                    PlayerInfoRootControl.ME.SetPlayer1Time(szTime);
                    PlayerInfoRootControl.ME.SetPlayer1Yomi("-");
                    PlayerInfoRootControl.ME.SetPlayer1Kouryo("--");
                }
                else if (cMainTime != -1)
                {
                    PlayerInfoRootControl.ME.SetPlayer1Time(szTime);
                    PlayerInfoRootControl.ME.SetPlayer1Yomi(szByoTime);
                    PlayerInfoRootControl.ME.SetPlayer1Kouryo(szKouryoTime);
                }
            }


            /*--下が先手--*/
            pWorkPlayer = GetBottomPlayer();
            // The bottom player follows the same rules, using ts2 and the Player2 fields.
            if (pPlayer == null || pPlayer == pWorkPlayer)
            {
                szTime = pWorkPlayer.GetTimeText(ts2);
                szByoTime = pWorkPlayer.GetByoyomiTimeText(ts2);
                szKouryoTime = pWorkPlayer.GetKoryoTimeText(ts2);
                cMainTime = pWorkPlayer.GetInfo().m_cMainTime;
                if (cMainTime == -2)
                {
                    PlayerInfoRootControl.ME.SetPlayer2Time(szTime);
                    PlayerInfoRootControl.ME.SetPlayer2Yomi("-");
                    PlayerInfoRootControl.ME.SetPlayer2Kouryo("--");
                }
                else if (cMainTime != -1)
                {
                    PlayerInfoRootControl.ME.SetPlayer2Time(szTime);
                    PlayerInfoRootControl.ME.SetPlayer2Yomi(szByoTime);
                    PlayerInfoRootControl.ME.SetPlayer2Kouryo(szKouryoTime);
                }
            }
        }

        public static void UpdatePlayerIcon()
        {
            SHOGI_PLAY_SETTING playInfo = new SHOGI_PLAY_SETTING();
            MM_GetPlayInfo(ref playInfo);
            PlayerInfo pWorkPlayer = GetTopPlayer();
            // GetSenGoTe is asked whether nTeaiHatu equals SS_TEAIHATU_HIRATE, and a result of -1
            // falls back to the player's number. Values 0..3 choose one of four icons, and any
            // other value leaves the icon unchanged.
            int nPID = pWorkPlayer.GetSenGoTe(playInfo.nTeaiHatu == SS_TEAIHATU_HIRATE);
            if (nPID == -1)
            {
                nPID = pWorkPlayer.GetInfo().m_nPlayerNum;
            }

            switch (nPID)
            {
                case 0:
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

            // The bottom player is handled the same way and sets the Player2 icon.
            pWorkPlayer = GetBottomPlayer();
            nPID = pWorkPlayer.GetSenGoTe(playInfo.nTeaiHatu == SS_TEAIHATU_HIRATE);
            if (nPID == -1)
            {
                nPID = pWorkPlayer.GetInfo().m_nPlayerNum;
            }

            switch (nPID)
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
    }
}
