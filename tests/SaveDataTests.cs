using Game;
using UnityEngine;
using Xunit;

/// <summary>
/// The system data (settings, player name, pause flags) written to slot 8 and UserSaveKifu.dat
/// and read back, as the title window's "continue" does.
/// </summary>
public class SaveDataTests : System.IDisposable
{
    // The tests after it start from fresh data: the pause flag and the rule set written here go.
    public void Dispose() => StartTests.FreshData();

    [Fact]
    public void SystemDataSurvivesSaveAndLoad()
    {
        System.IO.Directory.CreateDirectory(Application.dataPath);
        ShogiSaveData save = new GameObject("save").AddComponent<ShogiSaveData>();
        ShogiSaveData.g_shogiSaveData = save;
        GameEngine.m_sysData.m_chPlayerName = "プレイヤー";
        GameEngine.m_sysData.m_bPauseData[2] = 1;
        Global.g_ruleSetInfo = new Global.StRuleSetInfos();     // not the rule set a game before may still play by
        Global.g_ruleSetInfo.ruleSet_2p.n1PHaveTime = 42;
        save.SaveAllUserData();

        GameEngine.m_sysData.Reset();
        Global.g_ruleSetInfo = new Global.StRuleSetInfos();
        Assert.True(save.CheckAllUserData());
        save.LoadAllUserData();

        Assert.Equal("プレイヤー", GameEngine.GetUserName());
        Assert.Equal(1, GameEngine.IsPauseData(2));
        Assert.Equal(42, Global.g_ruleSetInfo.ruleSet_2p.n1PHaveTime);
    }
}
