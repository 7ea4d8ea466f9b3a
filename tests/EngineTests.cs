/*
 * Drives the engine through ShogiDXLib alone: each test writes a position with SetPosition, then
 * probes it with Check, plays with Play, reads the verdict with Judge or the move text with Text,
 * or lets the computer think at a level set by SetLevel. The engine is one shared state for the
 * process, so SetPosition unrotates the board and starts a new record each time it is called, and
 * the Engine collection keeps xUnit from running these tests alongside other classes in that
 * collection.
 */
using System.Text;
using Game;
using GameExtern;
using Xunit;

/// <summary>
/// The native engine stand-in (libShogiDXEngine.so) driven through ShogiDXLib as the game calls it.
/// Boards are written as nine rows of nine columns, top row first: PLNSGBRK for the side at the
/// bottom (sente), lower case for the side at the top.
/// </summary>
[Collection("Engine")]
public class EngineTests
{
    /// <summary>
    /// Kinds are places in ".PLNSGBRK" (pawn 1, knight 3, bishop 6) and also index the hand arrays:
    /// {0, 2, 0, 1, ...} is two pawns and a knight.
    /// </summary>
    const int FU = 1, KE = 3, KA = 6;
    const string Hirate = "lnsgkgsnl/.r.....b./ppppppppp/........./........./........./PPPPPPPPP/.B.....R./LNSGKGSNL";

    static EngineTests() { ShogiDXLib.DoConstructEngine(); }

    /// <summary>
    /// Each '/'-separated row needs nine characters, or r[y][x] throws. A square is stored at (y +
    /// 1) * 16 + x + 1, so the high hex digit is the row from the top and the low digit is the
    /// column from the left, both counted from 1. For example, the P in ".P......." of the first
    /// test lands on 0x22.
    /// </summary>
    static void SetPosition(string rows, int turn, int[] downHand = null)
    {
        if (ShogiDXLib.DoSS_IsRotated() == 1) ShogiDXLib.DoSS_RotateBoard();
        var board = new int[GameEngine.SS_EDIT_POS_BOARD];
        string[] r = rows.Split('/');
        for (int y = 0; y < 9; y++)
            for (int x = 0; x < 9; x++)
            {
                // '.' gives 0 and an unknown character gives -1, and both leave the square empty;
                // a lower-case letter adds MASK_GOTE.
                int k = ".PLNSGBRK".IndexOf(char.ToUpper(r[y][x]));
                if (k > 0) board[(y + 1) * 16 + x + 1] = k | (char.IsLower(r[y][x]) ? GameEngine.MASK_GOTE : 0);
            }
        ShogiDXLib.DoSS_SetIniTurn(turn);
        ShogiDXLib.DoSS_SetIniBoard(board, new int[8], downHand ?? new int[8]);
        // Clears the record so that the first move played is move 1 for Text and the kifu sizes.
        ShogiDXLib.DoSS_InitMoveKifu(GameEngine.SS_INIT_KIFU, -1);
    }

    /// <summary>
    /// As the tests read it, -1 means illegal, 0 legal, 1 promotion optional and 2 promotion
    /// forced. A drop is src 255 with the kind.
    /// </summary>
    static int Check(int src, int dst, int kind = 0)
    {
        ShogiDXLib.DoSS_GetBoard(out int[] board, out int[] up, out int[] down, 0);
        return ShogiDXLib.DoSS_CheckMoveable(board, up, down, src, dst, kind);
    }

    /// <summary>
    /// The engine writes into this same MOVE: the record test reads the captured piece back from
    /// nDstKind. With src and dst -1, captured is the result entry.
    /// </summary>
    static GameEngine.MOVE Play(int src, int dst, int naru = 0, int kind = 0, int captured = 0)
    {
        var move = new GameEngine.MOVE { nSrcPos = src, nDstPos = dst, nNaru = naru, nSrcKind = kind, nDstKind = captured };
        ShogiDXLib.DoSS_PlayMove(move);
        return move;
    }

    /// <summary>
    /// As asserted below, 0 means the side to move is mated and -1 means play goes on. 1 is
    /// pawn-drop mate, 2 is repetition and 3 is perpetual check.
    /// </summary>
    static int Judge()
    {
        int result = 0;
        ShogiDXLib.DoSS_CheckBeforeThink(0, 0, ref result);
        return result;
    }

