/*
 * Saves and loads kifu files and stores or restores a paused game. Loading goes through
 * LoadKifuFile, which treats any exception the same as a rejected file and, on failure, shows an
 * error instead of running either init path. Pausing copies m_stopData into a slot of m_sysData
 * chosen by mode, and ImportPauseData copies it back and then clears and saves that slot.
 */
using System;

namespace Game
{
    /// <summary>
    /// 棋譜の保存・読込と対局の中断・再開
    /// </summary>
    public partial class GameEngine
    {
        public const string IDS_LOAD_KIFU_ERROR = "棋譜ファイルが正しくないため、\n読み込めませんでした。";

        /// <summary>
        /// 対局を棋譜ファイルに保存する (SavePanelManager が一覧の表示を更新する)
        /// </summary>
        public static void OnMenu_Save(string path)
        {
            PreSaveGameState();
            Save(path);
        }

        /// <summary>
        /// 続きから指すために読む (開いた局面から再開できる)
        /// </summary>
        public static void OnMenu_LoadKifu(string path)
        {
            if (LoadKifuFile(path)) InitForLoadKifu();
        }

        /// <summary>
        /// 棋譜再生のために読む
        /// </summary>
        public static void OnMenu_LoadKifuForReplay(string path)
        {
            if (LoadKifuFile(path)) InitForLoadKifuForReplay();
        }

        /// <summary>
        /// 壊れたファイルや他のファイルは読まずに知らせる
        /// </summary>
        static bool LoadKifuFile(string path)
        {
            try
            {
                LoadSlot(path);
            }
            catch (Exception)
            {
                // A thrown exception counts as a file that LoadSlot rejected, so callers see a
                // single failure path.
                g_bRightGifu = false;
            }
            if (!g_bRightGifu)
            {
                MessageControl.OnShowWindow(IDS_LOAD_KIFU_ERROR, (int)MessageControl.PRESET_INDEX.OK, 1001, OpenPanelManager.Instance);
            }
            return g_bRightGifu;
        }

        /// <summary>
        /// 中断する。レーティングとペアは 0、道場は級 (0 初級, 1 中級) + 1 に記録して保存する
        /// </summary>
        public static void OnMenu_Pause()
        {
            int nKind = Global.IsDojoMode() ? Global.g_userInfo.GetDojoLevel() + 1 : 0;
            PreSaveGameState();
            // The slot takes the rule, game mode, furigoma result and kifu of m_stopData as they
            // stand after PreSaveGameState.
            m_sysData.m_kifuPause[nKind] = new GAME_PAUSE_DATA { m_rule = m_stopData.m_rule, m_gameMode = m_stopData.m_gameMode,
                m_furikomaResult = m_stopData.m_furikomaResult, m_kifuData = m_stopData.m_kifuData };
            m_sysData.m_bPauseData[nKind] = 1;
            ShogiSaveData.g_shogiSaveData.SaveSysData();
            // 中断データと同じものを次の対局が書き換えないように
            m_stopData = new GAME_STOP_DATA();
            // m_pKifuData is repointed to the fresh kifu at the same time as m_stopData is
            // replaced.
            m_pKifuData = m_stopData.m_kifuData;
        }

        /// <summary>
        /// 中断データを m_stopData に戻し、中断データは破棄して保存する
        /// </summary>
        public static int ImportPauseData(int nKind)
        {
            GAME_PAUSE_DATA pause = m_sysData.m_kifuPause[nKind];
            // The flag is read before ErasePauseData clears it, so the return value reports
            // whether the slot held data.
            int ret = m_sysData.m_bPauseData[nKind];
            m_stopData = new GAME_STOP_DATA();
            m_stopData.m_rule = pause.m_rule;
            m_stopData.m_gameMode = pause.m_gameMode;
            m_stopData.m_furikomaResult = pause.m_furikomaResult;
            // Each public field of KIFU_PAUSE_DATA is copied by reflection from the saved kifu
            // into the new one, so the kifu is filled field by field rather than replaced.
            foreach (var field in typeof(KIFU_PAUSE_DATA).GetFields())
                field.SetValue(m_stopData.m_kifuData, field.GetValue(pause.m_kifuData));
            m_pKifuData = m_stopData.m_kifuData;
            // The slot is cleared and the system data is saved at once, so the stored copy no
            // longer holds this pause.
            ErasePauseData(nKind);
            ShogiSaveData.g_shogiSaveData.SaveSysData();
            return ret;
        }

        public static void ErasePauseData(int nKind)
        {
            m_sysData.m_bPauseData[nKind] = 0;
            m_sysData.m_kifuPause[nKind] = new GAME_PAUSE_DATA();
        }
    }
}
