using Game;
using Xunit;

/// <summary>
/// The settings window (window 9) from the main menu and in game.
/// </summary>
public class SettingsTests
{
    [Fact]
    public void OptionsSaveOnAKeepOnlyVolumesOnBResetOnFormatAndSurviveARestart()
    {
        string data = DojoHost.NewData();
        // B after item 1 (BGM) and the BGM volume (page 6, item 21) changed keeps the volume only;
        // A after item 4 (kiki marks) changed keeps it.
        DojoHost.Play(data, "key A", "key A", "wait 2", "click MenuBtn_7", "key RIGHT", "key L", "key LEFT", "key B", "wait 1",
            "click MenuBtn_7", "key DOWN", "key DOWN", "key DOWN", "key RIGHT", "key A");
        Assert.Equal(0, Global.g_optionSetInfo.nBGM);
        Assert.Equal(90, Global.g_optionSetInfo.nBGMValue);
        Assert.Equal(0, Global.g_optionSetInfo.nShowKiki);

        Global.g_optionSetInfo = new Global.StOptionSetInfo();
        DojoHost.Play(data, "key RIGHT", "key A", "wait 2");
        Assert.Equal(90, Global.g_optionSetInfo.nBGMValue);
        Assert.Equal(0, Global.g_optionSetInfo.nShowKiki);

        // Format asks first; YES resets.
        DojoHost.Play(null, "click MenuBtn_7", "key Y", "key LEFT", "key A");
        Assert.Equal(100, Global.g_optionSetInfo.nBGMValue);
        Assert.Equal(1, Global.g_optionSetInfo.nShowKiki);
    }

    [Fact]
    public void OptionsChangedInGameApplyToTheBoard()
    {
        FilesTests.TwoMoves(DojoHost.NewData());
        Assert.Equal(0, GameEngine.m_boardOption.bShowKiki);
        DojoHost.Play(null, "key Y", "click MenuBtn_Setting", "wait 1", "key DOWN", "key DOWN", "key DOWN", "key RIGHT", "key A", "wait 1");
        Assert.Equal(1, GameEngine.m_boardOption.bShowKiki);
        Assert.Equal(0, Global.g_optionSetInfo.nShowKiki);
    }
}
