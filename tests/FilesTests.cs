/*
 * Plays the game through DojoHost on fresh data folders to save, list, load and suspend kifu, then
 * checks the files on disk and the engine's record after the runner is restarted on the same
 * folder. TwoMoves, CpuAnswers and Record are shared steps: start a two-player game, wait out the
 * CPU, and turn the record into a string that can be compared. Dispose resets the process-wide
 * state that a game leaves behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

/// <summary>
/// Kifu files, suspended games and their error paths.
/// </summary>
public class FilesTests : IDisposable
{
    // The engine and the rules in play are one for the process, as after a fresh start.
    public void Dispose()
    {
        DojoHost.Unrotate();
        // The rules in play are static, so later tests start from default rules.
        Global.g_playRule = new Global.StRuleSetInfo();
    }

    static int Pos => ShogiDXLib.DoSS_GetCurrentPos(0);

    // A two-player game (sente first) with two moves, from the main menu.
    internal static void TwoMoves(string data)
    {
        DojoHost.Play(data, "key A", "key A", "wait 2");
        // nFirstPlayer is set between the two Play calls, before the game settings are taken. The
        // clicks then play 0x73 to 0x63 and 0x37 to 0x47, and the second move is listed as △３四歩.
        Global.g_ruleSetInfo.ruleSet_2p.nFirstPlayer = 0;
        DojoHost.Play(null, "click MenuBtn_1", "key A", "key DOWN", "key A", "key A", "wait 5",
            "click b_73", "click b_63", "wait 2", "click b_37", "click b_47", "wait 2");
    }

    [Fact]
    public void AKifuSavedInGameLoadsBackWithItsMovesAndClocks()
    {
        string data = DojoHost.NewData();
        TwoMoves(data);
        Assert.Equal(2, Pos);
        // Kept so the reload can be shown to restore both players' elapsed times.
        var clocks = (GameEngine.m_mUpPlayer.m_ElapsedTime, GameEngine.m_mDownPlayer.m_ElapsedTime);
        string saved = DojoHost.Play(null, "key Y", "click MenuBtn_SaveKifu", "wait 2", "key A", "show SavePanel");
        Assert.Contains("\"△３四歩\"", saved);
        Assert.True(File.Exists(data + "/SaveKifu/Kifu001.dat") && File.Exists(data + "/SaveKifu/Kifu001_info.dat"));
        // The occupied slot asks before it is overwritten.
        Assert.Contains("上書きしますか", DojoHost.Play(null, "key A", "show msgText", "key LEFT", "key A"));

        // After a restart, window 22 from the game settings window lists it and loads it.
        string listed = DojoHost.Play(data, "key RIGHT", "key A", "wait 2", "click MenuBtn_1", "key DOWN", "key A", "wait 2", "show OpenPanel");
        Assert.Contains("\"△３四歩\"", listed);
        // The record is emptied, so the two moves found after the load must come from the file.
        ShogiDXLib.DoSS_InitMoveKifu(GameEngine.SS_INIT_KIFU, -1);
        DojoHost.Play(null, "key A", "wait 5");
        Assert.Equal(2, ShogiDXLib.DoSS_GetKifuSize(0));
        Assert.Equal(clocks, (GameEngine.m_mUpPlayer.m_ElapsedTime, GameEngine.m_mDownPlayer.m_ElapsedTime));
        Assert.Contains("３四歩", DojoHost.Play(null, "show kifu_2"));
    }

    [Fact]
    public void AfterARatedGameTheKifuIsSavedAndBGoesBackToTheRatingWindow()
    {
        string data = DojoHost.NewData();
        DojoHost.Play(data, "key A", "key A", "wait 2", "click MenuBtn_2", "wait 2", "key A", "key A", "wait 6");
        CpuAnswers(0);
        // A win against an equal level, with no rise in rank (no certificate before the offer).
        Global.g_userInfo.SetCurRating(0);
        Global.g_playRule.nCpuLevel = Global.g_userInfo.GetCurLevel();
        GameEngine.OnGameEnd_Rating(0);
        DojoHost.Play(null, "wait 1", "key A", "wait 1", "key LEFT", "key A", "wait 3", "key A", "key B", "wait 3");
        Assert.True(File.Exists(data + "/SaveKifu/Kifu001.dat"));
        Assert.True(ShogiWndMgr.Instance.ratingObj.activeSelf);
    }

    [Fact]
    public void ADamagedOrForeignKifuIsRefusedWithItsMessage()
    {
        // A kifu of another make: it does not carry the game's checksum.
        var foreign = new MemoryStream();
        // This deserializes as a GameData but carries checksum 1, while the four bytes below are
        // no serialized object at all; both must end in the load error.
        new BinaryFormatter().Serialize(foreign, new GameEngine.GameData(new Global.StRuleSetInfo(), Global.GAME_MODE.MODE_2P_NEW,
            GameEngine.MM_SENTE.MM_1P, new GameEngine.KIFU_DATA { nMoves = 1, dwCheckSum = 1 }));
        foreach (byte[] file in new[] { new byte[] { 0, 1, 2, 3 }, foreign.ToArray() })
        {
            string data = DojoHost.NewData();
            Directory.CreateDirectory(data + "/SaveKifu");
            File.WriteAllBytes(data + "/SaveKifu/Kifu001.dat", file);
            // The info file fills the slot's listing, so the load screen has an entry to select.
            using (var info = File.Create(data + "/SaveKifu/Kifu001_info.dat"))
                new BinaryFormatter().Serialize(info, new[] { "▲７六歩", "" });
            string output = DojoHost.Play(data, "key A", "key A", "wait 2", "click MenuBtn_1", "key DOWN", "key A", "wait 2", "key A", "show msgText", "key A", "wait 2");
            // The printed output shows line breaks as \n, so the expected message is escaped the
            // same way.
            Assert.Contains(GameEngine.IDS_LOAD_KIFU_ERROR.Replace("\n", "\\n"), output);
            Assert.False(GameRes.g_GameRes.board_Root.activeSelf);
            Assert.True(ShogiWndMgr.Instance.gameMenuObj.activeSelf);
        }
    }

    // Frames run until the CPU's move is in and the record holds that many moves.
    static void CpuAnswers(int moves)
    {
        // Runs up to 100 frames of 0.1 s until the record reaches the given number of moves,
        // thinking stops and no engine message is pending. After 100 frames it returns without
        // failing.
        for (int i = 0; i < 100 && (Pos < moves || GameEngine.m_bThinking != 0 || GameEngine.m_eEngineUserMsg != GameEngine.EngineUserMessage.WM_NONE); i++)
            DojoHost.Play(null, "wait 0.1");
    }

    /// <summary>
    /// Each move becomes "src&gt;dst Ns": 0x73 to 0x63 with no time gives "115&gt;99 0s".
    /// </summary>
    static string Record() => string.Join(",", Enumerable.Range(1, ShogiDXLib.DoSS_GetKifuSize(0)).Select(i =>
    {
        var move = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(move, i, 0, 0);
        return move.nSrcPos + ">" + move.nDstPos + " " + move.nTime + "s";
    }));

    [Fact]
    public void ASuspendedRatingGameResumesFromTheMainMenuAndIsThenDropped()
    {
        string data = DojoHost.NewData();
        DojoHost.Play(data, "key A", "key A", "wait 2", "click MenuBtn_2", "wait 2", "key A", "key A", "wait 6");
        CpuAnswers(0);
        // The user may move first or second, so the target counts from the record as it stands
        // once the CPU is done.
        int first = Pos;
        DojoHost.Play(null, "click b_73", "click b_63", "wait 1");
        CpuAnswers(first + 2);
        string record = Record();
        TimeSpan cpuClock = GameEngine.m_mUpPlayer.m_ElapsedTime;
        string asked = DojoHost.Play(null, "key Y", "click MenuBtn_SaveKifu", "show msgText", "key LEFT", "key A", "wait 3");
        Assert.Contains("対局を中断します。", asked);
        // Saving from a rating game's menu suspends it instead and sets the pause data.
        Assert.Equal(1, GameEngine.IsPauseData(0));

        // Cleared so that the resumed record and clocks must come from the pause data.
        ShogiDXLib.DoSS_InitMoveKifu(GameEngine.SS_INIT_KIFU, -1);
        DojoHost.Play(data, "key RIGHT", "key A", "wait 2", "click MenuBtn_2", "key LEFT", "key A", "wait 6");
        Assert.Equal(Global.GAME_MODE.GAME_MODE_RATING_CONT, Global.g_userInfo.GetGameMode());
        Assert.Equal(first + 2, Pos);
        Assert.Equal(record, Record());
        Assert.Equal(cpuClock, GameEngine.m_mUpPlayer.m_ElapsedTime);
        // Dropped, also on disk.
        Assert.True(ShogiSaveData.g_shogiSaveData.CheckAllUserData());
        // Reloading from disk shows that the pause flag is cleared in the file too, not only in
        // memory.
        ShogiSaveData.g_shogiSaveData.LoadAllUserData();
        Assert.Equal(0, GameEngine.IsPauseData(0));
    }

    [Fact]
    public void RewritingALongerFileLeavesNoOldBytes()
    {
        Directory.CreateDirectory(Application.dataPath);
        // Replaces the global save object, so code reaching it through g_shogiSaveData uses this
        // one.
        ShogiSaveData save = ShogiSaveData.g_shogiSaveData = new GameObject("save").AddComponent<ShogiSaveData>();
        string path = Application.dataPath + "/UserSaveKifu.dat";
        File.Delete(path);
        save.SaveSysData();
        byte[] fresh = File.ReadAllBytes(path);

        // Zeros twice the length: any tail left over from this file would make the second save's
        // bytes differ from the first.
        File.WriteAllBytes(path, new byte[fresh.Length * 2]);
        save.SaveSysData();
        Assert.Equal(fresh, File.ReadAllBytes(path));
    }
}
