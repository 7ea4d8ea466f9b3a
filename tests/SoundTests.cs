using System;
using System.Collections.Generic;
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

    // Leaves the engine idle and unrotated, and the options and rules as a fresh start has them (later tests save them).
    public void Dispose()
    {
        DojoHost.Done();
        Global.g_optionSetInfo.Reset();
        Global.g_ruleSetInfo.Reset();
    }

    // The clips started meanwhile, in order (DojoHost runs the game from the start).
    static string[] Sounds(string data, params string[] commands) =>
        DojoHost.Play(data, commands).Split('\n').Where(l => l.StartsWith("[sound] ")).Select(l => l.Substring(8).Trim()).ToArray();

    [Fact]
    public void MenusPlayTheirMusicAndEffectsAndTheVolumeOptionSetsTheSource()
    {
        string[] sounds = Sounds(DojoHost.NewData(), DojoHost.Menu("MenuBtn_7").Concat(new[] { "key L", "key LEFT", "key B" }).ToArray());
        Assert.Equal(new[] { "shogi_dx2_op", "WSD_SE_SYOGI_SET", "WSD_SE_SYOGI_SET", "WSD_SE_SYOGI_SET", "shogi_dx2_setting",
            "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_CURSOR", "WSD_SE_SYOGI_CANCEL", "shogi_dx2_op" }, sounds);
        Assert.Equal(0.9f, SoundManager.Me.bgmAudioSource.volume, 3);
    }

    [Fact]
    public void MovesOfAGameAreReadAloudInTurn()
    {
        // A new game against the CPU, which moves first; the player answers with the king, 5一 to 5二.
        string[] sounds = Sounds(DojoHost.NewData(), DojoHost.Menu("MenuBtn_1").Concat(new[] { "key A", "wait 2", "key A", "key DOWN", "key LEFT", "key A", "wait 5" }).ToArray());
        DojoHost.UntilHumanTurn();
        sounds = sounds.Concat(Sounds(null, "key A", "key UP", "key A", "wait 5")).ToArray();
        int start = Array.IndexOf(sounds, "WSD_START");
        Assert.StartsWith("shogi_dx2_game0", sounds[start + 1]);
        Assert.StartsWith("komaoto_", sounds[start + 2]);
        string spoken = string.Join(" ", sounds.Where(c => c.EndsWith("_zahyou_default")).Select(c => c.Substring(0, 3)));
        Assert.StartsWith("001 0", spoken);
        Assert.Contains(" 002 042 094 ", spoken + " ");
    }

    [Fact]
    public void TheVoiceCountsTheByoyomiAndTheTimeUpCallEndsIt()
    {
        // Options: the first voice. Then a game with no main time, 30 s byoyomi and no extensions; the player, first, waits.
        string[] sounds = Sounds(DojoHost.NewData(), DojoHost.Menu("MenuBtn_7").Concat(new[] { "key L", "key L", "key RIGHT", "key A", "click MenuBtn_1",
            "key A", "wait 2", "key A", "key DOWN", "key RIGHT", "key R", "key RIGHT", "key DOWN", "key DOWN", "key RIGHT", "key A", "wait 40" }).ToArray());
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
