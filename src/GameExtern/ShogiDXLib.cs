/*
 * Exposes the native ShogiDXEngine library to managed code as static wrappers around one engine
 * instance. DoConstructEngine stores the handle from ConstructEngine in m_nEngine, and every other
 * wrapper passes that handle as its first argument, so construction must come before any other
 * call. Most wrappers forward their arguments unchanged. Those taking a MOVE or PLAY_SETTING turn
 * the object into a byte array, let the native side read or fill it, and in most cases load the
 * bytes back. Calls that start thinking, play or take back moves, or rebuild the kiki board go
 * through one shared lock, and the board readers hand back shared static buffers rather than fresh
 * arrays.
 */
using Game;
using System;
using System.Runtime.InteropServices;

namespace GameExtern
{
    /// <summary>
    /// Static only: all state lives in the static fields below, so the whole process shares one
    /// engine handle, one lock object and one set of board buffers.
    /// </summary>
    public static class ShogiDXLib
    {
        /// <summary>
        /// Every import names the same native library and uses the cdecl convention, where the
        /// caller cleans up the arguments. A mismatch in convention or parameter list with the
        /// native export would unbalance the stack. No CharSet is given, so the default ANSI
        /// setting applies to the char arrays further down.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "ConstructEngine", CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr ConstructEngine();

        [DllImport("ShogiDXEngine", EntryPoint = "DeleteEngine", CallingConvention = CallingConvention.Cdecl)]
        static extern int DeleteEngine(IntPtr ppe);

        /// <summary>
        /// Takes the path as raw bytes plus an explicit length rather than a string, so no string
        /// conversion or terminator is added. The wrapper computes the length.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "ReadOtiJongsok", CallingConvention = CallingConvention.Cdecl)]
        static extern int ReadOtiJongsok(IntPtr ppe, byte[] pszPath, int nlength);

