using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Game;
using GameExtern;
using UnityEngine;
using Xunit;

/// <summary>
/// Sound: the clips a move text is read as, and the jobs run through the host.
/// </summary>
[Collection("Engine")]
public class SoundTests : IDisposable
{
    static SoundTests() { ShogiDXLib.DoConstructEngine(); }

    public SoundTests() => Dispose();

    // Runs the start command (Host.Program) with the commands typed in; returns the clips started.
    static string[] Run(string data, params string[] commands)
    {
        TextWriter console = Console.Out;
        TextReader input = Console.In;
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        try { Host.Program.Main(new[] { data }); }
        finally { Console.SetOut(console); Console.SetIn(input); }
        return output.ToString().Split('\n').Where(l => l.StartsWith("[sound] ")).Select(l => l.Substring(8).Trim()).ToArray();
    }

    // The rules and options of a fresh process, before and after each test (a new save is written from them).
    public void Dispose()
    {
        Global.g_ruleSetInfo = new Global.StRuleSetInfos();
        Global.g_optionSetInfo = new Global.StOptionSetInfo();
    }

    // Starts anew once to have a save, then starts again with the title's continue and the commands.
    static string[] Sounds(params string[] commands)
    {
        string data = Path.Combine(Path.GetTempPath(), "sound-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Run(data, "key A", "key A");
        return Run(data, new[] { "key RIGHT", "key A" }.Concat(commands).ToArray());
    }

    [Fact]
    public void MenusPlayTheirMusicAndEffectsAndTheVolumeOptionSetsTheSource()
    {
        string[] sounds = Sounds("click MenuBtn_7", "key L", "key LEFT", "key B");
        Assert.Equal(new[] { "shogi_dx2_op", "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_SET", "WSD_SE_SYOGI_SET", "shogi_dx2_setting",
            "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_CANCEL", "shogi_dx2_op" }, sounds);
        Assert.Equal(0.9f, SoundManager.Me.bgmAudioSource.volume, 3);
    }

    [Fact]
    public void MovesOfAGameAreReadAloudInTurn()
    {
        // A new game against the CPU, which moves first; the player answers with the king, 5一 to 5二.
        string[] sounds = Sounds("click MenuBtn_1", "key A", "wait 2", "key A", "key DOWN", "key LEFT", "key A", "wait 5",
            "key A", "key UP", "key A", "wait 5");
        int start = Array.IndexOf(sounds, "WSD_START");
        Assert.StartsWith("shogi_dx2_game0", sounds[start + 1]);
        Assert.StartsWith("komaoto_", sounds[start + 2]);
        string spoken = string.Join(" ", sounds.Where(c => c.EndsWith("_zahyou_default")).Select(c => c.Substring(0, 3)));
        Assert.StartsWith("001 0", spoken);
        Assert.Contains(" 002 042 094 001 ", spoken);
    }

    [Fact]
    public void TheVoiceCountsTheByoyomiAndTheTimeUpCallEndsIt()
    {
        // Options: the first voice. Then a game with no main time, 30 s byoyomi and no extensions; the player, first, waits.
        string[] sounds = Sounds("click MenuBtn_7", "key L", "key L", "key RIGHT", "key A", "click MenuBtn_1", "key A", "wait 2",
            "key A", "key DOWN", "key RIGHT", "key R", "key RIGHT", "key DOWN", "key DOWN", "key RIGHT", "key A", "wait 40");
        Assert.Equal(new[] { 11, 12, 1, 2, 3, 4, 5, 6, 7, 8, 9, 16 }.Select(n => "byou-yomi_hoshino_" + n.ToString("D2")).Concat(new[] { "WSD_LOSE" }),
            sounds.SkipWhile(c => !c.StartsWith("byou-yomi")));
    }

    static string Text(int n)
    {
        var bytes = new byte[100];
        ShogiDXLib.DoSS_GetStringFromMove_JP_A2(bytes, n, 0);
        return Encoding.GetEncoding(932).GetString(bytes).TrimEnd('\0');
    }

    static string Read(int n)
    {
        ShogiYomiage.Instance.m_SoundIDs.Clear();
        GameEngine.PlayVoiceKifuString(Text(n));
        return string.Join(" ", ShogiYomiage.Instance.m_SoundIDs.Select(c => c.name.Substring(0, 3)));
    }

    [Fact]
    public void MoveTextsAreReadAsSideSquarePieceAndModifiers()
    {
        new GameObject("yomiage").AddComponent<ShogiYomiage>().m_SoundIDs = new List<AudioClip>();
        Global.g_optionSetInfo.nYomiageType = 0;
        if (ShogiDXLib.DoSS_IsRotated() == 1) ShogiDXLib.DoSS_RotateBoard();
        ShogiDXLib.DoSS_SetPlayInfo(new GameEngine.PLAY_SETTING { nTeaiHatu = GameEngine.SS_TEAIHATU_HIRATE }, 1);
        ShogiDXLib.DoSS_SetStatus(2, -1, 0);
        foreach (int[] m in new[] { new[] { 0x73, 0x63, 0, 0 }, new[] { 0x37, 0x47, 0, 0 }, new[] { 0x82, 0x28, 8, 0 }, new[] { 0x17, 0x28, 0, 0 }, new[] { 255, 0x55, 0, 6 } })
            ShogiDXLib.DoSS_PlayMove(new GameEngine.MOVE { nSrcPos = m[0], nDstPos = m[1], nNaru = m[2], nSrcKind = m[3] });

        Assert.Equal("001 015 092 102", Read(3));   // ▲２二角成: sente, 22, bishop, promotes
        Assert.Equal("002 086 090", Read(4));       // △同　銀: gote, same square, silver
        Assert.Equal("001 045 092 110", Read(5));   // ▲５五角打: sente, 55, bishop, drop
    }
}
