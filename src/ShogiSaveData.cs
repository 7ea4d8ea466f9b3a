/*
 * Saves and loads user data as two files. System settings go through SwitchIO slot 8 with a
 * checksum, and the three paused-game records go to UserSaveKifu.dat through BinaryFormatter.
 * Saving copies the Global setting objects into GameEngine.m_sysData and converts each pause
 * record into its serializable _FOR_WIN mirror; loading reverses both steps. A binder limits which
 * types deserialization may create. LoadSysData relies on the success flag of the cached slot 8
 * object, so a read such as CheckAllUserData has to come before it.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Game;

public class ShogiSaveData : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so other code reaches the instance that woke most recently.
    /// </summary>
    public static ShogiSaveData	g_shogiSaveData;
    int							m_nLastError;
    int							m_nSlotId;

    /*
     *  Unityの関数
     */
    void Awake () {
        g_shogiSaveData = this;
    }

    void Start () {
        m_nSlotId = -1;
    }

    /*
     *	初期化
     */
    public void Initialize() {
        m_nLastError = 0;
    }

    /*
     *	指定スロットの棋譜データをチェック.
     */
    public bool IsExistKifuData(int slotNo) {
        // With the flag set to true, GetSlot creates and registers the slot object on first use.
        SwitchIO io = SwitchIO.GetSlot(slotNo, true);
        if (io == null) return false;

        // The bytes are discarded and only the success flag counts. It is true when the slot file
        // exists and its stored MD5 matches.
        io.ReadBytes();
        if (io.isOperateSuccess == false) return false;

        return true;
    }

    //ユーザデータ削除
    public bool DeleteUserData() {
        return false;
    }

    int GetLastError() {
        return m_nLastError;
    }

    /*
     * その他
     */
    //ユーザー情報を保存
    public void SaveAllUserData() {
        SaveSysData();//システム設定ファイルを保存
    }

    //ユーザー情報を初期化
    public void InitAllUserData() {
        // Everything is reset before saving. SaveSysData then copies the Global objects back into
        // m_sysData, so the stored file ends up holding the defaults.
        GameEngine.m_sysData.Reset();
        Global.g_optionSetInfo.Reset();
        Global.g_ruleSetInfo.Reset();
        Global.g_userInfo.Reset();
        Global.g_ratingInfo.Reset();
        
        SaveAllUserData();
    }

    //ユーザー情報が保存されているかチェック
    public bool CheckAllUserData() {
        return CheckSysData();//システム設定ファイルがセーブされているかチャック
    }

    //ユーザー情報を読み込み
    public void LoadAllUserData() {
        LoadSysData();//システム設定ファイルを読み込み
    }

    public void SaveSysData() {
        // The Global settings are copied in first, so that GetBytes below serializes the current
        // values.
        GameEngine.m_sysData.m_option = Global.g_optionSetInfo;
        GameEngine.m_sysData.m_InfoRule = Global.g_ruleSetInfo;
        GameEngine.m_sysData.m_infoRating = Global.g_ratingInfo;
        GameEngine.m_sysData.m_infoUser = Global.g_userInfo;
        bool b = false;
        // Write deletes any existing file itself, then overwrites the last 32 bytes of the
        // GetBytes array with an MD5 of the bytes before them, so that array must end with room
        // for the checksum. b tells whether the write succeeded.
        SwitchIO.GetSlot( 8, true ).Delete();
        SwitchIO.GetSlot( 8, true ).Write( GameEngine.m_sysData.GetBytes(), ref b );
        Debug.Log( "SaveSysData result : " + b.ToString() );


        // The pause records are stored outside the slot files, in the data folder. File.Create
        // creates the file or empties an existing one.
        string file_str_kifu = Application.dataPath + "/" + "UserSaveKifu.dat";
        FileStream fs;
        if (System.IO.File.Exists(file_str_kifu)) {
            fs = System.IO.File.Create(file_str_kifu);
        }
        else {
            fs = System.IO.File.Create(file_str_kifu);
        }

        // The array always holds three records, each built fresh; a record whose m_rule is null is
        // saved as the newly constructed default. The loop writes straight into each new record's
        // m_rule and m_kifuData, so its constructor has to create them.
        GameEngine.GAME_PAUSE_DATA_FOR_WIN[] pauseDataWin = new GameEngine.GAME_PAUSE_DATA_FOR_WIN[3];
        for (int s = 0; s < 3; s++) {
            pauseDataWin[s] = new GameEngine.GAME_PAUSE_DATA_FOR_WIN();
            if (GameEngine.m_sysData.m_kifuPause[s].m_rule != null) {
                pauseDataWin[s].m_rule.nCpuLevel = GameEngine.m_sysData.m_kifuPause[s].m_rule.nCpuLevel;
                pauseDataWin[s].m_rule.nFirstPlayer = GameEngine.m_sysData.m_kifuPause[s].m_rule.nFirstPlayer;
                pauseDataWin[s].m_rule.nTeaihatsu = GameEngine.m_sysData.m_kifuPause[s].m_rule.nTeaihatsu;
                pauseDataWin[s].m_rule.n1PHaveTime = GameEngine.m_sysData.m_kifuPause[s].m_rule.n1PHaveTime;
                pauseDataWin[s].m_rule.n1PBoyomi = GameEngine.m_sysData.m_kifuPause[s].m_rule.n1PBoyomi;
                pauseDataWin[s].m_rule.n1PTimeCount = GameEngine.m_sysData.m_kifuPause[s].m_rule.n1PTimeCount;
                pauseDataWin[s].m_rule.n2PHaveTime = GameEngine.m_sysData.m_kifuPause[s].m_rule.n2PHaveTime;
                pauseDataWin[s].m_rule.n2PBoyomi = GameEngine.m_sysData.m_kifuPause[s].m_rule.n2PBoyomi;
                pauseDataWin[s].m_rule.n2PTimeCount = GameEngine.m_sysData.m_kifuPause[s].m_rule.n2PTimeCount;

                pauseDataWin[s].m_gameMode = GameEngine.m_sysData.m_kifuPause[s].m_gameMode;
                pauseDataWin[s].m_furikomaResult = GameEngine.m_sysData.m_kifuPause[s].m_furikomaResult;

                pauseDataWin[s].m_kifuData.dwCheckSum = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.dwCheckSum;
                pauseDataWin[s].m_kifuData.byDifficulty = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byDifficulty;
                pauseDataWin[s].m_kifuData.byDiverCount = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byDiverCount;
                pauseDataWin[s].m_kifuData.chUpPlayer = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpPlayer;
                pauseDataWin[s].m_kifuData.chDownPlayer = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownPlayer;
                pauseDataWin[s].m_kifuData.byIniBoardX2 = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniBoardX2;
                pauseDataWin[s].m_kifuData.byIniUpDai = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniUpDai;
                pauseDataWin[s].m_kifuData.byIniDownDai = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniDownDai;
                pauseDataWin[s].m_kifuData.byIniTurn = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniTurn;
                pauseDataWin[s].m_kifuData.chUpLevel = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpLevel;
                pauseDataWin[s].m_kifuData.chDownLevel = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownLevel;
                pauseDataWin[s].m_kifuData.chTeai = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chTeai;
                pauseDataWin[s].m_kifuData.chUpTime = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpTime;
                pauseDataWin[s].m_kifuData.chDownTime = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownTime;
                pauseDataWin[s].m_kifuData.chUpByoyomi = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpByoyomi;
                pauseDataWin[s].m_kifuData.chDownByoyomi = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownByoyomi;
                pauseDataWin[s].m_kifuData.chUpKouryo = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpKouryo;
                pauseDataWin[s].m_kifuData.chDownKouryo = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownKouryo;
                pauseDataWin[s].m_kifuData.byUnUsed = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byUnUsed;
                pauseDataWin[s].m_kifuData.nMoves = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.nMoves;
                // All 410 move entries are copied for each record, whatever nMoves says. Null
                // entries on either side are filled with new objects first, which also changes the
                // live m_sysData.
                for (int i = 0; i < 410; i++) {
                    if (pauseDataWin[s].m_kifuData.moveData[i] == null) {
                        pauseDataWin[s].m_kifuData.moveData[i] = new GameEngine.MOVE_DATA_FOR_WIN();
                    }
                    if (GameEngine.m_sysData.m_kifuPause[s].m_kifuData.moveData[i] == null) {
                        GameEngine.m_sysData.m_kifuPause[s].m_kifuData.moveData[i] = new GameEngine.MOVE_DATA();
                    }
                    // Only the data field of each move is carried over.
                    pauseDataWin[s].m_kifuData.moveData[i].data = GameEngine.m_sysData.m_kifuPause[s].m_kifuData.moveData[i].data;
                }
            }
        }

        // The array is written as one object; LoadSysData casts the result back to the same array
        // type.
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(fs, pauseDataWin);
        fs.Close();
    }


    /// <summary>
    /// Each call reads the slot file again, and the read leaves its outcome in isOperateSuccess on
    /// the cached slot 8 object for later checks.
    /// </summary>
    public bool CheckSysData() {
        SwitchIO slot = SwitchIO.GetSlot( 8, true );
        slot.ReadBytes();
        return slot.isOperateSuccess;
    }

    public void LoadSysData() {
        // This flag reflects only the last read or write on the slot 8 object. A newly created
        // object starts at false, which leads to the reset branch.
        if (SwitchIO.GetSlot(8, true).isOperateSuccess) {
            // The Globals are pointed at m_sysData's members before Load runs below.
            Global.g_optionSetInfo = GameEngine.m_sysData.m_option;
            Global.g_ruleSetInfo = GameEngine.m_sysData.m_InfoRule;
            Global.g_ratingInfo = GameEngine.m_sysData.m_infoRating;
            Global.g_userInfo = GameEngine.m_sysData.m_infoUser;
            // Another read confirms the file and checksum before Load receives a fresh copy of the
            // bytes.
            if ( CheckSysData() ) {
                Debug.Log( "===>>> LoadSysData <<<===" );
                // Load receives the whole array, including the trailing checksum area.
                GameEngine.m_sysData.Load( SwitchIO.GetSlot( 8, true ).ReadBytes() );
            }

            string file_str_kifu = Application.dataPath + "/" + "UserSaveKifu.dat";
            FileStream fs;
            // Without the pause file the method stops here; the settings already loaded are kept
            // and the pause records are left as they were.
            if (System.IO.File.Exists(file_str_kifu)) {
                fs = System.IO.File.OpenRead(file_str_kifu);
            }
            else {
                Debug.LogError("File not found");
                return;
            }

            BinaryFormatter bf = new BinaryFormatter();
            // The binder checks each type named in the stream before it is created.
            bf.Binder = new PauseDataBinder();
            GameEngine.GAME_PAUSE_DATA_FOR_WIN[] pauseDataWin = new GameEngine.GAME_PAUSE_DATA_FOR_WIN[3];
            // The cast requires the stream to hold a GAME_PAUSE_DATA_FOR_WIN array, which replaces
            // the array allocated just above.
            pauseDataWin = (GameEngine.GAME_PAUSE_DATA_FOR_WIN[])bf.Deserialize(fs);

            // Each of the three records is copied back, and m_rule or m_kifuData is created in
            // m_sysData when missing.
            for (int s = 0; s < 3; s++) {
                if (GameEngine.m_sysData.m_kifuPause[s].m_rule == null) {
                    GameEngine.m_sysData.m_kifuPause[s].m_rule = new Global.StRuleSetInfo();
                }
                if (GameEngine.m_sysData.m_kifuPause[s].m_kifuData == null) {
                    GameEngine.m_sysData.m_kifuPause[s].m_kifuData = new GameEngine.KIFU_PAUSE_DATA();
                }

                GameEngine.m_sysData.m_kifuPause[s].m_rule.nCpuLevel = pauseDataWin[s].m_rule.nCpuLevel;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.nFirstPlayer = pauseDataWin[s].m_rule.nFirstPlayer;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.nTeaihatsu = pauseDataWin[s].m_rule.nTeaihatsu;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.n1PHaveTime = pauseDataWin[s].m_rule.n1PHaveTime;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.n1PBoyomi = pauseDataWin[s].m_rule.n1PBoyomi;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.n1PTimeCount = pauseDataWin[s].m_rule.n1PTimeCount;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.n2PHaveTime = pauseDataWin[s].m_rule.n2PHaveTime;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.n2PBoyomi = pauseDataWin[s].m_rule.n2PBoyomi;
                GameEngine.m_sysData.m_kifuPause[s].m_rule.n2PTimeCount = pauseDataWin[s].m_rule.n2PTimeCount;

                GameEngine.m_sysData.m_kifuPause[s].m_gameMode = pauseDataWin[s].m_gameMode;
                GameEngine.m_sysData.m_kifuPause[s].m_furikomaResult = pauseDataWin[s].m_furikomaResult;

                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.dwCheckSum = pauseDataWin[s].m_kifuData.dwCheckSum;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byDifficulty = pauseDataWin[s].m_kifuData.byDifficulty;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byDiverCount = pauseDataWin[s].m_kifuData.byDiverCount;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpPlayer = pauseDataWin[s].m_kifuData.chUpPlayer;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownPlayer = pauseDataWin[s].m_kifuData.chDownPlayer;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniBoardX2 = pauseDataWin[s].m_kifuData.byIniBoardX2;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniUpDai = pauseDataWin[s].m_kifuData.byIniUpDai;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniDownDai = pauseDataWin[s].m_kifuData.byIniDownDai;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byIniTurn = pauseDataWin[s].m_kifuData.byIniTurn;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpLevel = pauseDataWin[s].m_kifuData.chUpLevel;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownLevel = pauseDataWin[s].m_kifuData.chDownLevel;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chTeai = pauseDataWin[s].m_kifuData.chTeai;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpTime = pauseDataWin[s].m_kifuData.chUpTime;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownTime = pauseDataWin[s].m_kifuData.chDownTime;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpByoyomi = pauseDataWin[s].m_kifuData.chUpByoyomi;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownByoyomi = pauseDataWin[s].m_kifuData.chDownByoyomi;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chUpKouryo = pauseDataWin[s].m_kifuData.chUpKouryo;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.chDownKouryo = pauseDataWin[s].m_kifuData.chDownKouryo;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.byUnUsed = pauseDataWin[s].m_kifuData.byUnUsed;
                GameEngine.m_sysData.m_kifuPause[s].m_kifuData.nMoves = pauseDataWin[s].m_kifuData.nMoves;
                for (int i = 0; i < 410; i++) {
                    if (GameEngine.m_sysData.m_kifuPause[s].m_kifuData.moveData[i] == null) {
                        GameEngine.m_sysData.m_kifuPause[s].m_kifuData.moveData[i] = new GameEngine.MOVE_DATA();
                    }
                    // The read records must also carry 410 move entries each, as SaveSysData
                    // writes them.
                    GameEngine.m_sysData.m_kifuPause[s].m_kifuData.moveData[i].data = pauseDataWin[s].m_kifuData.moveData[i].data;
                }
            }
            
            fs.Close();
        }
        else {
            // No successful slot 8 operation, so defaults are restored and the Globals are pointed
            // at the reset members.
            GameEngine.m_sysData.Reset();
            Global.g_optionSetInfo = GameEngine.m_sysData.m_option;
            Global.g_ruleSetInfo = GameEngine.m_sysData.m_InfoRule;
            Global.g_ratingInfo = GameEngine.m_sysData.m_infoRating;
            Global.g_userInfo = GameEngine.m_sysData.m_infoUser;
        }
    }

    public void SaveRatingInfo() {

    }

    public bool CheckRatingInfo() {
        return true;
    }

    public void LoadRatingInfo() {

    }

    //中断データに含まれる型だけを読み込みで許可する
    sealed class PauseDataBinder : SerializationBinder {
        /// <summary>
        /// Resolves each serialized type by its name and assembly, then strips array ranks, so
        /// Int32[][] is judged as Int32. The element type must come from the assembly that holds
        /// GameEngine, be primitive, or be string. A type that cannot be resolved, or fails this
        /// test, throws SerializationException and aborts Deserialize. For example,
        /// GAME_PAUSE_DATA_FOR_WIN[] resolves to a type nested in GameEngine and passes.
        /// </summary>
        public override Type BindToType( string assemblyName, string typeName ) {
            Type type = Type.GetType( typeName + ", " + assemblyName );
            Type elem = type;
            while ( elem != null && elem.IsArray ) {
                elem = elem.GetElementType();
            }
            if ( elem == null ||
                 !( elem.Assembly == typeof( GameEngine ).Assembly || elem.IsPrimitive || elem == typeof( string ) ) ) {
                throw new SerializationException( "Unexpected type in save data: " + typeName );
            }
            return type;
        }
    }
}