    static string Text(int n)
    {
        var bytes = new byte[100];
        ShogiDXLib.DoSS_GetStringFromMove_JP_A2(bytes, n, 0);
        return Encoding.GetEncoding(932).GetString(bytes).TrimEnd('\0');
    }

    static void SetLevel(int level)
    {
        var setting = new GameEngine.PLAY_SETTING();
        ShogiDXLib.DoSS_GetPlayInfo(setting);
        setting.nDownLevel = setting.nUpLevel = level;
        ShogiDXLib.DoSS_SetPlayInfo(setting, 0);
    }

    [Fact]
    public void PiecesStepSlideJumpAndPromoteByTheirRules()
    {
        SetPosition("........k/.P......./....r..../......S../........./..N....../........./....G.R../L...K...B", GameEngine.SS_DOWN);
        Assert.Equal(2, Check(0x22, 0x12));   // pawn to the last rank must promote
        Assert.Equal(-1, Check(0x22, 0x32));  // pawn backwards
        Assert.Equal(2, Check(0x91, 0x11));   // lance slide to the last rank
        Assert.Equal(-1, Check(0x91, 0x82));
        Assert.Equal(0, Check(0x63, 0x42));   // knight jump
        Assert.Equal(-1, Check(0x63, 0x53));
        Assert.Equal(1, Check(0x47, 0x36));   // silver into the zone: promotion optional
        Assert.Equal(-1, Check(0x47, 0x57));
        Assert.Equal(0, Check(0x99, 0x55));   // bishop diagonal
        Assert.Equal(-1, Check(0x99, 0x89));
        Assert.Equal(0, Check(0x87, 0x57));   // rook slide, blocked by its own silver
        Assert.Equal(-1, Check(0x87, 0x37));
        Assert.Equal(0, Check(0x85, 0x75));   // gold pinned by the rook on its file
        Assert.Equal(-1, Check(0x85, 0x84));
        Assert.Equal(0, Check(0x95, 0x94));
        Assert.Equal(-1, Check(0x95, 0x75));
    }

    [Fact]
    public void DropsRefuseTwoPawnsDeadPiecesAndPawnDropMate()
    {
        SetPosition(".......nk/........./......S.R/........./........./....P..../........./........./....K....", GameEngine.SS_DOWN,
            new[] { 0, 2, 0, 1, 0, 0, 0, 0 });
        // 0x44 is on a file with no sente pawn; 0x45 shares its file with the pawn on 0x65.
        Assert.Equal(0, Check(255, 0x44, FU));
        Assert.Equal(-1, Check(255, 0x45, FU));  // second pawn on the file
        Assert.Equal(-1, Check(255, 0x14, FU));  // pawn on the last rank
        Assert.Equal(0, Check(255, 0x34, KE));
        Assert.Equal(-1, Check(255, 0x24, KE));  // knight on the second rank
        // A pawn on 0x29 checks the king on 0x19 and is guarded by the rook on 0x39. The silver on
        // 0x37 covers 0x28, and 0x18 holds gote's own knight, so the drop mates; Play below places
        // the pawn anyway.
        Assert.Equal(-1, Check(255, 0x29, FU));  // pawn-drop mate
        Play(255, 0x29, 0, FU);
        Assert.Equal(1, Judge());                // UTIFU_TUMI: the dropper loses
    }

    [Fact]
    public void MateRepetitionAndPerpetualCheckEndTheGame()
    {
        // The gold on 0x25 checks the king, and the pawn guards the gold, so this is mate. Without
        // the pawn (next position), the king can take the gold.
        SetPosition("....k..../....G..../....P..../........./........./........./........./........./....K....", GameEngine.SS_UP);
        Assert.Equal(0, Judge());
        SetPosition("....k..../....G..../........./........./........./........./........./........./....K....", GameEngine.SS_UP);
        Assert.Equal(1, ShogiDXLib.DoSS_CheckOute());
        Assert.Equal(-1, Judge());

        SetPosition("....k..../........./........./........./........./........./........./........./....K....", GameEngine.SS_DOWN);
        // Both kings step out and back three times, so the start position keeps returning.
        for (int i = 0; i < 3; i++) { Play(0x95, 0x94); Play(0x15, 0x14); Play(0x94, 0x95); Play(0x14, 0x15); }
        Assert.Equal(2, Judge());

        // Moving to 0x31 checks the king on 0x11, and the rook then follows it between rows 1 and
        // 2, so every sente move is a check.
        SetPosition("k......../........./........R/........./........./........./........./........./........K", GameEngine.SS_DOWN);
        Play(0x39, 0x31);
        for (int i = 0; i < 3; i++) { Play(0x11, 0x12); Play(0x31, 0x32); Play(0x12, 0x11); Play(0x32, 0x31); }
        Assert.Equal(3, Judge());
        Assert.Equal(GameEngine.SS_DOWN, ShogiDXLib.DoSS_GetContinueOuteTurn());
    }

