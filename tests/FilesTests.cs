using System.IO;
using Game;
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
