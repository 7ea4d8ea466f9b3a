/*
 * Moves sente's pieces on the engine's starting board into a Mino castle, then checks that the
 * castle and strategy are read from their squares while gote's untouched side shows none.
 */
using Game;
using GameExtern;
using Xunit;

// Castles and strategies are read from the pieces' places.
[Collection("Engine")]
public class ProblemsRulesTests
{
	[Fact]
	public void AMinoCastleIsRecognizedAndTheUntouchedSideHasNone()
	{
		// The engine is built first, so that its initial board can be read.
		ShogiDXLib.DoConstructEngine();
		int[] board = new int[256];
		ShogiDXLib.DoSS_GetIniBoard2(board, 0);
		// ▲6八飛, 2八玉, 3八銀 (4九金 stays).
		board[0x84] = 7;
		board[0x88] = 8;
		board[0x87] = 4;
		board[0x95] = board[0x97] = 0;
		Assert.Equal(Global.KAKOI_TYPE.SHAPE_KAKOI_MINO, GameEngine.SS_GetKakoiType(board, GameEngine.SS_DOWN));
		Assert.Equal(3, GameEngine.SS_GetSenpoIndex(GameEngine.SS_GetSenpoType(board, GameEngine.SS_DOWN)));
		Assert.Equal(Global.KAKOI_TYPE.SHAPE_KAKOI_NONE, GameEngine.SS_GetKakoiType(board, GameEngine.SS_UP));
	}
}
