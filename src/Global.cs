/*
 * Keeps a shogi game's shared state in static fields and defines the records it persists: user
 * progress, per-mode rule sets, display options and rating history. Every record derives from
 * ByteSerialize. Save appends fields in a fixed order to a BinaryWriter over a MemoryStream,
 * GetBytes returns the whole stream, and Load(byte[]) reads the fields back in that order or
 * resets on null. The current game mode is a GAME_MODE bit set held by g_userInfo and tested by
 * the static Is* helpers. StRatingInfo moves rating points and levels after each game, and
 * StRuleSetInfo turns stored menu indexes into seconds and first-player choices.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using System.IO;
using static Game.GameEngine;

/// <summary>
/// Acts as a holder: its constants, nested types and static fields are the program's shared data,
/// and only IsSame1P2PTime needs an instance.
/// </summary>
public class Global
{
    //常数
    public const int MAX_CPU_LEVEL = 17;

    //ﾄﾞｼﾞｮｳﾓｰﾄﾞ MAXﾚﾍﾞﾙ、MAXｷｬﾗ
    public const int MAX_DOJO_LEVEL = 2;
    /// <summary>
    /// Equals the length of each per-character dojo array in StUserInfo, so dojo character indexes
    /// run 0 to 8.
    /// </summary>
    public const int MAX_DOJO_CHARA = 9;

    /// <summary>
    /// Equals the length of the pair arrays in StUserInfo; SetPairChara clamps characters to 0 to 5
    /// to stay inside them.
    /// </summary>
    public const int MAX_PAIR_CHARA = 6;
    /// <summary>
    /// Equals the length of StRatingInfo.m_listRating; SetGameResult's history shift starts from
    /// this index minus one.
    /// </summary>
    public const int MAX_RATING_LIST = 9;
    /// <summary>
    /// SetGameResult also uses this value, 15, as the base points for a win while the current
    /// rating level is 0.
    /// </summary>
    public const int MAX_KAKOISENPO = 15;

    public const int KIFU_START_SLOTNO = 10;
    /// <summary>
    /// StOptionSetInfo.Reset also uses this value, 100, as the default for all four volume
    /// settings.
    /// </summary>
    public const int KIFU_MAX_COUNT = 100;
    /// <summary>
    /// Upper bound on the total win, loss and draw counters; SetGameResult stops counting at this
    /// value.
    /// </summary>
    public const int MAX_RATING_RESULT = 9999;
    /// <summary>
    /// Upper clamp for the rating point in SetGameResult; the lower clamp is 0.
    /// </summary>
    public const int MAX_RATING_SCORE = 1799;

    /// <summary>
    /// GetOppLevel turns a draw of 0 to 9 into an opponent level: below PERCENT_LOW (3 values)
    /// gives a weaker opponent, PERCENT_LOW + PERCENT_MID or more (3 values) a stronger one, and
    /// the 4 values in between keep the player's level. The three add up to PERCENT_TOTAL, the size
    /// of the draw table.
    /// </summary>
    public const int PERCENT_LOW = 3;
    public const int PERCENT_MID = 4;
    public const int PERCENT_TOTAL = 10;

    //----------------------

    public static bool isPicked = false;

    /// <summary>
    /// Base for the persisted records. A subclass overrides Save and Load to write and read its
    /// fields in one identical order, calling the base method first to obtain the stream and again
    /// last to return it. It overrides Reset to set defaults, which Load(byte[]) applies on a null
    /// buffer. Copy and GetBytes work on any subclass through these overrides.
    /// </summary>
    public class ByteSerialize
    {
        // 初期化
        public virtual void Reset() { }

        // コピー
        public void Copy(ByteSerialize source) { Load(source.GetBytes()); }

        // バイト配列に変換
        public byte[] GetBytes() { return GetBytes(Save()); }

        /// <summary>
        /// Rewinds the writer's stream and reads all of it, so the result covers everything written
        /// to that stream, not only what the last Save added. Afterwards the stream sits at its
        /// end, so further writes append.
        /// </summary>
        protected byte[] GetBytes(BinaryWriter binWriter)
        {
            BinaryReader br = new BinaryReader(binWriter.BaseStream);
            br.BaseStream.Position = 0;
            return br.ReadBytes((int)br.BaseStream.Length);
        }

        // ファイルに保存
        public virtual BinaryWriter Save(BinaryWriter binWriter = null)
        {
            // A null writer starts a new in-memory image. A caller that passes its own writer gets
            // these fields appended to that stream instead, as StRuleSetInfos does for its nested
            // rule sets.
            if (binWriter == null)
            {
                binWriter = new BinaryWriter(new MemoryStream());
            }
            return binWriter;
        }

        /// <summary>
        /// Writes 4 bytes per element for elements 0 to length - 1; a negative length means the
        /// whole array. The array's length therefore fixes the layout, and the matching Read must
        /// see an array of the same size.
        /// </summary>
        protected void Write(BinaryWriter binWriter, int[] arr, int start = 0, int length = -1)
        {
            if (length < 0) length = arr.Length;
            for (int i = 0; i < length; i++)
            { binWriter.Write(arr[i]); }
        }
        protected void Write(BinaryWriter binWriter, byte[] arr, int start = 0, int length = -1)
        {
            if (length < 0) length = arr.Length;
            for (int i = 0; i < length; i++)
            { binWriter.Write(arr[i]); }
        }
        protected void Write(BinaryWriter binWriter, byte value)
        {
            binWriter.Write(value);
        }
        protected void Write(BinaryWriter binWriter, long value)
        {
            binWriter.Write(value);
        }
        protected void Write(BinaryWriter binWriter, uint value)
        {
            binWriter.Write(value);
        }

        /// <summary>
        /// Writes exactly count + 1 chars: the string's chars first, then '\0' padding, and a
        /// longer string is cut. For "ab" with count 3 the chars are 'a', 'b', '\0', '\0'. The char
        /// count is fixed, but BinaryWriter encodes them as UTF-8 by default, so the byte length
        /// depends on the characters.
        /// </summary>
        protected void Write(BinaryWriter binWriter,string str, int count)
        {
            char[] chars = str.ToCharArray();
            char[] dest = new char[count + 1];
            for (int i = 0; i < dest.Length; i++)
            {
                dest[i] = '\0';
                if (i < chars.Length)
                {
                    dest[i] = chars[i];
                }
            }
            binWriter.Write(dest, 0, count + 1);
        }

        protected void Write(BinaryWriter binWriter,int value)
        {
            binWriter.Write(value);
        }

        protected void Write(BinaryWriter binWriter,double value)
        {
            binWriter.Write(value);
        }

        // ファイルから復帰
        public BinaryReader Load(byte[] buffer)
        {
            // A null buffer means no saved data: the object is reset to its defaults and null is
            // returned instead of a reader.
            if (buffer == null)
            {
                Reset();
                return null;
            }
            else
            {
                // Copies the buffer into a fresh MemoryStream and rewinds it, so the virtual
                // Load(BinaryReader) reads from the first byte. Extra trailing bytes are left
                // unread. A short buffer makes BinaryReader throw EndOfStreamException partway,
                // and the fields read before that point keep their new values.
                BinaryWriter binWriter = new BinaryWriter(new MemoryStream());
                binWriter.Write(buffer);
                BinaryReader binReader = new BinaryReader(binWriter.BaseStream);
                binReader.BaseStream.Position = 0;
                return Load(binReader);
            }
        }

        /// <summary>
        /// Base step of every override: it reads nothing and hands the reader back, so subclasses
        /// can call it both before and after their own reads.
        /// </summary>
        public virtual BinaryReader Load(BinaryReader binReader)
        {
            return binReader;
        }

        /// <summary>
        /// Fills the existing array in place from index 0. The array must already be allocated at
        /// its saved length, because that length decides how many values are read when no length is
        /// given.
        /// </summary>
        protected void Read(BinaryReader binReader, ref double[] arr, int start = 0, int length = -1)
        {
            if (length < 0) length = arr.Length;
            for (int i = 0; i < length; i++)
            { arr[i] = binReader.ReadDouble(); }
        }

        protected void Read(BinaryReader binReader, ref long[] arr, int start = 0, int length = -1)
        {
            if (length < 0) length = arr.Length;
            for (int i = 0; i < length; i++)
            { arr[i] = binReader.ReadInt64(); }
        }

        protected void Read(BinaryReader binReader, ref int[] arr, int start = 0, int length = -1)
        {
            if (length < 0) length = arr.Length;
            for (int i = 0; i < length; i++)
            { arr[i] = binReader.ReadInt32(); }
        }
        protected void Read(BinaryReader binReader, ref byte[] arr, int start = 0, int length = -1)
        {
            if (length < 0) length = arr.Length;
            for (int i = 0; i < length; i++)
            { arr[i] = binReader.ReadByte(); }
        }
        protected void Read(BinaryReader binReader, ref int value)
        {
            value = binReader.ReadInt32();
        }
        protected void Read(BinaryReader binReader, ref long value)
        {
            value = binReader.ReadInt64();
        }
        /// <summary>
        /// Reads the 4 bytes written by Write(uint) as a signed int and casts back. In C#'s default
        /// unchecked context this keeps the same bit pattern for every value.
        /// </summary>
        protected void Read(BinaryReader binReader, ref uint value)
        {
            value = (uint)binReader.ReadInt32();
        }

        protected void Read(BinaryReader binReader, ref double value)
        {
            value = binReader.ReadDouble();
        }

        protected void Read(BinaryReader binReader, ref byte value)
        {
            value = binReader.ReadByte();
        }
        /// <summary>
        /// Reads the same count + 1 chars that Write(string, count) wrote. Padding '\0' chars stay
        /// in the resulting string, so "ab" written with count 3 reads back as a four-char string.
        /// </summary>
        protected void Read(BinaryReader binReader, ref string str, int count)
        {
            str = new string(binReader.ReadChars(count + 1));
        }

        /// <summary>
        /// Sets every element without reallocating, so the Reset methods clear arrays while keeping
        /// the lengths that the array Read and Write overloads depend on.
        /// </summary>
        protected void Fill(int[] arr, int value = 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
        }
        protected void Fill<T>(T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
        }

    }

    /// <summary>
    /// Persistent player progress. It holds win, lose and draw counters, a nine-entry rating
    /// history, current and best level and rating, dojo and pair records per character, per-problem
    /// flags, room values, the Kakoi and Senpo histories and the current GAME_MODE. Its byte image
    /// is 529 ints (2116 bytes) in Save's order.
    /// </summary>
    public class StUserInfo: ByteSerialize
    {
        /// <summary>
        /// Eighteen counters per array, indexed by the player argument of AddScoreWin and its
        /// siblings. The index is not range-checked, so it must be 0 to 17.
        /// </summary>
        public int[] m_nScoreWin = new int[18];
        public int[] m_nScoreLose = new int[18];
        public int[] m_nScoreDraw = new int[18];
        public int[] m_nHistoryDate = new int[9];
        /// <summary>
        /// Each entry packs two values, the opponent level times 10 plus a result digit, which
        /// historyOppLevel and historyResult read and write. A stored 73 means level 7 and result
        /// 3.
        /// </summary>
        public int[] m_nHistoryVal = new int[9];
        public int m_nHighLevel;
        public int m_nHighRating;
        public int m_nCurLevel;
        public int m_nCurRating;
        public int m_nInitLevel;
        /// <summary>
        /// The dojo arrays come in Low and High pairs. Every dojo accessor uses Low when
        /// m_nDojoLevel is 0 and High for any other value, indexed by character 0 to 8.
        /// </summary>
        public int[] m_nDojoWTLow = new int[9];
        public int[] m_nDojoWTHigh = new int[9];
        public int[] m_nDojoWinLow = new int[9];
        public int[] m_nDojoWinHigh = new int[9];
        public int[] m_nDojoLoseLow = new int[9];
        public int[] m_nDojoLoseHigh = new int[9];
        public int[] m_nDojoDrawLow = new int[9];
        public int[] m_nDojoDrawHigh = new int[9];
        public int m_nDojoLevel;
        public int m_nDojoChara;
        /// <summary>
        /// Derived from m_nPairLocked by GetDojoLocked and SetPairLocked rather than set on its
        /// own.
        /// </summary>
        public int m_nDojoLocked;
        /// <summary>
        /// Per-character pair records for characters 0 to 5, the range SetPairChara enforces for
        /// m_nPairChara.
        /// </summary>
        public int[] m_nPairWT = new int[6];
        public int[] m_nPairWin = new int[6];
        public int[] m_nPairLose = new int[6];
        public int[] m_nPairDraw = new int[6];
        public int m_nPairChara;
        public int m_nPairLocked;
        /// <summary>
        /// Per-problem flags of 0 or 1, set by SetTumeFlag and SetTesujiFlag. Problem numbers must
        /// be 0 to 149, and only Reset clears the flags.
        /// </summary>
        public int[] m_nTumeFlag = new int[150];
        public int[] m_nTesujiFlag = new int[150];
        /// <summary>
        /// Ten room values. Reset and SetRoomInit set each of them to 1, not 0.
        /// </summary>
        public int[] m_nRoomCmd = new int[10];
        public int m_nRoom1;
        public int[] m_nKakoiHistory = new int[20];
        public int[] m_nSenpoHistory = new int[20];
        /// <summary>
        /// GAME_MODE bit set describing the current game. It is written as an int at the very end
        /// of the record.
        /// </summary>
        private Global.GAME_MODE m_gameMode;

        /// <summary>
        /// Writes each array at its full length and each scalar as 4 bytes. Load must read the
        /// exact same sequence, so a field added here needs the matching Read at the same position
        /// there, or every later field shifts.
        /// </summary>
        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, m_nScoreWin);
            Write(binWriter, m_nScoreLose);
            Write(binWriter, m_nScoreDraw);
            Write(binWriter, m_nHistoryDate);
            Write(binWriter, m_nHistoryVal);
            Write(binWriter, m_nHighLevel);
            Write(binWriter, m_nHighRating);
            Write(binWriter, m_nCurLevel);
            Write(binWriter, m_nCurRating);
            Write(binWriter, m_nInitLevel);
            Write(binWriter, m_nDojoWTLow);
            Write(binWriter, m_nDojoWTHigh);
            Write(binWriter, m_nDojoWinLow);
            Write(binWriter, m_nDojoWinHigh);
            Write(binWriter, m_nDojoLoseLow);
            Write(binWriter, m_nDojoLoseHigh);
            Write(binWriter, m_nDojoDrawLow);
            Write(binWriter, m_nDojoDrawHigh);
            Write(binWriter, m_nDojoLevel);
            Write(binWriter, m_nDojoChara);
            Write(binWriter, m_nPairWT);
            Write(binWriter, m_nPairWin);
            Write(binWriter, m_nPairLose);
            Write(binWriter, m_nPairDraw);
            Write(binWriter, m_nPairChara);
            Write(binWriter, m_nPairLocked);
            Write(binWriter, m_nTumeFlag);
            Write(binWriter, m_nTesujiFlag);
            Write(binWriter, m_nRoomCmd);
            Write(binWriter, m_nRoom1);
            Write(binWriter, m_nKakoiHistory);
            Write(binWriter, m_nSenpoHistory);
            // The enum goes out as its int value and Load casts it back, so any combination of
            // flags round-trips.
            Write(binWriter, (int)m_gameMode);
            return base.Save(binWriter);
        }

        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            Read(binReader, ref m_nScoreWin);
            Read(binReader, ref m_nScoreLose);
            Read(binReader, ref m_nScoreDraw);
            Read(binReader, ref m_nHistoryDate);
            Read(binReader, ref m_nHistoryVal);
            Read(binReader, ref m_nHighLevel);
            Read(binReader, ref m_nHighRating);
            Read(binReader, ref m_nCurLevel);
            Read(binReader, ref m_nCurRating);
            Read(binReader, ref m_nInitLevel);
            Read(binReader, ref m_nDojoWTLow);
            Read(binReader, ref m_nDojoWTHigh);
            Read(binReader, ref m_nDojoWinLow);
            Read(binReader, ref m_nDojoWinHigh);
            Read(binReader, ref m_nDojoLoseLow);
            Read(binReader, ref m_nDojoLoseHigh);
            Read(binReader, ref m_nDojoDrawLow);
            Read(binReader, ref m_nDojoDrawHigh);
            Read(binReader, ref m_nDojoLevel);
            Read(binReader, ref m_nDojoChara);
            Read(binReader, ref m_nPairWT);
            Read(binReader, ref m_nPairWin);
            Read(binReader, ref m_nPairLose);
            Read(binReader, ref m_nPairDraw);
            Read(binReader, ref m_nPairChara);
            Read(binReader, ref m_nPairLocked);
            Read(binReader, ref m_nTumeFlag);
            Read(binReader, ref m_nTesujiFlag);
            Read(binReader, ref m_nRoomCmd);
            Read(binReader, ref m_nRoom1);
            Read(binReader, ref m_nKakoiHistory);
            Read(binReader, ref m_nSenpoHistory);
            // The value is read into a local int first, because ref cannot bind the enum field to
            // the int overload of Read.
            int nGameMode = 0;
            Read(binReader, ref nGameMode);
            m_gameMode = (GAME_MODE)nGameMode;
            return base.Load(binReader);
        }

        /// <summary>
        /// Calls Reset so the arrays, already allocated by the field initializers, hold their
        /// defaults before any Load.
        /// </summary>
        public StUserInfo()
        {
            Reset();
        }
        /// <summary>
        /// Logs only the scalar fields and the game mode through Unity's Debug.Log; array contents
        /// are not printed.
        /// </summary>
        public void DebugLog()
        {
            Debug.Log("m_nHighLevel : " + m_nHighLevel.ToString());
            Debug.Log("m_nHighRating : " + m_nHighRating.ToString());
            Debug.Log("m_nCurLevel : " + m_nCurLevel.ToString());
            Debug.Log("m_nCurRating : " + m_nCurRating.ToString());
            Debug.Log("m_nInitLevel : " + m_nInitLevel.ToString());
            Debug.Log("m_nDojoLevel : " + m_nDojoLevel.ToString());
            Debug.Log("m_nDojoChara : " + m_nDojoChara.ToString());
            Debug.Log("m_nDojoLocked : " + m_nDojoLocked.ToString());
            Debug.Log("m_nPairChara : " + m_nPairChara.ToString());
            Debug.Log("m_nPairLocked :" + m_nPairLocked.ToString());
            Debug.Log("m_nRoom1 : " + m_nRoom1.ToString());
            Debug.Log("m_gameMode : " + m_gameMode.ToString());
        }

        /// <summary>
        /// Zeroes almost everything. The non-zero defaults are m_nDojoLocked 2, m_nPairLocked 1 and
        /// every room value 1, which agrees with GetDojoLocked turning a pair value of 1 into a
        /// dojo value of 2.
        /// </summary>
        public override void Reset()
        {
            Fill(m_nScoreWin, 0);
            Fill(m_nScoreLose, 0);
            Fill(m_nScoreDraw, 0);
            Fill(m_nHistoryDate, 0);
            Fill(m_nHistoryVal, 0);
            m_nHighLevel = 0;
            m_nHighRating = 0;
            m_nCurLevel = 0;
            m_nCurRating = 0;
            m_nInitLevel = 0;
            Fill(m_nDojoWTLow, 0);
            Fill(m_nDojoWTHigh, 0);
            Fill(m_nDojoWinLow, 0);
            Fill(m_nDojoWinHigh, 0);
            Fill(m_nDojoLoseLow, 0);
            Fill(m_nDojoLoseHigh, 0);
            Fill(m_nDojoDrawLow, 0);
            Fill(m_nDojoDrawHigh, 0);
            m_nDojoLevel = 0;
            m_nDojoChara = 0;
            m_nDojoLocked = 2;
            Fill(m_nPairWT, 0);
            Fill(m_nPairWin, 0);
            Fill(m_nPairLose, 0);
            Fill(m_nPairDraw, 0);
            m_nPairChara = 0;
            m_nPairLocked = 1;
            Fill(m_nTumeFlag, 0);
            Fill(m_nTesujiFlag, 0);
            Fill(m_nRoomCmd, 1);
            Fill(m_nKakoiHistory, 0);
            Fill(m_nSenpoHistory, 0);
            m_nRoom1 = 0;
            m_gameMode = GAME_MODE.GAME_MODE_NONE;
        }


        public int historyDate(int index)
        {
            return m_nHistoryDate[index];
        }

        public int historyDate(int index, int value)
        {
            m_nHistoryDate[index] = value;
            return historyDate(index);
        }

        /// <summary>
        /// Integer division drops the result digit, so a stored 123 gives level 12.
        /// </summary>
        public int historyOppLevel(int index)
        {
            return m_nHistoryVal[index] / 10;
        }

        public int historyOppLevel(int index, int value)
        {
            // Keeps the current result digit and replaces the tens. With 73 stored and value 12,
            // the entry becomes 3 + 120 = 123. This assumes non-negative entries.
            m_nHistoryVal[index] = m_nHistoryVal[index] % 10 + value * 10;
            return historyOppLevel(index);
        }

        public int historyResult(int index)
        {
            return m_nHistoryVal[index] % 10;
        }

        public int historyResult(int index, int value)
        {
            // Drops the old digit and adds the new one, so 123 with value 5 becomes 120 + 5 = 125.
            // A value above 9 would carry into the level part.
            m_nHistoryVal[index] = (m_nHistoryVal[index] / 10 * 10) + value;
            return historyResult(index);
        }

        public GAME_MODE GetGameMode()
        {
            return this.m_gameMode;
        }

        public void SetGameMode(GAME_MODE gameMode)
        {
            this.m_gameMode = gameMode;
        }

        /// <summary>
        /// Example: MODE_CPU_CONT (6) loses bits 0 and 1 to become 4, then gains NEW to become 5,
        /// which is MODE_CPU_NEW.
        /// </summary>
        public void SetAsNewGame()
        {
            var mode = this.m_gameMode;

            if (mode != GAME_MODE.MODE_KIFU_INPUT)
            {
                // Only bits 0 and 1 are replaced, so flags such as GAME_MODE_CPU or a dojo or
                // rating bit are kept and NEW is set. Kifu-input mode is the only value left
                // untouched, here and in SetAsContinueGame.
                mode &= (GAME_MODE)(~(0x3));
                mode |= GAME_MODE.GAME_MODE_NEW;
            }

            SetGameMode(mode);
        }

        /// <summary>
        /// Mirror of SetAsNewGame using CONT. GAME_MODE_DOJO_NEW (8197) becomes 8196 and then 8198,
        /// which is GAME_MODE_DOJO_CONT.
        /// </summary>
        public void SetAsContinueGame()
        {
            var mode = this.m_gameMode;
            if (mode != GAME_MODE.MODE_KIFU_INPUT)
            {
                mode &= (GAME_MODE)(~(0x3));
                mode |= GAME_MODE.GAME_MODE_CONT;
            }

            SetGameMode(mode);
        }

        //レート
        public void InitRating()
        {
            // Clears only the rating part of the record: levels, ratings, the rating history and
            // the three score arrays. Dojo, pair, flag and room data stay as they are.
            m_nInitLevel = 0;
            m_nHighLevel = 0;
            m_nHighRating = 0;
            m_nCurLevel = 0;
            m_nCurRating = 0;
            for (int i = 0; i < m_nHistoryDate.Length; i++)
            {
                m_nHistoryDate[i] = 0;
            }

            for (int i = 0; i < m_nHistoryVal.Length; i++)
            {
                m_nHistoryVal[i] = 0;
            }

            for (int i = 0; i < m_nScoreWin.Length; i++)
            {
                m_nScoreWin[i] = 0;
            }

            for (int i = 0; i < m_nScoreLose.Length; i++)
            {
                m_nScoreLose[i] = 0;
            }

            for (int i = 0; i < m_nScoreDraw.Length; i++)
            {
                m_nScoreDraw[i] = 0;
            }
        }
        public void AddScoreWin(int player)
        {
            m_nScoreWin[player]++;
        }

        public int GetScoreWin(int player)
        {
            return m_nScoreWin[player];
        }
        public void AddScoreLose(int player)
        {
            m_nScoreLose[player]++;
        }

        public int GetScoreLose(int player)
        {
            return m_nScoreLose[player];
        }

        public void AddScoreDraw(int player)
        {
            m_nScoreDraw[player]++;
        }

        public int GetScoreDraw(int player)
        {
            return m_nScoreDraw[player];
        }

        /// <summary>
        /// Stores val as already packed (level * 10 + result) and overwrites the slot. Older
        /// entries are not shifted here.
        /// </summary>
        public void AddHistory(int index, int date, int val)
        {
            m_nHistoryDate[index] = date;
            m_nHistoryVal[index] = val;
        }
        public int GetHistoryDate(int index)
        {
            return m_nHistoryDate[index];
        }

        public int GetHistoryVal(int index)
        {
            return m_nHistoryVal[index];
        }
        /// <summary>
        /// Raises m_nHighLevel whenever the new level is higher, so this setter never lowers the
        /// high mark. Lowering the current level leaves the high mark alone; SetCurRating follows
        /// the same rule for ratings.
        /// </summary>
        public void SetCurLevel(int level)
        {
            m_nCurLevel = level;

            if (m_nCurLevel > m_nHighLevel)
            {
                m_nHighLevel = m_nCurLevel;
            }
        }
        public int GetCurLevel()
        {
            return m_nCurLevel;
        }
        public void SetCurRating(int rating)
        {
            m_nCurRating = rating;

            if (m_nCurRating > m_nHighRating)
            {
                m_nHighRating = m_nCurRating;
            }
        }
        public int GetCurRating()
        {
            return m_nCurRating;
        }
        public int GetHighLevel()
        {
            return m_nHighLevel;
        }
        public int GetHighRating()
        {
            return m_nHighRating;
        }
        /// <summary>
        /// Clamps the level to at least 1 and starts current and high level and rating there. The
        /// rating comes from RATING_INIPOINT[nLevel], so level 3 starts at 80. An nLevel above 16
        /// would index past the 17-entry table.
        /// </summary>
        public void SetInitLevel(int nLevel)
        {
            if (nLevel < 1)
            {
                nLevel = 1;
            }
            m_nInitLevel = nLevel;
            m_nCurLevel = m_nInitLevel;
            m_nHighLevel = m_nInitLevel;
            m_nCurRating = Global.RATING_INIPOINT[nLevel];
            m_nHighRating = m_nCurRating;
        }
        public int GetInitLevel()
        {
            return m_nInitLevel;
        }

        //ショウギ道場
        public void InitDojo()
        {
            // Clears win type and counters for all nine characters at both dojo levels. The
            // current level and character are kept.
            for (int i = 0; i < 9; i++)
            {
                m_nDojoWTLow[i] = 0;
                m_nDojoWTHigh[i] = 0;
                m_nDojoWinLow[i] = 0;
                m_nDojoWinHigh[i] = 0;
                m_nDojoLoseLow[i] = 0;
                m_nDojoLoseHigh[i] = 0;
                m_nDojoDrawLow[i] = 0;
                m_nDojoDrawHigh[i] = 0;
            }
        }

        /// <summary>
        /// Writes for the current character at the current dojo level, and the Add* dojo methods
        /// follow the same rule. The Get* dojo methods take the character explicitly but still read
        /// at the current level.
        /// </summary>
        public void SetDojoWinType(int nType)
        {
            if (m_nDojoLevel == 0)
            {
                m_nDojoWTLow[m_nDojoChara] = nType;
            }
            else
            {
                m_nDojoWTHigh[m_nDojoChara] = nType;
            }
        }

        public int GetDojoWinType(int chara)
        {
            if (m_nDojoLevel == 0)
            {
                return m_nDojoWTLow[chara];
            }
            return m_nDojoWTHigh[chara];
        }
        public void AddDojoWin()
        {
            if (m_nDojoLevel == 0)
            {
                m_nDojoWinLow[m_nDojoChara]++;
            }
            else
            {
                m_nDojoWinHigh[m_nDojoChara]++;
            }
        }
        public int GetDojoWin(int chara)
        {
            if (m_nDojoLevel == 0)
            {
                return m_nDojoWinLow[chara];
            }
            return m_nDojoWinHigh[chara];
        }
        public void AddDojoLose()
        {
            if (m_nDojoLevel == 0)
            {
                m_nDojoLoseLow[m_nDojoChara]++;
            }
            else
            {
                m_nDojoLoseHigh[m_nDojoChara]++;
            }
        }
        public int GetDojoLose(int chara)
        {
            if (m_nDojoLevel == 0)
            {
                return m_nDojoLoseLow[chara];
            }
            return m_nDojoLoseHigh[chara];
        }
        public void AddDojoDraw()
        {
            if (m_nDojoLevel == 0)
            {
                m_nDojoDrawLow[m_nDojoChara]++;
            }
            else
            {
                m_nDojoDrawHigh[m_nDojoChara]++;
            }
        }
        public int GetDojoDraw(int chara)
        {
            if (m_nDojoLevel == 0)
            {
                return m_nDojoDrawLow[chara];
            }
            return m_nDojoDrawHigh[chara];
        }

        public void SetDojoLevel(int level)
        {
            m_nDojoLevel = level;
        }
        public int GetDojoLevel()
        {
            return m_nDojoLevel;
        }
        public void SetDojoChara(int chara)
        {
            m_nDojoChara = chara;
        }
        public int GetDojoChara()
        {
            return m_nDojoChara;
        }
        public int GetDojoChara1()
        {
            return m_nDojoChara + m_nDojoLevel;
        }

        /// <summary>
        /// Recomputes m_nDojoLocked from m_nPairLocked before returning it, so the result is one
        /// above the pair value up to a cap of 8. Pair 1 gives 2, pair 6 gives 7, and pair 7 gives
        /// 8.
        /// </summary>
        public int GetDojoLocked()
        { 
            if (m_nPairLocked <= 6)
            {
                m_nDojoLocked = m_nPairLocked + 1;
            }
            else
            {
                m_nDojoLocked = 8;
            }

            return m_nDojoLocked;
        }

        //ペア碁
        public void InitPair()
        {
            // Clears the pair records for all six characters; the current character and the unlock
            // value stay.
            for (int i = 0; i < 6; i++)
            {
                m_nPairWT[i] = 0;
                m_nPairWin[i] = 0;
                m_nPairLose[i] = 0;
                m_nPairDraw[i] = 0;
            }
        }
        public void SetPairWinType(int nType)
        {
            m_nPairWT[m_nPairChara] = nType;
        }
        public int GetPairWinType(int chara)
        {
            return m_nPairWT[chara];
        }
        /// <summary>
        /// A win against character c raises m_nPairLocked to c + 2 when that is higher. Starting
        /// from the reset value 1, beating character 0 gives 2. Beating character 5 gives 7, which
        /// SetPairLocked keeps and GetPairLocked reports as 6.
        /// </summary>
        public void AddPairWin()
        {
            m_nPairWin[m_nPairChara]++;
            if ((m_nPairChara + 2) > m_nPairLocked)
            {
                SetPairLocked(m_nPairChara + 2);
            }
        }
        public int GetPairWin(int chara)
        {
            return m_nPairWin[chara];
        }
        public void AddPairLose()
        {
            m_nPairLose[m_nPairChara]++;
        }
        public int GetPairLose(int chara)
        {
            return m_nPairLose[chara];
        }
        public void AddPairDraw()
        {
            m_nPairDraw[m_nPairChara]++;
        }
        public int GetPairDraw(int chara)
        {
            return m_nPairDraw[chara];
        }
        /// <summary>
        /// Clamps the character into 0 to 5, so the pair arrays are always indexed in range through
        /// m_nPairChara.
        /// </summary>
        public void SetPairChara(int chara)
        {
            if (chara < 0)
            {
                chara = 0;
            }
            if (chara >= 6)
            {
                chara = 5;
            }
            m_nPairChara = chara;
        }
        public int GetPairChara()
        {
            return m_nPairChara;
        }
        /// <summary>
        /// Caps the pair value at 7 and sets the dojo value to the uncapped argument plus one,
        /// capped at 8. Passing 9 gives pair 7 and dojo 8; passing 3 gives pair 3 and dojo 4.
        /// </summary>
        public void SetPairLocked(int locked)
        {
            m_nPairLocked = locked;
            if (m_nPairLocked > 7)
            {
                m_nPairLocked = 7;
            }
            m_nDojoLocked = locked + 1;
            if (m_nDojoLocked > 8)
            {
                m_nDojoLocked = 8;
            }

        }
        /// <summary>
        /// Stored values may reach 7, but this getter reports 6 for anything above 6.
        /// </summary>
        public int GetPairLocked()
        {
            if (m_nPairLocked > 6)
            {
                return 6;
            }
            return m_nPairLocked;
        }
        public void SetTumeFlag(int nProb)
        {
            m_nTumeFlag[nProb]=1;
        }
        public int GetTumeFlag(int nProb)
        {
            return m_nTumeFlag[nProb];
        }
        public void SetTesujiFlag(int nProb)
        {
            m_nTesujiFlag[nProb]=1;
        }
        public int GetTesujiFlag(int nProb)
        {
            return m_nTesujiFlag[nProb];
        }
        /// <summary>
        /// Restores all ten room values to 1, the same default Reset uses.
        /// </summary>
        public void SetRoomInit()
        {
            for(int i=0;i<10;i++)
            {
                m_nRoomCmd[i]=1;
            }     
        }
        /// <summary>
        /// The room index is not range-checked and must be 0 to 9.
        /// </summary>
        public void SetRoomCmd(int nJang,int nVal)
        {
            m_nRoomCmd[nJang]=nVal;
        }
        public int GetRoomCmd(int nJang)
        {
            return m_nRoomCmd[nJang];
        }
        public void SetRoom1Flag()
        {
            m_nRoom1=1;
        }
        public int GetRoom1Flag()
        {
            return m_nRoom1;
        }
        public void SetKakoiSenpoInit()
        {
            for(int i=0;i<20;i++)
            {
                m_nKakoiHistory[i]=0;
                m_nSenpoHistory[i]=0;
            }
        }
        public void SetKakoiHistory(int nID,int nVal)
        {
            m_nKakoiHistory[nID]=nVal;
        }
        public void SetSenpoHistory(int nID,int nVal)
        {
            m_nSenpoHistory[nID]=nVal;
        }
        public int GetKakoiHistory(int nID)
        {
            return m_nKakoiHistory[nID];
        }
        public int GetSenpoHistory(int nID)
        {
            return m_nSenpoHistory[nID];
        }
    }

    /// <summary>
    /// Plain serializable holder with the same nine fields and the same Reset defaults as
    /// StRuleSetInfo. It has no byte layout and no rule helpers.
    /// </summary>
    [Serializable]//読み書き用
    public class StRuleSetInfo1 //デフォルトの設定
    {
        public StRuleSetInfo1()
        {
            Reset();
        }

        public void Reset()
        {
            nCpuLevel = 0;
            nFirstPlayer = 2;
            nTeaihatsu = 0;
            n1PHaveTime = 0;
            n1PBoyomi = 0;
            n1PTimeCount = 0;
            n2PHaveTime = 0;
            n2PBoyomi = 0;
            n2PTimeCount = 0;
        }

        public int nCpuLevel;
        public int nFirstPlayer;
        public int nTeaihatsu;
        public int n1PHaveTime;
        public int n1PBoyomi;
        public int n1PTimeCount;
        public int n2PHaveTime;
        public int n2PBoyomi;
        public int n2PTimeCount;
    }

    /// <summary>
    /// Nine int rule settings, each a menu index rather than a final value. GetHaveTime, GetBoyomi,
    /// GetKouryoCount and GetFirstPlayer turn them into seconds, counts and the starting side. The
    /// byte image is the nine ints in declaration order, 36 bytes.
    /// </summary>
    [System.Serializable]//読み書き用
    public class StRuleSetInfo : ByteSerialize //デフォルトの設定
    {
        public int nCpuLevel;
        public int nFirstPlayer;
        public int nTeaihatsu;
        public int n1PHaveTime;
        public int n1PBoyomi;
        public int n1PTimeCount;
        public int n2PHaveTime;
        public int n2PBoyomi;
        public int n2PTimeCount;
        /// <summary>
        /// Reads in the same order as Save. StRuleSetInfos chains six of these on one reader, so
        /// each instance must consume exactly its 36 bytes.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            Read(binReader, ref nCpuLevel);
            Read(binReader, ref nFirstPlayer);
            Read(binReader, ref nTeaihatsu);
            Read(binReader, ref n1PHaveTime);
            Read(binReader, ref n1PBoyomi);
            Read(binReader, ref n1PTimeCount);
            Read(binReader, ref n2PHaveTime);
            Read(binReader, ref n2PBoyomi);
            Read(binReader, ref n2PTimeCount);
            return base.Load(binReader);
        }

        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, nCpuLevel);
            Write(binWriter, nFirstPlayer);
            Write(binWriter, nTeaihatsu);
            Write(binWriter, n1PHaveTime);
            Write(binWriter, n1PBoyomi);
            Write(binWriter, n1PTimeCount);
            Write(binWriter, n2PHaveTime);
            Write(binWriter, n2PBoyomi);
            Write(binWriter, n2PTimeCount);
            return base.Save(binWriter);
        }

        public StRuleSetInfo()
        {
            Reset();
        }

        public int GetCpuLevel()
        {
            return nCpuLevel;
        }

        /// <summary>
        /// Looks up the label in _szLevel for levels 0 to 16 and returns an empty string for
        /// anything else.
        /// </summary>
        public string GetCpuLevelText()
        {
            if (nCpuLevel >= 0 && nCpuLevel < Global.MAX_CPU_LEVEL)
            {
                return Global._szLevel[nCpuLevel];
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// With no handicap (nTeaihatsu 0), setting 0 picks PLAYER1, 1 picks PLAYER2, and 2 returns
        /// furikomaResult unchanged. With a handicap, the two fixed choices swap and any other
        /// setting leaves the result 0. The local nFirstPlayer hides the field, so the switches
        /// read this.nFirstPlayer.
        /// </summary>
        public int GetFirstPlayer(int furikomaResult)
        {
            //furikomaResult furikomaResult坊主: 0 建正:1
            int nFirstPlayer = 0;
            // An out-of-range handicap is written back to the field as 0, so calling this getter
            // can change the stored setting.
            if (nTeaihatsu < 0 || nTeaihatsu > 7)
            {
                nTeaihatsu = 0;
            }
            if (nTeaihatsu == 0)
            {
                // 先手
                switch (this.nFirstPlayer)
                {
                    case 0:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER1;
                        break;
                    case 1:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER2;
                        break;
                    case 2:
                        nFirstPlayer = furikomaResult;
                        break;
                }
            }
            else
            {
                switch (this.nFirstPlayer)
                {
                    case 0:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER2;
                        break;
                    case 1:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER1;
                        break;
                }
            }
            return nFirstPlayer;
        }

        public int GetTeaihatsu()
        {
            return nTeaihatsu;
        }

        /// <summary>
        /// Maps a menu index to seconds. 0, or anything outside 0 to 16, gives -2 (no limit); 1
        /// gives 0; 2 to 6 give 1 to 5 minutes; 7 and 8 give 10 and 15 minutes. 9 to 16 add 10
        /// minutes per step from 20 minutes, so index 12 gives 1200 + 3 * 600 = 3000 seconds.
        /// </summary>
        public int GetHaveTime(int nPlayer)
        {
            int nHaveTime = 0;

            //---------------
            //（引数：0=１P ／1=2P）
            //戻り値：持ち時間（秒）、-2：使用しない
            //---------------
            int nTempHaveTime = 0;

            if (nPlayer == 0)
            {
                nTempHaveTime = n1PHaveTime;
            }
            else
            {
                nTempHaveTime = n2PHaveTime;
            }

            // When the 2P setting holds the same-as-1P index (RULE_2P_SAME_HAVETIME, 17), both
            // players use the 1P index. For player 0 this changes nothing.
            if (n2PHaveTime == Global.RULE_2P_SAME_HAVETIME)
            {
                nTempHaveTime = n1PHaveTime;
            }

            switch (nTempHaveTime)
            {
                case 0: nHaveTime = -2; break;
                case 1: nHaveTime = 0 * 60; break;
                case 2: nHaveTime = 1 * 60; break;
                case 3: nHaveTime = 2 * 60; break;
                case 4: nHaveTime = 3 * 60; break;
                case 5: nHaveTime = 4 * 60; break;
                case 6: nHaveTime = 5 * 60; break;
                case 7: nHaveTime = 10 * 60; break;
                case 8: nHaveTime = 15 * 60; break;
                case 9: nHaveTime = 20 * 60 + 0 * 10 * 60; break;
                case 10: nHaveTime = 20 * 60 + 1 * 10 * 60; break;
                case 11: nHaveTime = 20 * 60 + 2 * 10 * 60; break;
                case 12: nHaveTime = 20 * 60 + 3 * 10 * 60; break;
                case 13: nHaveTime = 20 * 60 + 4 * 10 * 60; break;
                case 14: nHaveTime = 20 * 60 + 5 * 10 * 60; break;
                case 15: nHaveTime = 20 * 60 + 6 * 10 * 60; break;
                case 16: nHaveTime = 20 * 60 + 7 * 10 * 60; break;
                default: nHaveTime = -2; break;
            }

            return nHaveTime;
        }

        /// <summary>
        /// Byo-yomi is the index times 10 seconds, so index 3 gives 30 and index 0 gives 0, which
        /// means off. Player 1 falls back to the 1P index when the 2P value is RULE_2P_SAME_BOYOMI,
        /// 7.
        /// </summary>
        public int GetBoyomi(int nPlayer)
        {
            int nBoyomi = 0;

            //---------------
            //（引数：0=１P ／1=2P）
            //戻り値：秒読み（秒）、0：使用しない
            //---------------
            int nTempBoyomi = 0;

            if (nPlayer == 0)
            {
                nTempBoyomi = n1PBoyomi;
            }
            else
            {
                nTempBoyomi = n2PBoyomi;
            }

            if (n2PBoyomi == Global.RULE_2P_SAME_BOYOMI)
            {
                nTempBoyomi = n1PBoyomi;
            }

            nBoyomi = nTempBoyomi * 10;

            return nBoyomi;
        }

        /// <summary>
        /// Returns the stored count without conversion. For player 1 it falls back to the 1P count
        /// when the 2P value equals RULE_2P_SAME_TIMECOUNT, 11.
        /// </summary>
        public int GetKouryoCount(int nPlayer)
        {
            //持ち時間を使い切った後の考慮中の回数：1P
            //（引数：0=１P ／1=2P）
            if (nPlayer == 0)
            {
                return n1PTimeCount;
            }
            else
            {
                if (n2PTimeCount == Global.RULE_2P_SAME_TIMECOUNT)
                {
                    return n1PTimeCount;
                }
                else
                {
                    return n2PTimeCount;
                }
            }
        }

        /// <summary>
        /// Defaults are level 0, first-player code 2 (left to furikomaResult in GetFirstPlayer) and
        /// no handicap. Every time index is 0, which GetHaveTime reads as no limit and GetBoyomi as
        /// off.
        /// </summary>
        public override void Reset()
        {
            nCpuLevel = 0;
            nFirstPlayer = 2;
            nTeaihatsu = 0;
            n1PHaveTime = 0;
            n1PBoyomi = 0;
            n1PTimeCount = 0;
            n2PHaveTime = 0;
            n2PBoyomi = 0;
            n2PTimeCount = 0;
        }
    }

    /// <summary>
    /// Same fields, defaults and conversion methods as StRuleSetInfo, but it does not derive from
    /// ByteSerialize and so has no byte image. A rule change made in one of the two classes does
    /// not reach the other.
    /// </summary>
    [System.Serializable]//読み書き用
    public class StRuleSetInfo_FOR_WIN //デフォルトの設定
    {
        public int nCpuLevel;
        public int nFirstPlayer;
        public int nTeaihatsu;
        public int n1PHaveTime;
        public int n1PBoyomi;
        public int n1PTimeCount;
        public int n2PHaveTime;
        public int n2PBoyomi;
        public int n2PTimeCount;
       
        public StRuleSetInfo_FOR_WIN()
        {
            Reset();
        }

        public int GetCpuLevel()
        {
            return nCpuLevel;
        }

        public string GetCpuLevelText()
        {
            if (nCpuLevel >= 0 && nCpuLevel < Global.MAX_CPU_LEVEL)
            {
                return Global._szLevel[nCpuLevel];
            }
            else
            {
                return "";
            }
        }
        public int GetFirstPlayer(int furikomaResult)
        {
            //furikomaResult坊主: 0 建正:1
            int nFirstPlayer = 0;
            // As in StRuleSetInfo, an out-of-range handicap is stored back into the field as 0.
            if (nTeaihatsu < 0 || nTeaihatsu > 7)
            {
                nTeaihatsu = 0;
            }
            if (nTeaihatsu == 0)
            {
                // 先手
                switch (this.nFirstPlayer)
                {
                    case 0:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER1;
                        break;
                    case 1:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER2;
                        break;
                    case 2:
                        nFirstPlayer = furikomaResult;
                        break;
                }
            }
            else
            {
                switch (this.nFirstPlayer)
                {
                    case 0:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER2;
                        break;
                    case 1:
                        nFirstPlayer = (int)PLAYER_TYPE.PLAYER1;
                        break;
                }
            }
            return nFirstPlayer;
        }

        public int GetTeaihatsu()
        {
            return nTeaihatsu;
        }

        public int GetHaveTime(int nPlayer)
        {
            int nHaveTime = 0;

            //---------------
            //（引数：0=１P ／1=2P）
            //戻り値：持ち時間（秒）、-2：使用しない
            //---------------
            int nTempHaveTime = 0;

            if (nPlayer == 0)
            {
                nTempHaveTime = n1PHaveTime;
            }
            else
            {
                nTempHaveTime = n2PHaveTime;
            }

            if (n2PHaveTime == Global.RULE_2P_SAME_HAVETIME)
            {
                nTempHaveTime = n1PHaveTime;
            }

            switch (nTempHaveTime)
            {
                case 0: nHaveTime = -2; break;
                case 1: nHaveTime = 0 * 60; break;
                case 2: nHaveTime = 1 * 60; break;
                case 3: nHaveTime = 2 * 60; break;
                case 4: nHaveTime = 3 * 60; break;
                case 5: nHaveTime = 4 * 60; break;
                case 6: nHaveTime = 5 * 60; break;
                case 7: nHaveTime = 10 * 60; break;
                case 8: nHaveTime = 15 * 60; break;
                case 9: nHaveTime = 20 * 60 + 0 * 10 * 60; break;
                case 10: nHaveTime = 20 * 60 + 1 * 10 * 60; break;
                case 11: nHaveTime = 20 * 60 + 2 * 10 * 60; break;
                case 12: nHaveTime = 20 * 60 + 3 * 10 * 60; break;
                case 13: nHaveTime = 20 * 60 + 4 * 10 * 60; break;
                case 14: nHaveTime = 20 * 60 + 5 * 10 * 60; break;
                case 15: nHaveTime = 20 * 60 + 6 * 10 * 60; break;
                case 16: nHaveTime = 20 * 60 + 7 * 10 * 60; break;
                default: nHaveTime = -2; break;
            }

            return nHaveTime;
        }

        public int GetBoyomi(int nPlayer)
        {
            int nBoyomi = 0;

            //---------------
            //（引数：0=１P ／1=2P）
            //戻り値：秒読み（秒）、0：使用しない
            //---------------
            int nTempBoyomi = 0;

            if (nPlayer == 0)
            {
                nTempBoyomi = n1PBoyomi;
            }
            else
            {
                nTempBoyomi = n2PBoyomi;
            }

            if (n2PBoyomi == Global.RULE_2P_SAME_BOYOMI)
            {
                nTempBoyomi = n1PBoyomi;
            }

            nBoyomi = nTempBoyomi * 10;

            return nBoyomi;
        }

        public int GetKouryoCount(int nPlayer)
        {
            //持ち時間を使い切った後の考慮中の回数：1P
            //（引数：0=１P ／1=2P）
            if (nPlayer == 0)
            {
                return n1PTimeCount;
            }
            else
            {
                if (n2PTimeCount == Global.RULE_2P_SAME_TIMECOUNT)
                {
                    return n1PTimeCount;
                }
                else
                {
                    return n2PTimeCount;
                }
            }
        }

        public  void Reset()
        {
            nCpuLevel = 0;
            nFirstPlayer = 2;
            nTeaihatsu = 0;
            n1PHaveTime = 0;
            n1PBoyomi = 0;
            n1PTimeCount = 0;
            n2PHaveTime = 0;
            n2PBoyomi = 0;
            n2PTimeCount = 0;
        }
    }

    /// <summary>
    /// One StRuleSetInfo per play mode plus a backup slot. Indexes 0 to 4 in Update and getOption
    /// follow RULE_MODE: CPU, 2P, kifu input, dojo and pair. The byte image is the six rule sets
    /// back to back in field order, 6 × 36 = 216 bytes.
    /// </summary>
    public class StRuleSetInfos : ByteSerialize //ゲームモード別に格納
    {
        public int m_nMode;          //現在のモード、CPU、２P等Get/Setで使う

        public StRuleSetInfo ruleSet_cpu = new StRuleSetInfo();
        public StRuleSetInfo ruleSet_2p = new StRuleSetInfo();
        public StRuleSetInfo ruleset_kifuInput = new StRuleSetInfo();
        public StRuleSetInfo ruleset_dojo = new StRuleSetInfo();
        public StRuleSetInfo ruleset_pair = new StRuleSetInfo();

        /// <summary>
        /// Snapshot slot filled by Update. It is saved, loaded and reset together with the five
        /// mode rule sets.
        /// </summary>
        public StRuleSetInfo ruleset_backup = new StRuleSetInfo();

        public StRuleSetInfos()
        {
            Reset();
        }

        /// <summary>
        /// Sets each rule set's fields one by one to the same defaults StRuleSetInfo.Reset uses,
        /// and sets the mode index to 0.
        /// </summary>
        public override void Reset()
        {
            m_nMode = 0;

            ruleSet_cpu.nCpuLevel = 0;
            ruleSet_cpu.nFirstPlayer = 2;
            ruleSet_cpu.nTeaihatsu = 0;
            ruleSet_cpu.n1PHaveTime = 0;
            ruleSet_cpu.n1PBoyomi = 0;
            ruleSet_cpu.n1PTimeCount = 0;
            ruleSet_cpu.n2PHaveTime = 0;
            ruleSet_cpu.n2PBoyomi = 0;
            ruleSet_cpu.n2PTimeCount = 0;

            ruleSet_2p.nCpuLevel = 0;
            ruleSet_2p.nFirstPlayer = 2;
            ruleSet_2p.nTeaihatsu = 0;
            ruleSet_2p.n1PHaveTime = 0;
            ruleSet_2p.n1PBoyomi = 0;
            ruleSet_2p.n1PTimeCount = 0;
            ruleSet_2p.n2PHaveTime = 0;
            ruleSet_2p.n2PBoyomi = 0;
            ruleSet_2p.n2PTimeCount = 0;

            ruleset_kifuInput.nCpuLevel = 0;
            ruleset_kifuInput.nFirstPlayer = 2;
            ruleset_kifuInput.nTeaihatsu = 0;
            ruleset_kifuInput.n1PHaveTime = 0;
            ruleset_kifuInput.n1PBoyomi = 0;
            ruleset_kifuInput.n1PTimeCount = 0;
            ruleset_kifuInput.n2PHaveTime = 0;
            ruleset_kifuInput.n2PBoyomi = 0;
            ruleset_kifuInput.n2PTimeCount = 0;

            ruleset_dojo.nCpuLevel = 0;
            ruleset_dojo.nFirstPlayer = 2;
            ruleset_dojo.nTeaihatsu = 0;
            ruleset_dojo.n1PHaveTime = 0;
            ruleset_dojo.n1PBoyomi = 0;
            ruleset_dojo.n1PTimeCount = 0;
            ruleset_dojo.n2PHaveTime = 0;
            ruleset_dojo.n2PBoyomi = 0;
            ruleset_dojo.n2PTimeCount = 0;

            ruleset_pair.nCpuLevel = 0;
            ruleset_pair.nFirstPlayer = 2;
            ruleset_pair.nTeaihatsu = 0;
            ruleset_pair.n1PHaveTime = 0;
            ruleset_pair.n1PBoyomi = 0;
            ruleset_pair.n1PTimeCount = 0;
            ruleset_pair.n2PHaveTime = 0;
            ruleset_pair.n2PBoyomi = 0;
            ruleset_pair.n2PTimeCount = 0;

            ruleset_backup.nCpuLevel = 0;
            ruleset_backup.nFirstPlayer = 2;
            ruleset_backup.nTeaihatsu = 0;
            ruleset_backup.n1PHaveTime = 0;
            ruleset_backup.n1PBoyomi = 0;
            ruleset_backup.n1PTimeCount = 0;
            ruleset_backup.n2PHaveTime = 0;
            ruleset_backup.n2PBoyomi = 0;
            ruleset_backup.n2PTimeCount = 0;
        }
        /// <summary>
        /// Each nested Load reads its nine ints from the shared reader and leaves it positioned for
        /// the next rule set, so the order here must match Save.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            ruleSet_cpu.Load(binReader);
            ruleSet_2p.Load(binReader);
            ruleset_kifuInput.Load(binReader);
            ruleset_dojo.Load(binReader);
            ruleset_pair.Load(binReader);
            ruleset_backup.Load(binReader);
            return base.Load(binReader);
        }

        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            ruleSet_cpu.Save(binWriter);
            ruleSet_2p.Save(binWriter);
            ruleset_kifuInput.Save(binWriter);
            ruleset_dojo.Save(binWriter);
            ruleset_pair.Save(binWriter);
            ruleset_backup.Save(binWriter);
            return base.Save(binWriter);
        }

        public void DebugLog()
        {
            Debug.Log("m_nMode : " + m_nMode.ToString());
            Debug.Log("ruleSet_cpu.nCpuLevel : "+ruleSet_cpu.nCpuLevel.ToString());
            Debug.Log("nFirstPlayer : " + ruleSet_cpu.nFirstPlayer.ToString());
            Debug.Log("nTeaihatsu : " + ruleSet_cpu.nTeaihatsu.ToString());
            Debug.Log("n1PHaveTime : " + ruleSet_cpu.n1PHaveTime.ToString());
            Debug.Log("n1PBoyomi : " + ruleSet_cpu.n1PBoyomi.ToString());
            Debug.Log("n1PTimeCount : " + ruleSet_cpu.n1PTimeCount.ToString());
            Debug.Log("n2PHaveTime : " + ruleSet_cpu.n2PHaveTime.ToString());
            Debug.Log("n2PBoyomi : " + ruleSet_cpu.n2PBoyomi.ToString());
            Debug.Log("n2PTimeCount : " + ruleSet_cpu.n2PTimeCount.ToString());

            Debug.Log("ruleSet_2p.nCpuLevel : " + ruleSet_2p.nCpuLevel.ToString());
            Debug.Log("nFirstPlayer : " + ruleSet_2p.nFirstPlayer.ToString());
            Debug.Log("nTeaihatsu : " + ruleSet_2p.nTeaihatsu.ToString());
            Debug.Log("n1PHaveTime : " + ruleSet_2p.n1PHaveTime.ToString());
            Debug.Log("n1PBoyomi : " + ruleSet_2p.n1PBoyomi.ToString());
            Debug.Log("n1PTimeCount : " + ruleSet_2p.n1PTimeCount.ToString());
            Debug.Log("n2PHaveTime : " + ruleSet_2p.n2PHaveTime.ToString());
            Debug.Log("n2PBoyomi : " + ruleSet_2p.n2PBoyomi.ToString());
            Debug.Log("n2PTimeCount : " + ruleSet_2p.n2PTimeCount.ToString());

            Debug.Log("ruleset_kifuInput.nCpuLevel : " + ruleset_kifuInput.nCpuLevel.ToString());
            Debug.Log("nFirstPlayer : " + ruleset_kifuInput.nFirstPlayer.ToString());
            Debug.Log("nTeaihatsu : " + ruleset_kifuInput.nTeaihatsu.ToString());
            Debug.Log("n1PHaveTime : " + ruleset_kifuInput.n1PHaveTime.ToString());
            Debug.Log("n1PBoyomi : " + ruleset_kifuInput.n1PBoyomi.ToString());
            Debug.Log("n1PTimeCount : " + ruleset_kifuInput.n1PTimeCount.ToString());
            Debug.Log("n2PHaveTime : " + ruleset_kifuInput.n2PHaveTime.ToString());
            Debug.Log("n2PBoyomi : " + ruleset_kifuInput.n2PBoyomi.ToString());
            Debug.Log("n2PTimeCount : " + ruleset_kifuInput.n2PTimeCount.ToString());

            Debug.Log("ruleset_dojo.nCpuLevel : " + ruleset_dojo.nCpuLevel.ToString());
            Debug.Log("nFirstPlayer : " + ruleset_dojo.nFirstPlayer.ToString());
            Debug.Log("nTeaihatsu : " + ruleset_dojo.nTeaihatsu.ToString());
            Debug.Log("n1PHaveTime : " + ruleset_dojo.n1PHaveTime.ToString());
            Debug.Log("n1PBoyomi : " + ruleset_dojo.n1PBoyomi.ToString());
            Debug.Log("n1PTimeCount : " + ruleset_dojo.n1PTimeCount.ToString());
            Debug.Log("n2PHaveTime : " + ruleset_dojo.n2PHaveTime.ToString());
            Debug.Log("n2PBoyomi : " + ruleset_dojo.n2PBoyomi.ToString());
            Debug.Log("n2PTimeCount : " + ruleset_dojo.n2PTimeCount.ToString());

            Debug.Log("ruleset_pair.nCpuLevel : " + ruleset_pair.nCpuLevel.ToString());
            Debug.Log("nFirstPlayer : " + ruleset_pair.nFirstPlayer.ToString());
            Debug.Log("nTeaihatsu : " + ruleset_pair.nTeaihatsu.ToString());
            Debug.Log("n1PHaveTime : " + ruleset_pair.n1PHaveTime.ToString());
            Debug.Log("n1PBoyomi : " + ruleset_pair.n1PBoyomi.ToString());
            Debug.Log("n1PTimeCount : " + ruleset_pair.n1PTimeCount.ToString());
            Debug.Log("n2PHaveTime : " + ruleset_pair.n2PHaveTime.ToString());
            Debug.Log("n2PBoyomi : " + ruleset_pair.n2PBoyomi.ToString());
            Debug.Log("n2PTimeCount : " + ruleset_pair.n2PTimeCount.ToString());

            Debug.Log("ruleset_backup.nCpuLevel : " + ruleset_backup.nCpuLevel.ToString());
            Debug.Log("nFirstPlayer : " + ruleset_backup.nFirstPlayer.ToString());
            Debug.Log("nTeaihatsu : " + ruleset_backup.nTeaihatsu.ToString());
            Debug.Log("n1PHaveTime : " + ruleset_backup.n1PHaveTime.ToString());
            Debug.Log("n1PBoyomi : " + ruleset_backup.n1PBoyomi.ToString());
            Debug.Log("n1PTimeCount : " + ruleset_backup.n1PTimeCount.ToString());
            Debug.Log("n2PHaveTime : " + ruleset_backup.n2PHaveTime.ToString());
            Debug.Log("n2PBoyomi : " + ruleset_backup.n2PBoyomi.ToString());
            Debug.Log("n2PTimeCount : " + ruleset_backup.n2PTimeCount.ToString());

        }

        /// <summary>
        /// Copy serializes sOption to bytes and loads them into bOption, so the backup becomes a
        /// separate object holding equal values. Later changes to either object do not reach the
        /// other.
        /// </summary>
        void Backup(ref StRuleSetInfo sOption, ref StRuleSetInfo bOption)
        {
            bOption.Copy(sOption);
        }

        /// <summary>
        /// Snapshots the chosen mode's rule set into ruleset_backup. Any index outside 0 to 4
        /// leaves the backup as it was.
        /// </summary>
        public void Update(int index)
        {
            switch (index)
            {
                case 0:
                    Backup(ref ruleSet_cpu, ref ruleset_backup);
                    break;
                case 1:
                    Backup(ref ruleSet_2p, ref ruleset_backup);
                    break;
                case 2:
                    Backup(ref ruleset_kifuInput, ref ruleset_backup);
                    break;
                case 3:
                    Backup(ref ruleset_dojo, ref ruleset_backup);
                    break;
                case 4:
                    Backup(ref ruleset_pair, ref ruleset_backup);
                    break;
            }
        }

        /// <summary>
        /// Returns the rule set typed as object, so callers cast it to StRuleSetInfo. Indexes
        /// outside 0 to 4 give null.
        /// </summary>
        public object getOption(int index)
        {
            switch (index)
            {
                case 0:
                    return ruleSet_cpu;
                case 1:
                    return ruleSet_2p;
                case 2:
                    return ruleset_kifuInput;
                case 3:
                    return ruleset_dojo;
                case 4:
                    return ruleset_pair;
            };
            return null;

        }
        public object getBackupOption()
        {
            return ruleset_backup;
        }
    }

    /// <summary>
    /// Display, sound and engine options held as 23 ints and stored as 92 bytes in declaration
    /// order. For most flags the bool getters treat 0 as on and any other value as off.
    /// </summary>
    public class StOptionSetInfo : ByteSerialize //それぞれの設定オプション類
    {
        public int nBGM;
        public int nBgType;

        public int nSel2Mode;
        public int nShowKiki;
        public int nShowOte1;
        public int nShowOteDJ;
        public int nShowPosition;
        public int nKifuSpeed;
        public int nShowMoveable;
        public int bShowLastMove;
        public int nKomaAni;
        public int nKomaType;
        public int nUseJoseki;
        public int nUseRandom;
        public int nShowJoseki;
        public int bShowBadMove;
        public int nYomiageType;
        public int nBoyomiSE;
        public int nKakoiSenpo;

        public int nBGMValue;
        public int nSEValue;
        public int nKomaotoValue;
        public int nZahyouValue;

        /// <summary>
        /// Reads the 23 ints in exactly the order Save writes them; the two lists must change
        /// together.
        /// </summary>
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            Read(binReader, ref nBGM);
            Read(binReader, ref nBgType);

            Read(binReader, ref nSel2Mode);
            Read(binReader, ref nShowKiki);
            Read(binReader, ref nShowOte1);
            Read(binReader, ref nShowOteDJ);
            Read(binReader, ref nShowPosition);
            Read(binReader, ref nKifuSpeed);
            Read(binReader, ref nShowMoveable);
            Read(binReader, ref bShowLastMove);
            Read(binReader, ref nKomaAni);
            Read(binReader, ref nKomaType);
            Read(binReader, ref nUseJoseki);
            Read(binReader, ref nUseRandom);
            Read(binReader, ref nShowJoseki);
            Read(binReader, ref bShowBadMove);
            Read(binReader, ref nYomiageType);
            Read(binReader, ref nBoyomiSE);
            Read(binReader, ref nKakoiSenpo);
            Read(binReader, ref nBGMValue);
            Read(binReader, ref nSEValue);
            Read(binReader, ref nKomaotoValue);
            Read(binReader, ref nZahyouValue);
            return base.Load(binReader);
        }

        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, nBGM);
            Write(binWriter, nBgType);
            Write(binWriter, nSel2Mode);
            Write(binWriter, nShowKiki);
            Write(binWriter, nShowOte1);
            Write(binWriter, nShowOteDJ);
            Write(binWriter, nShowPosition);
            Write(binWriter, nKifuSpeed);
            Write(binWriter, nShowMoveable);
            Write(binWriter, bShowLastMove);
            Write(binWriter, nKomaAni);
            Write(binWriter, nKomaType);
            Write(binWriter, nUseJoseki);
            Write(binWriter, nUseRandom);
            Write(binWriter, nShowJoseki);
            Write(binWriter, bShowBadMove);
            Write(binWriter, nYomiageType);
            Write(binWriter, nBoyomiSE);
            Write(binWriter, nKakoiSenpo);
            Write(binWriter, nBGMValue);
            Write(binWriter, nSEValue);
            Write(binWriter, nKomaotoValue);
            Write(binWriter, nZahyouValue);
            return base.Save(binWriter);
        }

        public StOptionSetInfo()
        {
            Reset();
        }

        /// <summary>
        /// Most flags default to on through the 0-means-on rule, but nSel2Mode, nShowKiki and
        /// bShowBadMove start at 1 and so read as off. The four volume values start at
        /// KIFU_MAX_COUNT, 100.
        /// </summary>
        public override void Reset()
        {
            //デフォルトのスタート値
            nBGM = 0;
            nBgType = 0;
            nSel2Mode = 1;
            nShowKiki = 1;
            nShowOte1 = 2;
            nShowOteDJ = 2;
            nShowPosition = 0;
            nKifuSpeed = 1;
            nShowMoveable = 0;
            bShowLastMove = 0;
            nKomaAni = 0;
            nKomaType = 5;
            nUseJoseki = 0;
            nUseRandom = 0;
            nShowJoseki = 0;
            bShowBadMove = 1;
            nYomiageType = 0;
            nBoyomiSE = 0;
            nKakoiSenpo = 0;
            nBGMValue = KIFU_MAX_COUNT;
            nSEValue = KIFU_MAX_COUNT;
            nKomaotoValue = KIFU_MAX_COUNT;
            nZahyouValue = KIFU_MAX_COUNT;
        }

        public void DebugLog()
        {
            Debug.Log("nBGM : "+nBGM.ToString());
            Debug.Log("nBgType : " + nBgType.ToString());
            Debug.Log("nSel2Mode : " + nSel2Mode.ToString());
            Debug.Log("nShowKiki : " + nShowKiki.ToString());
            Debug.Log("nShowOte1 : " + nShowOte1.ToString());
            Debug.Log("nShowOteDJ : " + nShowOteDJ.ToString());
            Debug.Log("nShowPosition : " + nShowPosition.ToString());
            Debug.Log("nKifuSpeed : " + nKifuSpeed.ToString());
            Debug.Log("nShowMoveable : " + nShowMoveable.ToString());
            Debug.Log("bShowLastMove : " + bShowLastMove.ToString());
            Debug.Log("nKomaAni : " + nKomaAni.ToString());
            Debug.Log("nKomaType : " + nKomaType.ToString());
            Debug.Log("nUseJoseki : " + nUseJoseki.ToString());
            Debug.Log("nUseRandom : " + nUseRandom.ToString());
            Debug.Log("nShowJoseki : " + nShowJoseki.ToString());
            Debug.Log("bShowBadMove : " + bShowBadMove.ToString());
            Debug.Log("nYomiageType : " + nYomiageType.ToString());
            Debug.Log("nBoyomiSE : " + nBoyomiSE.ToString());
            Debug.Log("nKakoiSenpo : " + nKakoiSenpo.ToString());

            Debug.Log("nBGMValue : " + nBGMValue.ToString());
            Debug.Log("nSEValue : " + nSEValue.ToString());
            Debug.Log("nKomaotoValue : " + nKomaotoValue.ToString());
            Debug.Log("nZahyouValue : " + nZahyouValue.ToString());
        }

        public int GetBgmType()
        {
            return nBGM;
        }

        public int GetBgType()
        {
            return nBgType;
        }

        /// <summary>
        /// With the default nSel2Mode of 1 this returns false, and storing 0 makes it true. The
        /// bool getters below follow the same inversion.
        /// </summary>
        public bool IsSelect2Mode()
        {
            if (nSel2Mode != 0)
                return false;
            else
                return true;
        }

        public bool IsShowKiki()
        {
            if (nShowKiki != 0)
                return false;
            else
                return true;
        }

        public int GetKifuSpeed()
        {
            return nKifuSpeed;
        }

        /// <summary>
        /// Returns the raw setting (default 2), not a yes or no value; IsShowOuteDjWarn does the
        /// same for its field.
        /// </summary>
        public int IsShowOute1Warn()
        {
            return nShowOte1;
        }
        public int IsShowOuteDjWarn()
        {
            return nShowOteDJ;
        }

        public bool IsShowSujiDan()
        {
            if (nShowPosition != 0)
                return false;
            else
                return true;
        }

        public bool IsShowMoveables()
        {
            if (nShowMoveable != 0)
                return false;
            else
                return true;
        }

        public bool IsShowLastMove()
        {
            if (bShowLastMove != 0)
                return false;
            else
                return true;
        }

        public bool IsKomaAnim()
        {
            if (nKomaAni != 0)
                return false;
            else
                return true;
        }

        public int GetKomaType()
        {
            return nKomaType;
        }

        public bool IsUseJoseki()
        {
            if (nUseJoseki != 0)
                return false;
            else
                return true;
        }

        public bool IsUseRandom()
        {
            if (nUseRandom != 0)
                return false;
            else
                return true;
        }

        public bool IsShowJoseki()
        {
            if (nShowJoseki != 0)
                return false;
            else
                return true;
        }

        public bool IsShowBadMove()
        {
            if (bShowBadMove != 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Unlike the flags above, only the value 4 turns this off. Every other type, including the
        /// default 0, counts as enabled.
        /// </summary>
        public bool IsYomiageEnable()
        {
            if (nYomiageType == 4)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public int GetYomiageType()
        {
            return nYomiageType;
        }

        public bool IsBoyomiEnable()
        {
            if (nBoyomiSE != 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public bool IsShowKakoiSenpo()
        {
            if (nKakoiSenpo != 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns false whatever the options hold; IsKomaSeEnable below returns true in the same
        /// way.
        /// </summary>
        public bool IsMsgSeEnable()
        {
            return false;
        }

        public bool IsKomaSeEnable()
        {
            return true;
        }
    }

    /// <summary>
    /// A value type, so m_listRating[i].Reset() and the Read calls on m_listRating[i]'s fields
    /// change the array element in place. GetRatingScore and the history shift in SetGameResult
    /// copy whole records.
    /// </summary>
    public struct RATINGSCORE
    {
        public void Reset()
        {
            m_nDate = 0;
            m_nOppLevel = 0;
            m_nResult = 0;
        }

        public int m_nDate;
        public int m_nOppLevel;
        public int m_nResult;
    };

    //レートの結果の読み書き用
    public class StRatingInfo : ByteSerialize
    {
        /// <summary>
        /// Nine records, moved one slot older by each SetGameResult. They are saved after the
        /// scalar fields even though they are declared before them.
        /// </summary>
        public RATINGSCORE[] m_listRating = new RATINGSCORE[9];
        public int m_nIniLevel;
        public int m_nCurLevel;
        public int m_nCurPoint;
        public int m_nHiLevel;
        public int m_nHiPoint;
        public int m_nTotalWin;
        public int m_nTotalLose;
        public int m_nTotalDraw;
        /// <summary>
        /// The current streak: positive values count consecutive wins, negative values consecutive
        /// losses, and 0 follows a draw. SetGameResult uses its size to scale points.
        /// </summary>
        public int m_nContResult;

        public StRatingInfo()
        {
            Reset();
        }

        //読み込み
        public override BinaryReader Load(BinaryReader binReader)
        {
            binReader = base.Load(binReader);
            Read(binReader, ref m_nIniLevel);
            Read(binReader, ref m_nCurLevel);
            Read(binReader, ref m_nCurPoint);
            Read(binReader, ref m_nHiLevel);
            Read(binReader, ref m_nHiPoint);
            Read(binReader, ref m_nTotalWin);
            Read(binReader, ref m_nTotalLose);
            Read(binReader, ref m_nTotalDraw);
            Read(binReader, ref m_nContResult);
            // Each record's date, opponent level and result are read straight into the array
            // element. With the nine scalars above, that makes 36 ints or 144 bytes, matching
            // Save.
            for (int i = 0; i <  m_listRating.Length; i++)
            {
                Read(binReader, ref m_listRating[i].m_nDate);
                Read(binReader, ref m_listRating[i].m_nOppLevel);
                Read(binReader, ref m_listRating[i].m_nResult);
            }

            return base.Load(binReader);
        }

        //書き込み
        public override BinaryWriter Save(BinaryWriter binWriter = null)
        {
            binWriter = base.Save(binWriter);
            Write(binWriter, m_nIniLevel);
            Write(binWriter, m_nCurLevel);
            Write(binWriter, m_nCurPoint);
            Write(binWriter, m_nHiLevel);
            Write(binWriter, m_nHiPoint);
            Write(binWriter, m_nTotalWin);
            Write(binWriter, m_nTotalLose);
            Write(binWriter, m_nTotalDraw);
            Write(binWriter, m_nContResult);
            for (int i = 0; i < m_listRating.Length; i++)
            {
                Write(binWriter, m_listRating[i].m_nDate);
                Write(binWriter, m_listRating[i].m_nOppLevel);
                Write(binWriter, m_listRating[i].m_nResult);
            }

            return base.Save(binWriter);
        }

        public override void Reset()
        {
            m_nIniLevel = 0;
            m_nCurLevel = 0;
            m_nCurPoint = 0;
            m_nHiLevel = 0;
            m_nHiPoint = 0;
            m_nTotalWin = 0;
            m_nTotalLose = 0;
            m_nTotalDraw = 0;
            m_nContResult = 0;

            for (int i = 0; i < m_listRating.Length; i++)
            {
                m_listRating[i].Reset();
            }
        }

        public void DebugLog()
        {
            UnityEngine.Debug.Log("m_nIniLevel : " + m_nIniLevel.ToString());
            UnityEngine.Debug.Log("m_nCurLevel : " + m_nCurLevel.ToString());
            UnityEngine.Debug.Log("m_nCurPoint : " + m_nCurPoint.ToString());
            UnityEngine.Debug.Log("m_nHiLevel : " + m_nHiLevel.ToString());
            UnityEngine.Debug.Log("m_nHiPoint : " + m_nHiPoint.ToString());
            UnityEngine.Debug.Log("m_nTotalWin : " + m_nTotalWin.ToString());
            UnityEngine.Debug.Log("m_nTotalLose : " + m_nTotalLose.ToString());
            UnityEngine.Debug.Log("m_nTotalDraw : " + m_nTotalDraw.ToString());
            UnityEngine.Debug.Log("m_nContResult : " + m_nContResult.ToString());
            for (int i = 0; i < m_listRating.Length; i++)
            {
                UnityEngine.Debug.Log("m_listRating_" + i.ToString() + " :date " + m_listRating[i].m_nDate.ToString() + "_ opplevel __"+ m_listRating[i].m_nOppLevel.ToString()+ "__ result __" + m_listRating[i].m_nResult.ToString());
            }
        }

        /// <summary>
        /// Returns the label from szRatingLevel for levels 0 to 16 and an empty string otherwise.
        /// </summary>
        public string GetLevelTxt(int nLevel)
        {
            if (nLevel < 0 || nLevel >= Global.MAX_CPU_LEVEL)
            {
                return "";
            }
            return Global.szRatingLevel[nLevel];
        }

        public string GetCurLevelTxt()
        {
            return GetLevelTxt(m_nCurLevel);
        }

        public string GetHiLevelTxt()
        {
            return GetLevelTxt(m_nHiLevel);
        }

        /// <summary>
        /// Codes 0, 1 and 2 give the win, loss and draw labels of szRatingResult, the same codes
        /// SetGameResult takes. Any other code gives an empty string.
        /// </summary>
        public string GetResultTxt(int nResult)
        {
            if (nResult < 0 || nResult > 2)
            {
                return "";
            }
            return Global.szRatingResult[nResult];
        }

        public int GetCurLevel()
        {
            return m_nCurLevel;
        }
        public int GetCurPoint()
        {
            return m_nCurPoint;
        }
        public int GetHiPoint()
        {
            return m_nHiPoint;
        }
        public int GetWinCount()
        {
            return m_nTotalWin;
        }
        public int GetLoseCount()
        {
            return m_nTotalLose;
        }
        public int GetDrawCount()
        {
            return m_nTotalDraw;
        }

        public Global.RATINGSCORE GetRatingScore(int nId)
        {
            return m_listRating[nId];
        }
        /// <summary>
        /// Clamps the level to at least 1 and starts current and high level and points there.
        /// Points come from RATING_INIPOINT[level - 1], so level 3 starts at 50. The totals and all
        /// nine history records are cleared, and a level above 17 would index past the table.
        /// </summary>
        public void SetIniLevel(int nIniLevel)
        {
            if (nIniLevel < 1)
            {
                nIniLevel = 1;
            }
            m_nIniLevel = nIniLevel;
            m_nCurLevel = nIniLevel;
            m_nHiLevel = nIniLevel;
            m_nCurPoint = Global.RATING_INIPOINT[m_nIniLevel-1];
            m_nHiPoint = m_nCurPoint;

            m_nTotalWin = 0;
            m_nTotalLose = 0;
            m_nTotalDraw = 0;

            for (int i = 0; i < m_listRating.Length; i++)
            {
                m_listRating[i].Reset();
            }
        }

        /// <summary>
        /// Draws the next value 0 to 9 from the ten-entry table g_byRandLevel and turns it into an
        /// opponent one level below, equal to, or one above the current level, clamped to 1 to 16.
        /// At level 5, a draw of 1 gives 4, 5 gives 5, and 8 gives 6.
        /// </summary>
        public int GetOppLevel()
        {
            int nOppLevel = m_nCurLevel;
            // The shared index starts at 0 and grows after each draw. The table is therefore
            // rebuilt on the first call and again after every ten draws, and the index is set back
            // to 0 each time.
            if ((Global.g_byRandLevelId % 10) == 0)//0 10 
            {
                Global.g_byRandLevelId = 0;
                int i = 0;
                int j = 0;
                int timer;
                timer = 123456;
                if (timer < 10000)
                {
                    timer = 12345;
                }
                // With the value set above, k becomes 123456 % 1000 = 456 and timer becomes 123456
                // / 1000 = 123.
                int k = timer % 1000;
                timer = timer / 1000;

                for (i = 0; i < 10; i++)
                {
                    Global.g_byRandLevel[i] = (byte)i;
                }

                // Swaps entries i and j whenever timer % (i + 10) exceeds k % (j + 10). For i = 0,
                // j = 0 compares 3 with 6 and j = 1 compares 3 with 5, so neither swaps; j = 2
                // compares 3 with 456 % 12 = 0 and swaps. Only swaps occur, so the table stays a
                // permutation of 0 to 9, and every ten draws give three lower, four equal and
                // three higher levels.
                for (i = 0; i < 10; i++)
                {
                    for (j = i; j < 10; j++)
                    {
                        if ((timer % (i + 10)) > (k % (j + 10)))
                        {
                            int t;
                            t = Global.g_byRandLevel[i];
                            Global.g_byRandLevel[i] = Global.g_byRandLevel[j];
                            Global.g_byRandLevel[j] = (byte)t;
                        }
                    }
                }
            }
            byte nRnd = Global.g_byRandLevel[Global.g_byRandLevelId];
            Global.g_byRandLevelId++;
            // Draws 0 to 2 fall below PERCENT_LOW and lower the level; draws 7 to 9 reach
            // PERCENT_MID + PERCENT_LOW and raise it.
            if (nRnd < Global.PERCENT_LOW)
            {
                nOppLevel = m_nCurLevel - 1;
            }
            if (nRnd >= Global.PERCENT_MID + Global.PERCENT_LOW)
            {
                nOppLevel = m_nCurLevel + 1;
            }
            // At level 1 a low draw would give 0, so it is raised back to 1. At level 16 a high
            // draw would give 17, so it is held at 16.
            if (nOppLevel < 1)
            {
                nOppLevel = 1;
            }
            if (nOppLevel >= Global.MAX_CPU_LEVEL)
            {
                nOppLevel = (Global.MAX_CPU_LEVEL - 1);
            }
            return nOppLevel;
        }

        /// <summary>
        /// Returns 2 for an equal-level opponent, 1 when the CPU level is lower and 0 when it is
        /// higher. These are the codes StRuleSetInfo.GetFirstPlayer reads from nFirstPlayer, where
        /// 0 and 1 choose fixed sides and 2 uses the furigoma result.
        /// </summary>
        public  int GetFirstPlayer(int nCPULevel)
        {
            if (nCPULevel == m_nCurLevel)
            {
                return 2;
            }
            
            if (nCPULevel < m_nCurLevel)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Records one game (0 win, 1 loss, anything else a draw) and updates totals and streak. It
        /// applies points scaled by the streak, clamps them to 0 to 1799, moves the level by at
        /// most one step and shifts the history. It returns true only when the level changed.
        /// m_nCurLevel must be at least 1 for the level check, which indexes
        /// RATING_UP_SCORE[m_nCurLevel - 1].
        /// </summary>
        public bool SetGameResult(int nRet, ref int nAddScore)
        {
            switch (nRet)
            {
                case 0:
                    if (m_nTotalWin < Global.MAX_RATING_RESULT)
                    {
                        m_nTotalWin++;
                    }

                    // A win after a losing streak restarts the streak at 1; otherwise the streak
                    // grows, so three wins in a row leave 3.
                    if (m_nContResult < 0)
                    {
                        m_nContResult = 1;
                    }
                    else
                    {
                        m_nContResult += 1;
                    }
                    break;
                case 1:
                    if (m_nTotalLose < Global.MAX_RATING_RESULT)
                    {
                        m_nTotalLose++;
                    }

                    if (m_nContResult > 0)
                    {
                        m_nContResult = -1;
                    }
                    else
                    {
                        m_nContResult -= 1;
                    }
                    break;
                default:
                    if (m_nTotalDraw < Global.MAX_RATING_RESULT)
                    {
                        m_nTotalDraw++;
                    }
                    m_nContResult = 0;
                    break;
            }

            // Level comparisons are made against 0. A win scores 10 normally and MAX_KAKOISENPO
            // (15) at level 0; a loss costs 20 normally and 15 at level 0. A draw scores nothing.
            int bSmashing = 0;
            nAddScore = 0;
            if (nRet == 0) 
            {
                nAddScore = 10;

                //あまりに弱い奴に勝つとボーナス1段階目
                if (m_nCurLevel < bSmashing)
                {
                    nAddScore = 20;
                }

                if (m_nCurLevel == bSmashing)
                {
                    nAddScore = Global.MAX_KAKOISENPO;
                }
            }
            if (nRet == 1) 
            {
                nAddScore = -20;

                //あまりに少ない奴に負けると減点
                if (m_nCurLevel < bSmashing)
                {
                    nAddScore = -10;
                }

                if (m_nCurLevel == bSmashing)
                {
                    nAddScore = -15;
                }
            }

            // Streak bonus: |m_nContResult| - 1, clamped to 0 to 2, picks 1.0, 1.2 or 1.4 times
            // the base with integer division. A third straight win gives 10 * 14 / 10 = 14, and a
            // second straight loss gives -20 * 12 / 10 = -24.
            int bAbsResult = ((m_nContResult < 0 ? -m_nContResult : m_nContResult) - 1);
            if (bAbsResult < 0)
            {
                bAbsResult = 0;
            }
            if (bAbsResult > 2)
            {
                bAbsResult = 2;
            }
            int[] nScorePow = { 10, 12, 14 };
            nAddScore = nAddScore * nScorePow[bAbsResult] / 10;

            // Points stay within 0 to MAX_RATING_SCORE (1799), and the high mark follows any new
            // maximum.
            m_nCurPoint += nAddScore;
            if (m_nCurPoint < 0)
            {
                m_nCurPoint = 0;
            }
            if (m_nCurPoint > Global.MAX_RATING_SCORE)
            {
                m_nCurPoint = Global.MAX_RATING_SCORE;
            }
            if (m_nCurPoint > m_nHiPoint)
            {
                m_nHiPoint = m_nCurPoint;
            }

            int nOldLevel = m_nCurLevel;
            // Going above the current level's threshold RATING_UP_SCORE[level - 1] moves up one
            // level, capped at 16; falling below the previous level's threshold moves down one. At
            // level 1 with 35 points, a win of 10 gives 45 > 40 and so level 2. Points exactly on
            // a threshold change nothing.
            if (m_nCurPoint > Global.RATING_UP_SCORE[m_nCurLevel - 1])
            {
                if (m_nCurLevel < (Global.MAX_CPU_LEVEL - 1))
                {
                    m_nCurLevel++;
                }

                if (m_nHiLevel < m_nCurLevel)
                {
                    m_nHiLevel = m_nCurLevel;
                }
            }
            else if (m_nCurLevel > 1 && m_nCurPoint < Global.RATING_UP_SCORE[m_nCurLevel - 2])
            {
                m_nCurLevel--;
            }
            // Moves records 0 to 7 into slots 1 to 8 and drops the oldest. Slot 0 keeps its
            // previous contents and is not filled with this game here.
            for (int i = Global.MAX_RATING_LIST - 1; i > 0; i--)
            {
                m_listRating[i] = m_listRating[i - 1];
            }

            //レベル変化すれば
            if (nOldLevel != m_nCurLevel)
                return true;
            return false;
        }
    }

    /// <summary>
    /// The value of applet_Mode, tested by IsSingleController and IsVSController.
    /// </summary>
    public enum Applet_MODE
    {
        None,
        One_Mode,
        Two_Mode,
    };

    /// <summary>
    /// Starting points for 17 levels, rising from 0 to 1640. StRatingInfo.SetIniLevel reads entry
    /// level - 1, and StUserInfo.SetInitLevel reads entry level.
    /// </summary>
    public static int[] RATING_INIPOINT = new int[]
   { 0, 20, 50, 80, 120, 220, 320, 420, 520, 620, 720, 820, 920, 1040, 1240, 1440, 1640 };
    /// <summary>
    /// Level thresholds, 16 entries. Level L moves up once points exceed entry L - 1 and down once
    /// they fall below entry L - 2. The last entry, 1800, lies above the 1799 point cap.
    /// </summary>
    public static int[] RATING_UP_SCORE = new int[]
    { 40, 70, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1200, 1400, 1600, 1800 };
    /// <summary>
    /// Rank labels for levels 0 to 16, read by GetCpuLevelText; szRatingLevel below holds the same
    /// list for GetLevelTxt.
    /// </summary>
    public static string[] _szLevel =new string[]{"入門","15級","13級","10級", "9級", "8級", "7級", "6級", "5級","4級", "3級", "2級", "1級", "初段", "二段", "三段", "四段"};
    public static int[] DOJO_LEVELS = new int[]{ 1, 5, 8, 11, 14, 15, 16, 17 };//0~9 10~
    public static int[] PAIR_LEVELS = new int[] { 0, 3, 4, 6, 7, 10, 11 };
    //CPU LEVEL:11->........(to last)

    //静的に保持する
    public static readonly int[] RULE_MAX = new int[] {
        MAX_CPU_LEVEL - 1,
        3,  /*1P先後*/
        8,  /*互先*/
        17,  /*1P持時*/
        7,  /*1P秒読*/
        11, /*1P考慮*/
        18, /*2P持時*/
        8,  /*2P秒読*/
        12  /*2P考慮*/
    };

    /// <summary>
    /// Each 2P time setting's last index, RULE_MAX - 1, means the same as 1P: 18 - 1 = 17, 8 - 1 =
    /// 7 and 12 - 1 = 11. Static initializers run in textual order, so RULE_MAX must stay declared
    /// above these lines or it would still be null here.
    /// </summary>
    public static int RULE_2P_SAME_HAVETIME = RULE_MAX[6] - 1;
    public static int RULE_2P_SAME_BOYOMI = RULE_MAX[7] - 1;
    public static int RULE_2P_SAME_TIMECOUNT = RULE_MAX[8] - 1;

    /// <summary>
    /// Returns 1 when the value is the same-as-1P index of one of the three 2P time settings, and 0
    /// otherwise. RULE_SETTING_2P_HAVETIME (6) with value 17 gives 1, and any 1P setting gives 0.
    /// Unlike the other helpers, it is an instance method.
    /// </summary>
    public int IsSame1P2PTime(int nSettingIndex, int nValue)
    {
        if (nSettingIndex == (int)RuleSettingType.RULE_SETTING_2P_HAVETIME)
        {
            if (nValue == RULE_2P_SAME_HAVETIME)
            {
                return 1;
            }
            return 0;
        }
        if (nSettingIndex == (int)RuleSettingType.RULE_SETTING_2P_BOYOMI)
        {
            if (nValue == RULE_2P_SAME_BOYOMI)
            {
                return 1;
            }
            return 0;
        }
        if (nSettingIndex == (int)RuleSettingType.RULE_SETTING_2P_TIMECOUNT)
        {
            if (nValue == RULE_2P_SAME_TIMECOUNT)
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// The shared records are created at type initialization, each already reset by its
    /// constructor. The game-mode helpers below read g_userInfo.
    /// </summary>
    public static StUserInfo g_userInfo = new StUserInfo();

    //モード別ルール
    public static StRuleSetInfos g_ruleSetInfo=new StRuleSetInfos();

    //それぞれの設定
    public static StOptionSetInfo g_optionSetInfo=new StOptionSetInfo();

    //レートのスコア
    public static StRatingInfo g_ratingInfo = new StRatingInfo();

    //プレーのルール情報
    public static StRuleSetInfo g_playRule = new StRuleSetInfo();

    //プレイヤー１の設定
    public static SHOGI_PLAY_SETTING g_player1Setting = new SHOGI_PLAY_SETTING();

    //プレイヤー２の設定
    public static SHOGI_PLAY_SETTING g_player2Setting = new SHOGI_PLAY_SETTING();

    //プレイヤー１名前と段位、対戦勝つ場合、先後手等の情報
    public static SHOGI_PLAYER_INFO g_player1Info = new SHOGI_PLAYER_INFO();

    //プレイヤー２名前と段位、対戦勝つ場合、先後手等の情報
    public static SHOGI_PLAYER_INFO g_player2Info = new SHOGI_PLAYER_INFO();

    public static string[] szRatingLevel = new string[] { "入門", "15級", "13級", "10級", "9級", "8級", "7級", "6級", "5級", "4級", "3級", "2級", "1級", "初段", "二段", "三段", "四段" };
    public static string[] szRatingResult = new string[] { "勝利", "敗北", "引き分け" };

    //読み込んだ対局開始時に１度だけ計算
    public static byte[] g_byRandLevel = new byte[10];
    /// <summary>
    /// Index of the next draw from g_byRandLevel. GetOppLevel rebuilds the table whenever this
    /// index is a multiple of 10, including the starting 0.
    /// </summary>
    public static byte g_byRandLevelId = 0;

    // Index 0 of the have-time, byo-yomi and consideration-count settings means none (GetHaveTime, GetBoyomi).
    public enum TIME_LEVEL { TIME_NOLIMIT }
    public enum BOYOMI_LEVEL { BOYOMI_NO }
    public enum DPTIME_TYPE { DPTIME_NOUSE }

    /// <summary>
    /// Bit flags. Bits 0 and 1 mark a new or continued game, 4 a CPU game and 8 a two-player game,
    /// followed by kifu input, board edit and replay. The modes from TESUJI to TUME each add a bit
    /// of their own to the CPU bit 4, and the composite values below add NEW or CONT.
    /// </summary>
    public enum GAME_MODE
    {
        GAME_MODE_NONE =0,
        GAME_MODE_NEW = 1,
        GAME_MODE_CONT = 2,
        GAME_MODE_CPU = 4,	//IS_CPU_GAME
        GAME_MODE_2P = 8,	//IS_2P_GAME
        MODE_KIFU_INPUT = 16,
        MODE_BOARD_EDIT = 32,
        MODE_KIFU_REPLAY = 64,
        GAME_MODE_TESUJI = 4 + 1024,
        GAME_MODE_RATING = 4 + 2048,
        GAME_MODE_PAIR = 4 + 4096,
        GAME_MODE_DOJO = 4 + 8192,
        GAME_MODE_ROOM = 4 + 16384,
        GAME_MODE_TUME = 4 + 32768,

        MODE_CPU_NEW = GAME_MODE_CPU | GAME_MODE_NEW,
        MODE_2P_NEW = GAME_MODE_2P | GAME_MODE_NEW,
        MODE_CPU_CONT = GAME_MODE_CPU | GAME_MODE_CONT,
        MODE_2P_CONT = GAME_MODE_2P | GAME_MODE_CONT,
        GAME_MODE_PAIR_NEW = GAME_MODE_PAIR | GAME_MODE_NEW,
        GAME_MODE_PAIR_CONT = GAME_MODE_PAIR | GAME_MODE_CONT,
        GAME_MODE_DOJO_NEW = GAME_MODE_DOJO | GAME_MODE_NEW,
        GAME_MODE_DOJO_CONT = GAME_MODE_DOJO | GAME_MODE_CONT,
        GAME_MODE_RATING_NEW = GAME_MODE_RATING | GAME_MODE_NEW,
        GAME_MODE_RATING_CONT = GAME_MODE_RATING | GAME_MODE_CONT
    }

    public static int g_nPlayerMode = 0;

    public static int g_nKeyMode = 0;

    /// <summary>
    /// These helpers return the masked bits rather than a bool, so a nonzero result means the bit
    /// is set.
    /// </summary>
    public static int IS_CPU_GAME(int a)
    {
        return a & (int)GAME_MODE.GAME_MODE_CPU;
    }

    public static int IS_2P_GAME(int a)
    {
        return a & (int)GAME_MODE.GAME_MODE_2P;
    }

    public static int IS_NEW_GAME(int a)
    {
        return a & (int)GAME_MODE.GAME_MODE_NEW;
    }

    public static int IS_CONT_GAME(int a)
    {
        return a & (int)GAME_MODE.GAME_MODE_CONT;
    }

    public static int IS_PAIR(int a)
    {
        return a & (int)GAME_MODE.GAME_MODE_PAIR;
    }

    public static int IS_DOJO(int a)
    {
        return a & (int)GAME_MODE.GAME_MODE_DOJO;
    }

    /// <summary>
    /// Starts as None, so IsSingleController and IsVSController both return false until it is
    /// assigned.
    /// </summary>
    public static Applet_MODE applet_Mode = Applet_MODE.None;

    public static bool IsSingleController()
    {
        return (applet_Mode == Applet_MODE.One_Mode);
    }

    public static bool IsVSController()
    {
        return (applet_Mode == Applet_MODE.Two_Mode);
    }

    public static bool enable2PApplet = true;
    
    public static void Enable2PApplet(bool enable)
    {
        enable2PApplet = enable;
    }

    public static bool IsEnabled2PApplet()
    {
        return enable2PApplet;
    }
    
    public static void CheckController1(bool bMustShowController = false)
    {

    }

    public static bool CheckController2()
    {
         return true;
    }

    public static void CheckUser()
    {

    }

    public static bool IsExistUserData()
    {
        if (ShogiSaveData.g_shogiSaveData.CheckSysData())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tests only bit 4, which the tesuji, rating, pair, dojo, room and tume modes also carry, so
    /// it is true for all of them.
    /// </summary>
    public static bool IsCpuGame()
    {
        if (((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.GAME_MODE_CPU) > 0)
            return true;
        else
            return false;
    }

    public static bool Is2PGame()
    {
        if (((int)(g_userInfo.GetGameMode()) & (int)GAME_MODE.GAME_MODE_2P) > 0)
            return true;
        else
            return false;
    }

    public static bool IsNewGame()
    {
        if (((int)g_userInfo.GetGameMode() & (int)Global.GAME_MODE.GAME_MODE_NEW) > 0)
            return true;
        else
            return false;
    }

    public static bool IsContinueGame()
    {
        if (((int)g_userInfo.GetGameMode() & (int)GAME_MODE.GAME_MODE_CONT) > 0)
            return true;
        else
            return false;
    }

    public static int GetPlayerMode()
    {
        return g_nPlayerMode;
    }

    public static bool IsKifuInput()
    {
        if (((int)g_userInfo.GetGameMode() & (int)GAME_MODE.MODE_KIFU_INPUT) > 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// GAME_MODE_RATING has two bits set (4 and 2048), so the test requires both, and a plain CPU
    /// game with only bit 4 fails it. The pair, dojo, school, tume and tesuji checks work the same
    /// way.
    /// </summary>
    public static bool IsRatingMode()
    {
        if ((g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_RATING) == GAME_MODE.GAME_MODE_RATING)
            return true;
        else
            return false;
    }

    public static bool IsPairMode()
    {
        if ((g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_PAIR) == GAME_MODE.GAME_MODE_PAIR)
            return true;
        else
            return false;
    }

    public static bool IsDojoMode()
    {
        if ((g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_DOJO) == GAME_MODE.GAME_MODE_DOJO)
            return true;
        else
            return false;
    }

    public static bool IsSchoolMode()
    {
        if ((g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_ROOM) == GAME_MODE.GAME_MODE_ROOM)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Exact match against four values: plain CPU or 2P games, new or continued. Any extra bit
    /// makes it false, as in GAME_MODE_DOJO_NEW (8197).
    /// </summary>
    public static bool IsGeneralMode()
    {
        if (Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_CPU_NEW ||
            Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_CPU_CONT ||
            Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_2P_NEW ||
            Global.g_userInfo.GetGameMode() == Global.GAME_MODE.MODE_2P_CONT)
        { 
            return true;
        }

        return false;
        
    }

    public static bool IsTumeMode()
    {
        if ((g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_TUME) == GAME_MODE.GAME_MODE_TUME)
            return true;
        else
            return false;
    }

    public static bool IsTesujiMode()
    {
        if ((g_userInfo.GetGameMode() & GAME_MODE.GAME_MODE_TESUJI) == GAME_MODE.GAME_MODE_TESUJI)
            return true;
        else
            return false;
    }

    public static int GetKeyMode()
    {
        return g_nKeyMode;
    }
    public static void SetKeyMode(int mode)
    {
        g_nKeyMode = mode;
    }

    private static int g_nSchoolItemNo = 0;
    /// <summary>
    /// Starts at -1 until SetSchoolQuizIndex stores an index.
    /// </summary>
    private static int g_SchoolQuizIndex = -1;
    public static int GetSchoolItemNo()
    {
        return g_nSchoolItemNo;
    }

    public static void SetSchoolItemNo(int nItemNo)
    {
        g_nSchoolItemNo = nItemNo;
    }

    public static int GetSchoolQuizIndex()
    {
        return g_SchoolQuizIndex;
    }

    public static void SetSchoolQuizIndex(int nIndex)
    {
        g_SchoolQuizIndex = nIndex;
    }

    private static int g_nKaokoiSenpoItemNo = 0;
    public static int GetKaokoiSenpoItemNo()
    {
        return g_nKaokoiSenpoItemNo;
    }

    public static void SetKaokoiSenpoItemNo(int nItemNo)
    {
        g_nKaokoiSenpoItemNo = nItemNo;
    }

    public static KIKI_MODE g_nKiKiMode = 0;

    public enum KIKI_MODE
    {
        KIKI_NONE,
        KIKI_1P2P,
        KIKI_1P,
        KIKI_2P,
        KIKI_MAX
    }

    /// <summary>
    /// Lists the first 18 StOptionSetInfo fields in their declaration order, from nBGM to
    /// nBoyomiSE; OP_MAX is the count.
    /// </summary>
    public enum OptionType
    {
        OP_BGM,
        OP_BGTYPE,
        OP_SEL_2MODE,
        OP_SHOWKIKI,
        OP_SHOWOTE1,
        OP_SHOWOTEDJ,
        OP_SHOWPOSITION,
        OP_KIFUSPEED,
        OP_SHOWMOVEABLE,
        OP_SHOWLASTMOVE,
        OP_KOMAANI,
        OP_KOMATYPE,
        OP_USEJOSEKI,
        OP_USERANDOM,
        OP_SHOWJOSEKI,
        OP_SHOWBADMOVE,
        OP_YOMI,
        OP_BOYOMISE,
        OP_MAX
    }
   

    /// <summary>
    /// Values 0 to 4 are the indexes that StRuleSetInfos.Update and getOption accept; RULESET_MAX
    /// is the count.
    /// </summary>
    public enum RULE_MODE
    {
        RULESET_CPU,
        RULESET_2P,
        RULESET_KIFU_INPUT,
        RULESET_DOJO,
        RULESET_PAIR,
        RULESET_MAX
    }; //update ruleset mode

    /// <summary>
    /// Same order as the nine StRuleSetInfo fields and the RULE_MAX entries; RULE_SETTING_COUNT is
    /// 9.
    /// </summary>
    public enum RuleSettingType
    {
        RULE_SETTING_LEVEL,		//レベル
        RULE_SETTING_PLAYER,	//先後
        RULE_SETTING_HANDI,
        RULE_SETTING_1P_HAVETIME,
        RULE_SETTING_1P_BOYOMI,
        RULE_SETTING_1P_TIMECOUNT,
        RULE_SETTING_2P_HAVETIME,
        RULE_SETTING_2P_BOYOMI,
        RULE_SETTING_2P_TIMECOUNT,
        RULE_SETTING_COUNT,
    }

    /// <summary>
    /// Each value is a single bit, so several castle shapes can be combined in one int; the
    /// trailing comments give each shape's Japanese name.
    /// </summary>
    public enum KAKOI_TYPE
    {
        SHAPE_KAKOI_NONE = 0,//なし
        SHAPE_KAKOI_MINO = 1,//美濃囲い
        SHAPE_KAKOI_ANAGUMA = 2,//穴熊
        SHAPE_KAKOI_IBISHAANAGUMA = 4,//居飛車穴熊
        SHAPE_KAKOI_GANGI = 8,//雁木
        SHAPE_KAKOI_TENSHUKAKU_MINO = 16,//天守閣美濃
        SHAPE_KAKOI_YAGURA = 32,//矢倉
        SHAPE_KAKOI_FUNAGAKOI = 64//船囲い
    }

    /// <summary>
    /// Single-bit values like KAKOI_TYPE, so several strategies can be combined with OR in one int.
    /// </summary>
    public enum SENPO_TYPE
    {
        SHAPE_SENPO_NONE = 0,//なし
        SHAPE_SENPO_NAKABISHA = 1,//中飛車
        SHAPE_SENPO_SANGEN = 2,//三間飛車
        SHAPE_SENPO_SHIKEN = 4,//四間飛車
        SHAPE_SENPO_MUKAIBISHA = 8,//向かい飛車
        SHAPE_SENPO_CHOSOKU_SANNANAGIN = 16,//超速３七銀
        SHAPE_SENPO_BOUGIN = 32,//棒銀
        SHAPE_SENPO_AIGAKARI = 64,//相懸かり
        SHAPE_SENPO_YOKOFUTORI = 128//横歩取り
    }
};
