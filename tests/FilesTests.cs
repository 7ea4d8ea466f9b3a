using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

/// <summary>
/// Kifu files, suspended games and their error paths (issue #8).
/// </summary>
public class FilesTests
{
    static ShogiSaveData NewSave()
    {
        Directory.CreateDirectory(Application.dataPath);
        ShogiSaveData.g_shogiSaveData = new GameObject("save").AddComponent<ShogiSaveData>();
        return ShogiSaveData.g_shogiSaveData;
    }

    static int Pos => ShogiDXLib.DoSS_GetCurrentPos(0);

    // A two-player game (sente first) with two moves, from the main menu.
    static void TwoMoves(string data)
    {
        DojoHost.Play(data, "key A", "key A", "wait 2");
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
        var clocks = (GameEngine.m_mUpPlayer.m_ElapsedTime, GameEngine.m_mDownPlayer.m_ElapsedTime);
        string saved = DojoHost.Play(null, "key Y", "click MenuBtn_SaveKifu", "wait 2", "key A", "show SavePanel");
        Assert.Contains("\"△３四歩\"", saved);
        Assert.True(File.Exists(data + "/SaveKifu/Kifu001.dat") && File.Exists(data + "/SaveKifu/Kifu001_info.dat"));
        // The occupied slot asks before it is overwritten.
        Assert.Contains("上書きしますか", DojoHost.Play(null, "key A", "show msgText", "key LEFT", "key A"));

        // After a restart, window 22 from the game settings window lists it and loads it.
        string listed = DojoHost.Play(data, "key RIGHT", "key A", "wait 2", "click MenuBtn_1", "key DOWN", "key A", "wait 2", "show OpenPanel");
        Assert.Contains("\"△３四歩\"", listed);
        ShogiDXLib.DoSS_InitMoveKifu(GameEngine.SS_INIT_KIFU, -1);
        DojoHost.Play(null, "key A", "wait 5");
        Assert.Equal(2, ShogiDXLib.DoSS_GetKifuSize(0));
        Assert.Equal(clocks, (GameEngine.m_mUpPlayer.m_ElapsedTime, GameEngine.m_mDownPlayer.m_ElapsedTime));
        Assert.Contains("３四歩", DojoHost.Play(null, "show kifu_2"));
    }

    [Fact]
    public void ADamagedOrForeignKifuIsRefusedWithItsMessage()
    {
        // A kifu of another make: it does not carry the game's checksum.
        var foreign = new MemoryStream();
        new BinaryFormatter().Serialize(foreign, new GameEngine.GameData(new Global.StRuleSetInfo(), Global.GAME_MODE.MODE_2P_NEW,
            GameEngine.MM_SENTE.MM_1P, new GameEngine.KIFU_DATA { nMoves = 1, dwCheckSum = 1 }));
        foreach (byte[] file in new[] { new byte[] { 0, 1, 2, 3 }, foreign.ToArray() })
        {
            string data = DojoHost.NewData();
            Directory.CreateDirectory(data + "/SaveKifu");
            File.WriteAllBytes(data + "/SaveKifu/Kifu001.dat", file);
            using (var info = File.Create(data + "/SaveKifu/Kifu001_info.dat"))
                new BinaryFormatter().Serialize(info, new[] { "▲７六歩", "" });
            string output = DojoHost.Play(data, "key A", "key A", "wait 2", "click MenuBtn_1", "key DOWN", "key A", "wait 2", "key A", "show msgText", "key A", "wait 2");
            Assert.Contains(GameEngine.IDS_LOAD_KIFU_ERROR.Replace("\n", "\\n"), output);
            Assert.False(GameRes.g_GameRes.board_Root.activeSelf);
            Assert.True(ShogiWndMgr.Instance.gameMenuObj.activeSelf);
        }
    }

    [Fact]
    public void RewritingALongerFileLeavesNoOldBytes()
    {
        ShogiSaveData save = NewSave();
        string path = Application.dataPath + "/UserSaveKifu.dat";
        File.Delete(path);
        save.SaveSysData();
        byte[] fresh = File.ReadAllBytes(path);

        File.WriteAllBytes(path, new byte[fresh.Length * 2]);
        save.SaveSysData();
        Assert.Equal(fresh, File.ReadAllBytes(path));
    }

    [Fact]
    public void ASuspendedGameComesBackAfterARestartAndIsThenDropped()
    {
        ShogiSaveData save = NewSave();
        var kifu = new GameEngine.KIFU_DATA { nMoves = 2, chTeai = 3 };
        kifu.moveData[1].data[1] = 0x55;
        GameEngine.ErasePauseData(0);
        GameEngine.m_sysData.m_kifuPause[2] = new GameEngine.GAME_PAUSE_DATA { m_rule = new Global.StRuleSetInfo { n1PHaveTime = 7 },
            m_gameMode = Global.GAME_MODE.GAME_MODE_DOJO_NEW, m_kifuData = kifu };
        GameEngine.m_sysData.m_bPauseData[2] = 1;
        save.SaveAllUserData();

        GameEngine.m_sysData.Reset();
        Assert.True(save.CheckAllUserData());
        save.LoadAllUserData();
        Assert.Equal(1, GameEngine.ImportPauseData(2));

        Assert.Equal(Global.GAME_MODE.GAME_MODE_DOJO_NEW, GameEngine.m_stopData.m_gameMode);
        Assert.Equal(7, GameEngine.m_stopData.m_rule.n1PHaveTime);
        Assert.Equal(3, GameEngine.m_pKifuData.chTeai);
        Assert.Equal(0x55, GameEngine.m_pKifuData.moveData[1].data[1]);
        save.LoadAllUserData();
        Assert.Equal(0, GameEngine.IsPauseData(2));
    }
}
