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
public class SoundTests
{
    static SoundTests() { ShogiDXLib.DoConstructEngine(); }

    // Runs the start command (Host.Program) on a data folder with the commands typed in; returns the clips started.
    static string[] Sounds(string data, params string[] commands)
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

    // A data folder with a save in it, so that the title's continue opens the main menu.
    static string Saved()
    {
        string data = Path.Combine(Path.GetTempPath(), "sound-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Sounds(data, "key A", "key A");
        return data;
    }

    [Fact]
    public void MenusPlayTheirMusicAndEffectsAndTheVolumeOptionSetsTheSource()
    {
        string[] sounds = Sounds(Saved(), "key RIGHT", "key A", "click MenuBtn_7", "key L", "key LEFT", "key B");
        Assert.Equal(new[] { "shogi_dx2_op", "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_SET", "WSD_SE_SYOGI_SET", "shogi_dx2_setting",
            "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_CANCEL", "shogi_dx2_op" }, sounds);
        Assert.Equal(0.9f, SoundManager.Me.bgmAudioSource.volume, 3);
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
        ShogiDXLib.DoSS_SetIniBoard2(GameEngine.SS_TEAIHATU_HIRATE);
        ShogiDXLib.DoSS_SetStatus(2, -1, 0);
        foreach (int[] m in new[] { new[] { 0x73, 0x63, 0, 0 }, new[] { 0x37, 0x47, 0, 0 }, new[] { 0x82, 0x28, 8, 0 }, new[] { 0x17, 0x28, 0, 0 }, new[] { 255, 0x55, 0, 6 } })
            ShogiDXLib.DoSS_PlayMove(new GameEngine.MOVE { nSrcPos = m[0], nDstPos = m[1], nNaru = m[2], nSrcKind = m[3] });

        Assert.Equal("001 015 092 102", Read(3));   // ▲２二角成: sente, 22, bishop, promotes
        Assert.Equal("002 086 090", Read(4));       // △同　銀: gote, same square, silver
        Assert.Equal("001 045 092 110", Read(5));   // ▲５五角打: sente, 55, bishop, drop
    }
}