    [Fact]
    public void RecordPlaysReplaysUndoesAndCuts()
    {
        SetPosition(Hirate, GameEngine.SS_DOWN);
        Play(0x73, 0x63);
        Play(0x37, 0x47);
        // Move 3, the bishop taking on 0x28 with naru 8, is the capture whose nDstKind the engine
        // fills.
        Assert.Equal(134, Play(0x82, 0x28, 8).nDstKind);
        Play(0x17, 0x28);
        Play(255, 0x55, 0, KA);
        Assert.Equal(new[] { "▲７六歩", "▲２二角成", "△同　銀", "▲５五角打" }, new[] { Text(1), Text(3), Text(4), Text(5) });
        Assert.Equal(GameEngine.SS_UP, ShogiDXLib.DoSS_GetTurn());

        Assert.Equal(3, ShogiDXLib.DoSS_Replay_Rel(-2));
        ShogiDXLib.DoSS_GetBoard(out int[] board, out int[] up, out int[] down, 0);
        Assert.Equal(14, board[0x28]);
        Assert.Equal(0, ShogiDXLib.DoSS_Replay_Rel(GameEngine.SS_REPLAY_START));
        ShogiDXLib.DoSS_GetBoard(out board, out up, out down, 0);
        Assert.Equal(KA, board[0x82]);
        Assert.Equal(5, ShogiDXLib.DoSS_Replay_Rel(GameEngine.SS_REPLAY_END));

        ShogiDXLib.DoSS_Replay(3);
        // Replay(3) went back to after move 3, so this move becomes move 4 and move 5 is gone.
        Play(0x33, 0x43);                        // a new move cuts the record after the position
        Assert.Equal(4, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));
        ShogiDXLib.DoSS_Mata(2);
        Assert.Equal(2, ShogiDXLib.DoSS_GetCurrentPos(0));
        Assert.Equal(GameEngine.SS_DOWN, ShogiDXLib.DoSS_GetTurn());
        ShogiDXLib.DoSS_InitMoveKifu(GameEngine.SS_DEL_KIFU, 1);
        Assert.Equal(1, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_ONLY));

        // SS_KIFU_NUM counts this entry as 2 after the one move that is left, and GetKifuMove
        // reads its 7 back.
        Play(-1, -1, 0, 0, 7);                   // result entry
        Assert.Equal(2, ShogiDXLib.DoSS_GetKifuSize(GameEngine.SS_KIFU_NUM));
        var result = new GameEngine.MOVE();
        ShogiDXLib.DoSS_GetKifuMove(result, 2, 0, 0);
        Assert.Equal(7, result.nDstKind);
    }

    [Fact]
    public void ComputerAnswersWithALegalMoveAndTakesMateInOne()
    {
        int[] move = new int[11], next = new int[11];
        int thinkRet = -1, attr = 0;
        // A gold is in hand and the pawn on 0x35 guards 0x25, so dropping the gold there mates.
        // The expected answer is src 255, dst 0x25, kind 5.
        SetLevel(16);
        SetPosition("....k..../........./....P..../........./........./........./........./........./....K....", GameEngine.SS_DOWN,
            new[] { 0, 0, 0, 0, 0, 1, 0, 0 });
        ShogiDXLib.DoSS_StartThink(0, 0, 0, 0, 0);
        Assert.Equal(0, ShogiDXLib.DoSS_GetMove(move, next, ref thinkRet, ref attr));
        Assert.Equal(new[] { 255, 0x25, 5 }, new[] { move[0], move[1], move[3] });

        SetLevel(8);
        SetPosition(Hirate, GameEngine.SS_DOWN);
        ShogiDXLib.DoSS_StartThink(0, 0, 0, 0, 1);
        while (ShogiDXLib.DoSS_IsThinking() != 0) System.Threading.Thread.Sleep(10);
        Assert.Equal(0, ShogiDXLib.DoSS_GetMove(move, next, ref thinkRet, ref attr));
        Assert.Equal(0, thinkRet);
        Assert.InRange(Check(move[0], move[1], move[3]), 0, 2);
    }
}