        /// <summary>
        /// The default value for nStartSennichite only helps managed code calling this extern
        /// directly. DoCheckContinueOute always passes its own argument.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "CheckContinueOute", CallingConvention = CallingConvention.Cdecl)]
        static extern int CheckContinueOute(IntPtr ppe, int nStartSennichite = 0);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetContinueOuteTurn", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetContinueOuteTurn(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetContinueOutePlayer", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetContinueOutePlayer(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_CheckSennichite", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_CheckSennichite(IntPtr ppe);

        /// <summary>
        /// byte is blittable, so this array is pinned for the call and the native code writes
        /// straight into the managed buffer that DoRotateMove loads back.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "RotateMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void RotateMove(IntPtr ppe, [In] [Out] byte[] pMove);

        /// <summary>
        /// Blittable int arrays are pinned during the call rather than copied, so the native side
        /// can work on the caller's arrays in place. The same applies to the other plain int[]
        /// parameters in this file.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "RotateBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern int RotateBoard(IntPtr ppe, int[] nBoard, int[] nUpDai, int[] nDownDai);

        [DllImport("ShogiDXEngine", EntryPoint = "SetKaisekiState", CallingConvention = CallingConvention.Cdecl)]
        static extern void SetKaisekiState(IntPtr ppe, int bFlag);

        [DllImport("ShogiDXEngine", EntryPoint = "GetHintMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void GetHintMove(IntPtr ppe, int nIndex, int[] pMove);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetEngineType", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetEngineType(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetEngineType", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetEngineType(IntPtr ppe, int nEngineType);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetIniTurn", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetIniTurn(IntPtr ppe, int nIniTurn);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetIniTurn", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetIniTurn(IntPtr ppe);

        /// <summary>
        /// Returns a single byte, while the matching setter SS_SetDojoFuri takes an int.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetDojoFuri", CallingConvention = CallingConvention.Cdecl)]
        static extern byte SS_GetDojoFuri(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetDojoFuri", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetDojoFuri(IntPtr ppe, int byDojoFuri);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetKomaBako", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetKomaBako(IntPtr ppe, int[] nKomaBako);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_PlayEditMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_PlayEditMove(IntPtr ppe, int[] pMove);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetBoardStatus", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetBoardStatus(IntPtr ppe, int[] nBoard);

        /// <summary>
        /// pString is a char array. Under the default ANSI setting each char crosses as one byte
        /// and is converted, so the [In, Out] attribute is what copies the native text back into
        /// the managed array.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStringFromMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetStringFromMove(IntPtr ppe, [In] int[] pMove, [In, Out] char[] pString);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetLastMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetLastMove(IntPtr ppe, [In, Out] byte[] pMove, int nStandard); // 入出力のMOVEと、boolを記録したデータ ‥‥17バイト

        [DllImport("ShogiDXEngine", EntryPoint = "SS_CheckMoveable", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_CheckMoveable(IntPtr ppe, // 0:OK、それ以外：エラー(この時(nKind)部は歩で修正されている
            int[] _nBoard, int[] _nUpDai, int[] _nDownDai, int nSrcPos, int nDstPos, int nKind);

        /// <summary>
        /// The b-prefixed flags here and elsewhere are declared int and passed through as ints, not
        /// bool.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "SS_StartThink", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_StartThink(IntPtr ppe, int nDownTime, int nUpTime, int nDownKouryo, int nUpKouryo, int bThread);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetSituation", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetSituation(IntPtr ppe, int engineLevel);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_ThinkHint", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_ThinkHint(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_ThinkBestWorst", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_ThinkBestWorst(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetBestWorstMoves", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetBestWorstMoves(IntPtr ppe, int[] pBestMove, int[] pMiddleMove, int[] pWorstMove);

        /// <summary>
        /// ref int parameters marshal as pointers, so the native call can write _nThinkRet and
        /// _nMoveAtrr straight into the caller's variables.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetMove", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetMove(IntPtr ppe, [In,Out] int[] pmove, [In] int[] pNext, ref int _nThinkRet, ref int _nMoveAtrr);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_StopThink", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_StopThink(IntPtr ppe, int bStopTaisen, int bStopHint);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_PlayMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_PlayMove(IntPtr ppe, byte[] pMove, int bUpdateKiki, int bEnableRotate);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_BeforeThink", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_BeforeThink(IntPtr ppe, int nDownTime, int nUpTime,
            ref int pnMoveResult);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_CheckBeforeThink", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_CheckBeforeThink(IntPtr ppe, int nDownTime, int nUpTime, ref int pnMoveResult);

        /// <summary>
        /// Declared [In, Out], but DoSS_SetPlayInfo hands it a temporary array and never reads that
        /// array back.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetPlayInfo", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetPlayInfo(IntPtr ppe, [In, Out] byte[] pInfo, int nNewGame);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetEngineKifu", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetEngineKifu(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_Replay_Rel", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_Replay_Rel(IntPtr ppe, int nCounter);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_Replay", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_Replay(IntPtr ppe, int nNumber);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_Mata", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_Mata(IntPtr ppe, int nMode);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_JongJok_GetCandis", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_JongJok_GetCandis(IntPtr ppe, int[] pMoves);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStatus", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetStatus(IntPtr ppe, ref int nPlayMode);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetStatus", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetStatus(IntPtr ppe, int nStatus, int nPlayMode, int nClear);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_CheckBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_CheckBoard(IntPtr ppe, int nCheckMode);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_CheckMoveable2", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_CheckMoveable2(IntPtr ppe, int nSrcPos, int nDstPos, int nKind, int bOteCheck);

        /// <summary>
        /// The JP_A family fills byte buffers instead of char arrays, so the text arrives as raw
        /// bytes with no conversion on the managed side.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStringFromMove_JP_A", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetStringFromMove_JP_A(IntPtr ppe, [In, Out] byte[] sKoma, int[] pMove, int nKomaNum, int nBrd);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStringFromMove_JP_A2", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetStringFromMove_JP_A2(IntPtr ppe, [In, Out] byte[] sKoma, int nKomaNum, int nBrd);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStringFromMove_JP_A3", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetStringFromMove_JP_A3(IntPtr ppe, int nKifuNum, [In, Out] byte[] strKifu, [In, Out] byte[] strNum,
            [In, Out] byte[] strWho, [In, Out] byte[] strMove, int nBrd);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStringFromMove_JP_C", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetStringFromMove_JP_C(IntPtr ppe, [In, Out] byte[] sMove, int nCurKifu, [In, Out] int[] pAddMove, int nAddKifuSize);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetStringFromMove2", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetStringFromMove2(IntPtr ppe, [In, Out] char[] sKoma, [In] int[] pMove, int nKomaNum);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetKifuMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetKifuMove(IntPtr ppe, [In, Out]byte[] pMove, int nCounter, int nStandard, int nType);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetKifuMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetKifuMove(IntPtr ppe, int nCounter, int[] pMove);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetCurrentPos", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetCurrentPos(IntPtr ppe, int nType);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetKifuSize", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetKifuSize(IntPtr ppe, int nMod);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_InitMoveKifu", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_InitMoveKifu(IntPtr ppe, int nInitMode, int nLastPos);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetIniBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetIniBoard(IntPtr ppe, [In, Out]int[] nIniBoard, [In, Out]int[] nIniUpDai, [In, Out] int[] nIniDownDai);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetIniBoard2", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetIniBoard2(IntPtr ppe, [In, Out]int[] nIniBoard, int nTeaiHatu);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetIniBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetIniBoard(IntPtr ppe, int[] pIniBoard, int[] pIniUpDai, int[] pIniDownDai);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetIniBoard2", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetIniBoard2(IntPtr ppe, int nTeaiHatu);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_IsRotated", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_IsRotated(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_RotateBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_RotateBoard(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_RotateMove", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_RotateMove(IntPtr ppe, int[] pMove);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetCurrentPlayer", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetCurrentPlayer(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetNextPlayer", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetNextPlayer(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_IsComPlayer", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_IsComPlayer(IntPtr ppe, int nPlayer);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetTurn", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_GetTurn(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetTurn", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetTurn(IntPtr ppe, int nTurn);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetPlayInfo", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetPlayInfo(IntPtr ppe, [In, Out]byte[] pInfo);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_PreReadJongJokFile", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_PreReadJongJokFile(IntPtr ppe, byte[] pDataPath, int nlength, int nID); // 定跡データファイルを読み込む

        [DllImport("ShogiDXEngine", EntryPoint = "SS_ReadJongJokFile", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_ReadJongJokFile(IntPtr ppe, byte[] pDataPath, int nlength, int nID); // 定跡データファイルを読み込む

        [DllImport("ShogiDXEngine", EntryPoint = "SS_ReadJongJokFile_Dojo", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_ReadJongJokFile_Dojo(IntPtr ppe, byte[] pDataIn, int nlength, int nID);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_ReadPatternFile", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_ReadPatternFile(IntPtr ppe, byte[] pDataIn, int nlength); // パターンファイルを読み込む

        [DllImport("ShogiDXEngine", EntryPoint = "SS_ReadHalfPatternFile", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_ReadHalfPatternFile(IntPtr ppe, byte[] pDataIn, int nlength); // 互角用パターンファイルを読み込む

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetBoard(IntPtr ppe, [In, Out] int[] nBoard, [In, Out] int[] nUpDai, [In, Out] int[] nDownDai, int nStandard);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_GetKikiBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_GetKikiBoard(IntPtr ppe, [In, Out] int[] nBoard);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetKikiBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetKikiBoard(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_SetKikiBoard0", CallingConvention = CallingConvention.Cdecl)]
        static extern void SS_SetKikiBoard0(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_IsThinkStoped", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_IsThinkStoped(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SetRoomFlag", CallingConvention = CallingConvention.Cdecl)]
        static extern void SetRoomFlag(IntPtr ppe, int bFlag);

        /// <summary>
        /// A bool return with no MarshalAs uses the default four-byte BOOL marshaling, so any
        /// nonzero native value reads as true.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "GetRoomFlag", CallingConvention = CallingConvention.Cdecl)]
        static extern bool GetRoomFlag(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_CheckOute", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_CheckOute(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SS_IsThinking", CallingConvention = CallingConvention.Cdecl)]
        static extern int SS_IsThinking(IntPtr ppe);

        [DllImport("ShogiDXEngine", EntryPoint = "SetGameType", CallingConvention = CallingConvention.Cdecl)]
        static extern void SetGameType(IntPtr ppe, int type);

        /// <summary>
        /// The hash comes back through the uint array, which is pinned and written in place.
        /// </summary>
        [DllImport("ShogiDXEngine", EntryPoint = "GetHashFromBoard", CallingConvention = CallingConvention.Cdecl)]
        static extern void GetHashFromBoard(IntPtr ppe, int[] nBoard, int[] nDai, uint[] dwHash);

        /// <summary>
        /// A const, so its value is copied into any code that reads it when that code is compiled.
        /// </summary>
        public const bool isDebug = false;

        /// <summary>
        /// Public and writable. It holds IntPtr.Zero until DoConstructEngine runs. Every wrapper
        /// reads it at call time, so reassigning it redirects all later calls.
        /// </summary>
        public static IntPtr m_nEngine; // エンジンの実体へのポインタ

        /// <summary>
        /// Guards only the wrappers that take it. Calls that skip the lock, such as DoSS_GetMove or
        /// DoSS_StopThink, do not wait for a locked call running on another thread.
        /// </summary>
        static readonly object m_lockEngineObject = new object();

        // インターフェース関数
        /////////////////////////////////////////
        //      Step3-4．エンジンとの連携       //
        /////////////////////////////////////////

        // CEngineオブジェクトの生成
        public static void DoConstructEngine()
        {

            // Replaces whatever handle m_nEngine held. An earlier engine is not deleted here, so
            // DoDeleteEngine has to be called first if one existed.
            m_nEngine = ConstructEngine();
        }

        // CEngineオブジェクトの削除
        public static void DoDeleteEngine()
        {
            // Passes the stored handle to DeleteEngine and discards the native int result.
            // m_nEngine keeps the same value afterwards.
            DeleteEngine(m_nEngine);
        }

        // 追い詰め用定跡を読み込む
        public static void DoReadOtiJongsok(byte[] pszPath)
        {
            // A null path is sent with length 0: null gives l = 0 and a 12-byte array gives l =
            // 12. The same null-to-zero pattern recurs in the data file loaders below.
            int l = 0;
            if (pszPath != null)
            {
                l = pszPath.Length;

            }
            ReadOtiJongsok(m_nEngine, pszPath, l);
        }

        // 連続王手の判定
        public static int DoCheckContinueOute(int nStartSennichite)
        {
            // nStartSennichite is forwarded as given, and the native int result is returned
            // unchanged.
            return CheckContinueOute(m_nEngine, nStartSennichite);
        }

        public static int DoSS_GetContinueOuteTurn()
        {
            return SS_GetContinueOuteTurn(m_nEngine);
        }

        public static int DoSS_GetContinueOutePlayer()
        {
            return SS_GetContinueOutePlayer(m_nEngine);
        }

        public static int DoSS_CheckSennichite()
        {
            return SS_CheckSennichite(m_nEngine);
        }
        // 回転した着手を戻す
        public static void DoRotateMove(Game.GameEngine.MOVE pMove)
        {
            // Round trip: the MOVE becomes bytes, the native code rotates them in place, and Load
            // copies them back into the caller's object. Without the Load the change would stay
            // only in the temporary array.
            byte[] b = pMove.GetBytes();
            RotateMove(m_nEngine, b);
            pMove.Load(b);
        }

        // 回転した盤面を戻す
        public static int DoRotateBoard(int[] nBoard, int[] nUpDai, int[] nDownDai)
        {
            // The three arrays go to the native side by pinning, so whatever it writes lands in
            // the caller's arrays. Its int result is passed through.
            return RotateBoard(m_nEngine, nBoard, nUpDai, nDownDai);
        }

    
        // エンジンに、定跡の分析をしている状態であることを知らせる
        public static void DoSetKaisekiState(int bFlag)
        {
            // bFlag is an int forwarded as is.
            SetKaisekiState(m_nEngine, bFlag);
        }


        // 候補手を得る
        public static void DoGetHintMove(int nIndex, int[] pMove) // 0-最善, 1-中善, 2-最悪
        {
            // pMove must be large enough for whatever the native side writes. The wrapper passes
            // it on without checking its length.
            GetHintMove(m_nEngine, nIndex, pMove);
        }

        // エンジンの種類を得る
        public static int DoSS_GetEngineType()
        {
            // Reads the engine type. SS_SetEngineType below writes it on the same engine instance.
            return SS_GetEngineType(m_nEngine);
        }

        // エンジンの種類を設定する
        public static void DoSS_SetEngineType(int nEngineType)
        {
            SS_SetEngineType(m_nEngine, nEngineType);
        }

        // 初期手番を設定する
        public static void DoSS_SetIniTurn(int nIniTurn)
        {
            // Paired with DoSS_GetIniTurn. Both act on the engine behind m_nEngine.
            SS_SetIniTurn(m_nEngine, nIniTurn);
        }

        // 初期手番を得る
        public static int DoSS_GetIniTurn()
        {
            return SS_GetIniTurn(m_nEngine);
        }

        public static byte DoSS_GetDojoFuri()
        {
            // The byte from the native call is returned without widening.
            return SS_GetDojoFuri(m_nEngine);
        }

        public static void DoSS_SetDojoFuri(int byDojoFuri)
        {
            SS_SetDojoFuri(m_nEngine, byDojoFuri);
        }

        // 駒箱を得る
        public static void DoSS_GetKomaBako(int[] nKomaBako)
        {
            // nKomaBako is filled in place, so the caller supplies an array sized for the native
            // output.
            SS_GetKomaBako(m_nEngine, nKomaBako);
        }

        // 移動情報から、盤面、手番を変更する
        public static void DoSS_PlayEditMove(int[] pMove)
        {
            // The native side reads pMove and updates its own board and turn, and nothing is
            // returned to managed code.
            SS_PlayEditMove(m_nEngine, pMove);
        }

        // 盤面の状態を得る
        public static int DoSS_GetBoardStatus(int[] nBoard)
        {
            // Fills nBoard in place and returns the native int result.
            return SS_GetBoardStatus(m_nEngine, nBoard);
        }

        public static void DoSS_GetStringFromMove(int[] pMove, char[] pString) // int配列→char配列
        {
            // Relies on the [In, Out] char array on the extern for the text to reach pString.
            SS_GetStringFromMove(m_nEngine, pMove, pString);
        }

        public static void DoSS_GetLastMove(Game.GameEngine.MOVE pMove, int nStandard = 0)
        {
            // Same MOVE round trip as DoRotateMove, with nStandard defaulting to 0 when omitted.
            byte[] b = pMove.GetBytes();
            SS_GetLastMove(m_nEngine, b, nStandard);
            pMove.Load(b);
        }

        // 着手入力のチェックを行う
        public static int DoSS_CheckMoveable(int[] _nBoard, int[] _nUpDai, int[] _nDownDai,
            int nSrcPos, int nDstPos, int nKind = 0)
        {
            // nKind defaults to 0 and is passed by value. Any change the native side makes to the
            // kind stays on its side, and the caller sees only the return code.
            return SS_CheckMoveable(m_nEngine, _nBoard, _nUpDai, _nDownDai, nSrcPos, nDstPos, nKind);
        }

        // 考え始める
        public static int DoSS_StartThink(int nDownTime, int nUpTime,
            int nDownKouryo, int nUpKouryo, int bThread)
        {
            // Held around the native call so it cannot overlap another locked call such as
            // DoSS_PlayMove or DoSS_Mata. The return happens inside the lock, which is released on
            // exit.
            lock (m_lockEngineObject)
            {
                return SS_StartThink(m_nEngine, nDownTime, nUpTime,
                nDownKouryo, nUpKouryo, bThread);
            }
        }

        // 形勢を得る (レベルは1～16)
        public static int DoSS_GetSituation(int nLevel)
        {
            // Clamps the level into 1 to 16 before the call: 0 becomes 1, 20 becomes 16, and 7
            // passes unchanged.
            if (nLevel < 1) nLevel = 1;
            if (nLevel > 16) nLevel = 16;
            lock (m_lockEngineObject)
            {
                return SS_GetSituation(m_nEngine, nLevel);
            }
        }

        // ヒントの読み開始
        public static int DoSS_ThinkHint()
        {
            lock (m_lockEngineObject)
            {
                // Locked like the other calls that start engine work.
                return SS_ThinkHint(m_nEngine);
            }
        }


        // 最善・最悪手を算出開始
        public static int DoSS_ThinkBestWorst()
        {
            lock (m_lockEngineObject)
            {
                // Starts the computation under the lock. The results are collected by
                // DoSS_GetBestWorstMoves, which does not take the lock.
                return SS_ThinkBestWorst(m_nEngine);
            }
        }

        // 最善・最悪手をエンジンから取得
        public static int DoSS_GetBestWorstMoves(int[] pBestMove, int[] pMiddleMove, int[] pWorstMove)
        {
            // Not locked. The three arrays receive the best, middle and worst moves in place.
            return SS_GetBestWorstMoves(m_nEngine, pBestMove, pMiddleMove, pWorstMove);
        }

        // 着手を得る
        public static int DoSS_GetMove(int[] pmove, int[] pNext, ref int _nThinkRet, ref int _nMoveAtrr)
        {
            // Not locked. pmove is [In, Out] on the extern and pNext is [In], and both ref ints
            // are written through to the caller.
            return SS_GetMove(m_nEngine, pmove, pNext, ref _nThinkRet, ref _nMoveAtrr);
        }

        // 思考停止
        public static void DoSS_StopThink(int bStopTaisen = 0, int bStopHint = 1)
        {
            // Defaults are bStopTaisen = 0 and bStopHint = 1. Because it takes no lock, it does
            // not wait for a locked think call on another thread.
            SS_StopThink(m_nEngine, bStopTaisen, bStopHint);
        }


        // 着手を指す
        public static void DoSS_PlayMove(Game.GameEngine.MOVE pMove, int bUpdateKiki = 1, int bEnableRotate = 1)
        {
            // Serialization happens before the lock and Load after it, so only the native call is
            // serialized. The MOVE object itself is not guarded.
            byte[] b = pMove.GetBytes();
            lock (m_lockEngineObject)
            {
                SS_PlayMove(m_nEngine, b, bUpdateKiki, bEnableRotate);
            }
            // Copies back any changes the native side made to the move bytes.
            pMove.Load(b);
        }

        // SS_JudgeBeforeThink 処理の前の部分を分離
        public static int DoSS_BeforeThink(int nDownTime, int nUpTime, ref int pnMoveResult)
        {
            // pnMoveResult is passed by reference, so the native side can set it alongside the int
            // it returns.
            return SS_BeforeThink(m_nEngine, nDownTime, nUpTime, ref pnMoveResult);
        }

        // 思考前局面判定
        public static void DoSS_CheckBeforeThink(int nDownTime, int nUpTime, ref int pnMoveResult)
        {
            // Reports only through pnMoveResult, since the native call returns nothing.
            SS_CheckBeforeThink(m_nEngine, nDownTime, nUpTime, ref pnMoveResult);
        }

        // 対局情報をエンジンにセット
        public static void DoSS_SetPlayInfo(Game.GameEngine.PLAY_SETTING pInfo, int nNewGame)
        {
            // The bytes from GetBytes are not loaded back into pInfo, so the managed object stays
            // as it was; compare DoSS_GetPlayInfo.
            SS_SetPlayInfo(m_nEngine, pInfo.GetBytes(), nNewGame);
        }

        // 棋譜をエンジンにセット
        public static void DoSS_SetEngineKifu()
        {
            SS_SetEngineKifu(m_nEngine);
        }

        // リプレイ 相対位置まで読み進める
        public static int DoSS_Replay_Rel(int nCounter)
        {
            // nCounter is forwarded as is and the native int result is returned.
            return SS_Replay_Rel(m_nEngine, nCounter);
        }

        // リプレイ 任意の局面まで読み進める
        public static int DoSS_Replay(int nNumber)
        {
            // Takes an absolute number where DoSS_Replay_Rel takes a relative counter.
            return SS_Replay(m_nEngine, nNumber);
        }

        // 待った
        public static void DoSS_Mata(int nMode)
        {
            lock (m_lockEngineObject)
            {
                // Locked, so a take-back cannot run during a locked think or play call.
                SS_Mata(m_nEngine, nMode);
            }
        }

        // 定跡の候補手を返す
        public static void DoSS_JongJok_GetCandis(int[] pMoves)
        {
            lock (m_lockEngineObject)
            {
                // pMoves is filled under the lock and must be large enough for the native output.
                SS_JongJok_GetCandis(m_nEngine, pMoves);
            }
        }

        // 現在の局面の状態を得る
        public static int DoSS_GetStatus(ref int nPlayMode)
        {
            // nPlayMode is passed by ref, so the native side can read and overwrite it. Its int
            // result is returned.
            return SS_GetStatus(m_nEngine, ref nPlayMode);
        }

        // 現在の局面の状態を設定する
        public static void DoSS_SetStatus(int nGameStatus = -1, int nPlayMode = -1, int nClear = 1)
        {
            // The defaults are -1, -1 and 1. Omitted arguments pass those values to the native
            // side unchanged.
            SS_SetStatus(m_nEngine, nGameStatus, nPlayMode, nClear);
        }

        // 現在の局面の状態をチェック 
        public static int DoSS_CheckBoard(int nCheckMode)
        {
            // nCheckMode is forwarded unchanged and the int result passed back.
            return SS_CheckBoard(m_nEngine, nCheckMode);
        }

        // 着手入力のチェックを行う 2
        public static int DoSS_CheckMoveable2(int nSrcPos, int nDstPos, int nKind, int bOteCheck)
        {
            // Unlike DoSS_CheckMoveable, this takes no board arrays and adds bOteCheck, so the
            // check runs on the engine's own position.
            return SS_CheckMoveable2(m_nEngine, nSrcPos, nDstPos, nKind, bOteCheck);
        }

        // 着手の情報を文字列に変換する A
        public static void DoSS_GetStringFromMove_JP_A(byte[] sKoma, int[] pMove, int nKomaNum, int nBrd = 0)
        {
            // nBrd defaults to 0 here, while DoSS_GetStringFromMove_JP_A2 requires it explicitly.
            SS_GetStringFromMove_JP_A(m_nEngine, sKoma, pMove, nKomaNum, nBrd);
        }

        public static void DoSS_GetStringFromMove_JP_A2(byte[] sKoma, int nKomaNum, int nBrd)
        {
            // Like JP_A but without a move array. sKoma is filled in place.
            SS_GetStringFromMove_JP_A2(m_nEngine, sKoma, nKomaNum, nBrd);
        }

        public static void DoSS_GetStringFromMove_JP_A3(int nKifuNum, byte[] strKifu, byte[] strNum,
            byte[] strWho, byte[] strMove, int nBrd = 0)
        {
            // One native call fills four separate byte buffers. Each must be sized by the caller,
            // since no lengths are passed.
            SS_GetStringFromMove_JP_A3(m_nEngine, nKifuNum, strKifu, strNum, strWho, strMove, nBrd);
        }
        // 着手の情報を文字列に変換する C
        public static void DoSS_GetStringFromMove_JP_C(byte[] sMove, int nCurKifu, int[] pAddMove,int nAddKifuSize)
        {
            // sMove and pAddMove are both [In, Out] on the extern, and nAddKifuSize is passed as
            // given.
            SS_GetStringFromMove_JP_C(m_nEngine, sMove, nCurKifu, pAddMove, nAddKifuSize);
        }

        // 着手の情報を文字列に変換する
        public static void DoSS_GetStringFromMove2(int nKifuNum, char[] sKoma, int[] pMove , int nKomaNum)
        {
            // sKoma is a char array, so, as in DoSS_GetStringFromMove, the text reaches it through
            // the [In, Out] attribute on the extern.
            SS_GetStringFromMove2(m_nEngine, sKoma, pMove, nKomaNum);
        }

        // 棋譜着手を得る
        public static void DoSS_GetKifuMove(Game.GameEngine.MOVE pMove, int nCounter, int nStandard = 0, int nType = 0)
        {
            // MOVE round trip for the kifu entry at nCounter, with nStandard and nType defaulting
            // to 0.
            byte[] b = pMove.GetBytes();
            SS_GetKifuMove(m_nEngine, b, nCounter, nStandard, nType);
            pMove.Load(b);
        }

        // 棋譜着手を設定する
        public static void DoSS_SetKifuMove(int nCounter, int[] pMove)
        {
            // pMove is read by the native side and stored at nCounter.
            SS_SetKifuMove(m_nEngine, nCounter, pMove);
        }

        // 現在手を取得
        public static int DoSS_GetCurrentPos(int nType = 0)
        {
            // nType defaults to 0 and is forwarded unchanged.
            return SS_GetCurrentPos(m_nEngine, nType);
        }

        // 棋譜のサイズを取得
        public static int DoSS_GetKifuSize(int nMod = 0)
        {
            // nMod defaults to 0.
            return SS_GetKifuSize(m_nEngine, nMod);
        }

        // 棋譜着手を初期化する
        public static void DoSS_InitMoveKifu(int nInitMode, int nLastPos)
        {
            // Both arguments are forwarded unchanged.
            SS_InitMoveKifu(m_nEngine, nInitMode, nLastPos);
        }

        // 初期局面を得る
        public static void DoSS_GetIniBoard(int[] nIniBoard, int[] nIniUpDai, int[] nIniDownDai)
        {
            // The three arrays are [In, Out] on the extern and are filled in place.
            SS_GetIniBoard(m_nEngine, nIniBoard, nIniUpDai, nIniDownDai);
        }

        // 手合用の初期局面を得る
        public static void DoSS_GetIniBoard2(int[] nIniBoard, int nTeaiHatu)
        {
            // nIniBoard is filled in place based on nTeaiHatu.
            SS_GetIniBoard2(m_nEngine, nIniBoard, nTeaiHatu);
        }

        // 初期局面を設定する
        public static void DoSS_SetIniBoard(int[] pIniBoard, int[] pIniUpDai, int[] pIniDownDai)
        {
            // The three arrays are read by the native side, and the call returns nothing.
            SS_SetIniBoard(m_nEngine, pIniBoard, pIniUpDai, pIniDownDai);
        }

        // 手合用の初期局面を設定する
        public static void DoSS_SetIniBoard2(int nTeaiHatu)
        {
            // Takes only nTeaiHatu and no arrays, unlike DoSS_SetIniBoard.
            SS_SetIniBoard2(m_nEngine, nTeaiHatu);
        }

        // 回転しているかどうか
        public static int DoSS_IsRotated()
        {
            // Returns the native int as is, not converted to bool.
            return SS_IsRotated(m_nEngine);
        }

        // 局面の回転状態を反転する
        public static void DoSS_RotateBoard()
        {
            // Flips the engine's rotation state with no arguments. DoSS_IsRotated reads that
            // state.
            SS_RotateBoard(m_nEngine);
        }

        // MOVEの回転状態を反転する
        public static void DoSS_RotateMove(int[] pMove)
        {
            // Works on an int array, while DoRotateMove works on a MOVE object through bytes.
            SS_RotateMove(m_nEngine, pMove);
        }

        // 局面から手番を調べる
        public static int DoSS_GetCurrentPlayer()
        {
            // The native int result is returned unchanged.
            return SS_GetCurrentPlayer(m_nEngine);
        }

        // 局面から次手の手番を調べる
        public static int DoSS_GetNextPlayer()
        {
            // Same shape as DoSS_GetCurrentPlayer.
            return SS_GetNextPlayer(m_nEngine);
        }

        // PLAYER番号がコンピュータかどうか
        public static int DoSS_IsComPlayer(int nPlayer)
        {
            // nPlayer is forwarded and the int result returned as is.
            return SS_IsComPlayer(m_nEngine, nPlayer);
        }

        // 現在の手番を得る
        public static int DoSS_GetTurn()
        {
            // Read counterpart of DoSS_SetTurn.
            return SS_GetTurn(m_nEngine);
        }

        // 現在の手番を設定する
        public static void DoSS_SetTurn(int nTurn)
        {
            // nTurn is forwarded unchanged.
            SS_SetTurn(m_nEngine, nTurn);
        }

        // 対局情報を Dllから得る
        public static void DoSS_GetPlayInfo(Game.GameEngine.PLAY_SETTING pInfo)
        {
            // Unlike DoSS_SetPlayInfo, this loads the buffer back into pInfo, so the values
            // written by the native side reach the managed object. The buffer size comes from
            // GetBytes on the current object.
            byte[] b = pInfo.GetBytes();
            SS_GetPlayInfo(m_nEngine, b);
            pInfo.Load(b);
        }

        // 定跡データファイルを読み込む
        public static int DoSS_PreReadJongJokFile(byte[] pDataIn, int nID)
        {
            // Same null-to-zero length rule as DoReadOtiJongsok.
            int l = 0;
            if (pDataIn != null)
            {
                l = pDataIn.Length;

            }
            // The native int result is returned unchanged.
            return SS_PreReadJongJokFile(m_nEngine, pDataIn, l, nID);
        }

        // 定跡データファイルを読み込む
        public static int DoSS_ReadJongJokFile(byte[] pDataIn, int nID)
        {
            int l = 0;
            if (pDataIn != null)
            {
                l = pDataIn.Length;

            }
            return SS_ReadJongJokFile(m_nEngine, pDataIn, l, nID);
        }

        /// <summary>
        /// Same length handling as DoSS_ReadJongJokFile, routed to the _Dojo entry point.
        /// </summary>
        public static int DoSS_ReadJongJokFile_Dojo(byte[] pDataIn, int nID)
        {
            int l = 0;
            if (pDataIn != null)
            {
                l = pDataIn.Length;

            }
            return SS_ReadJongJokFile_Dojo(m_nEngine, pDataIn, l, nID);
        }

        // パターンファイルを読み込む
        public static int DoSS_ReadPatternFile(byte[] pDataIn)
        {
            // Null data gives length 0, otherwise the array length.
            int l = 0;
            if (pDataIn != null)
            {
                l = pDataIn.Length;

            }
            return SS_ReadPatternFile(m_nEngine, pDataIn, l);
        }
        // 互角用パターンファイルを読み込む
        public static int DoSS_ReadHalfPatternFile(byte[] pDataIn)

        {
            int l = 0;
            if (pDataIn != null)
            {
                l = pDataIn.Length;

            }
            // The native int result is returned unchanged.
            return SS_ReadHalfPatternFile(m_nEngine, pDataIn, l);
        }

        // 現在の局面を得る
        public static void DoSS_GetBoard(out int[] nBoard, out int[] nUpDai, out int[] nDownDai, int nStandard = 0)
        {
            // Fills the shared static buffers, not arrays from the caller. The out parameters are
            // then set to those same arrays, so each caller gets references to one set of buffers,
            // and the next DoSS_GetBoard call overwrites what earlier callers hold. Copy the
            // arrays if a snapshot must survive.
            SS_GetBoard(m_nEngine, koma_Board, koma_nUpDai, koma_nDownDai, nStandard);
            nBoard = koma_Board;
            nUpDai = koma_nUpDai;
            nDownDai = koma_nDownDai;
        }

        // 利きの盤面を得る
        public static void DoSS_GetKikiBoard(out int[] nBoard)
        {
            // Same sharing as DoSS_GetBoard: every caller receives the one kiki_Board array,
            // refilled on each call.
            SS_GetKikiBoard(m_nEngine, kiki_Board);
            nBoard = kiki_Board;
        }

        // 利きの盤面を更新
        public static void DoSS_SetKikiBoard()
        {
            lock (m_lockEngineObject)
            {
                // Locked, so the kiki board is not rebuilt while a locked think or play call runs.
                SS_SetKikiBoard(m_nEngine);
            }
        }

        // 利きの盤面を更新 0
        public static void DoSS_SetKikiBoard0()
        {
            lock (m_lockEngineObject)
            {
                // Same locking as DoSS_SetKikiBoard.
                SS_SetKikiBoard0(m_nEngine);
            }
        }

        // 思考が停止したことの確認
        public static int DoSS_IsThinkStoped()
        {
            // Not locked, so it can be polled while a locked call runs on another thread.
            return SS_IsThinkStoped(m_nEngine);
        }

        // DLLにセット
        public static void DoSetRoomFlag(int bFlag)
        {
            // bFlag is an int on the way in, while DoGetRoomFlag returns bool.
            SetRoomFlag(m_nEngine, bFlag);
        }

        // DLLから得る
        public static bool DoGetRoomFlag()
        {
            // Uses the four-byte BOOL marshaling of the extern.
            return GetRoomFlag(m_nEngine);
        }

        public static int DoSS_CheckOute()
        {
            // The native int result is returned unchanged.
            return SS_CheckOute(m_nEngine);
        }

        // 思考中判定
        public static int DoSS_IsThinking()
        {
            // Not locked, like DoSS_IsThinkStoped, so polling does not block.
            return SS_IsThinking(m_nEngine);
        }

        public static void DoSetGameType(int type)
        {
            // type is forwarded unchanged.
            SetGameType(m_nEngine, type);
        }

        // 盤面からハッシュ値を作る
        public static void DoSS_GetHashFromBoard(int[] nBoard, int[] nUpDai, uint[] dwHash)
        {
            // nUpDai is passed as the extern's nDai argument, and dwHash receives the result in
            // place.
            GetHashFromBoard(m_nEngine, nBoard, nUpDai, dwHash);
        }

        // 配列の取り込み用
        public static int[] koma_Board = new int[256];
        /// <summary>
        /// Sized 256 for the board and 8 for each dai. The native side writes into these with no
        /// length passed, so they must stay at least as large as it expects. Static field
        /// initializers run when the class is initialized, so these buffers exist before any method
        /// uses them, even though they are declared last.
        /// </summary>
        public static int[] koma_nUpDai = new int[8];
        public static int[] koma_nDownDai = new int[8];
        /// <summary>
        /// Shared by every DoSS_GetKikiBoard call, in the same way as koma_Board.
        /// </summary>
        public static int[] kiki_Board = new int[256];

    }
}
