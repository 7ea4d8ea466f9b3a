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
public class SoundTests
{
    static SoundTests() { ShogiDXLib.DoConstructEngine(); }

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
