/*
 * Stores byte blocks per numbered slot as files under Application.dataPath, with an MD5 checksum
 * placed near the end of each file. A static dictionary keeps one object per slot. Reads and
 * writes go through the private readBytes/writeBytes pair, report their ResultType to any
 * event_result subscriber, and set isOperateSuccess or a ref flag. SwitchIOUtils supplies the
 * checksum helpers and converts structs to and from bytes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using UnityEngine;

public class SwitchIO {
    public enum ResultType {
        Success = 0,					/// 成功
        Error_No_Space,					/// セーブデータサイズが足りない
        Error_UserID_Invalid,			/// ユーザIDが取得できなかった
        Error_Mount_Fail,				/// セーブデータのマウントに失敗
        Error_CreateFile_AlreadyExists,	/// ファイル作成失敗（既に同名のファイルがあった)
        Error_OpenFile_Fail,			/// ファイルのオープンに失敗(存在しなかった、取得に失敗)
        Error_WriteFile_Fail,			/// データの書き込みに失敗
        Error_PathNotFound,				/// セーブデータがない
        Error_Read_Fail,				/// データの読み込みに失敗
        Error_CheckSum_of_SavedData,	/// セーブデータのCheckSumが不正
    }
    public delegate void event_Result( int slot, ResultType stats );
    static bool initflag = false;
    public static event_Result event_result;

    private const string	c_mountName = "GSShogiDX2";
    public bool				isOperateSuccess;
    public string			fileName = "";
    private int				slot = -1;
    private string			mountName { get { return c_mountName + slot.ToString(); } }
    private string			filePath;
    public static bool		isFullMemory = false; // Switch Only
    public static string	m_strUserNickName = ""; //Switch Only

    private static Dictionary<int, SwitchIO> saveSlots = new Dictionary<int, SwitchIO>();

    //コンストラクタ
    public SwitchIO( int slot ) {
        this.slot = slot;
        // Slot 8 maps to UserSave.dat, and any other slot n maps to Slot_n.dat, for example
        // Slot_5.dat.
        if ( slot == 8 ) fileName = "UserSave.dat";
        else fileName = "Slot_" + slot.ToString() + ".dat";
        // Registering replaces any earlier object for the same slot, so GetSlot returns the newest
        // one.
        if ( saveSlots.ContainsKey( slot ) ) saveSlots[slot] = this;
        else saveSlots.Add( slot, this );
        filePath = string.Format( "{0}:/{1}", mountName, fileName );
    }

    public static SwitchIO	GetSlot( int slot, bool newFlag = false ) {
        // Returns the cached object for the slot. A new one is built and registered only when
        // newFlag is true; otherwise an unknown slot gives null.
        if ( saveSlots.ContainsKey( slot ) ) return saveSlots[slot];
        if ( newFlag == true ) return new SwitchIO( slot );
        return null;
    }
    

    //更新処理
    public static void CheckUser() {												//Win: ロード・セーブ処理
        m_strUserNickName = "";
    }

    /// <summary>
    /// 利用可能ならば true を返す
    /// </summary>
    public static bool CheckSavedataSpaceEnough() {
        CheckUser();
        return isFullMemory == false;
    }

    /// <summary>
    /// 各プラットフォームのブロック読み込み関数を実行
    /// </summary>
    private ResultType readBytes( ref byte[] data ) {
        return readBytesWindow( ref data );
    }

    private ResultType writeBytes( byte[] data ) {
        return writeBytesWindow( data );
    }


    //========= private関数 =========

    private ResultType readBytesWindow( ref byte[] data ) {
        string filePath = Application.dataPath + "/" + fileName;
        ResultType ret = ResultType.Success;
        if ( !File.Exists( filePath ) ) {
            isOperateSuccess = false;
            return ResultType.Error_PathNotFound;
        }
        data = File.ReadAllBytes( filePath );
        //data check
        if ( !data.equalsEnd( data.getCheckMD5() ) ) {
            return ResultType.Error_CheckSum_of_SavedData;
        }

        return ret;
    }


    private ResultType writeBytesWindow( byte[] data ) {
        string filePath = Application.dataPath + "/" + fileName;
        ResultType ret = ResultType.Success;
        if ( File.Exists( filePath ) ) {
            File.Delete( filePath );
        }
        // copyEnd writes the checksum into the caller's own array, over bytes Length-32 to
        // Length-17, so callers must reserve trailing space and will see their array changed.
        data.copyEnd( data.getCheckMD5() );
        File.WriteAllBytes(filePath, data);
        return ret;
    }

    //========= public関数 =========
    public T Read<T>() where T : struct {
        byte[] data = ReadBytes();
        if ( data != null )
            return data._toStruct<T>();
        // A failed read yields a default-constructed T.
        return (T)( System.Activator.CreateInstance( typeof( T ) ) );
    }

    public byte[] ReadBytes() {
        // Passing the field by ref makes every parameterless read update isOperateSuccess.
        return ReadBytes( ref this.isOperateSuccess );
    }

    public byte[] ReadBytes( ref bool isSuccess ) {
        CheckUser();
        byte[] data = null;
        ResultType ret = readBytes( ref data );
        // Subscribers are told the result before the success flag is set.
        if ( event_result != null )
            event_result( slot, ret );
        // Only Success returns data; a checksum mismatch returns null, just as a missing file
        // does.
        if ( ret == ResultType.Success ) {
            isSuccess = true;
            return data;
        }
        isSuccess = false;
        return null;
    }

    /// <summary>
    /// 要書き込み
    /// </summary>
    public void Write<T>( T str ) where T : struct {
        Write( str._toBytes() );
    }

    /// <summary>
    /// 要書き込み
    /// </summary>
    public void Write( byte[] barr ) {
        ResultType ret = writeBytes( barr );
        Debug.Log( "SwitchIO Write : length=" + barr.Length.ToString() + ", result=" + ret.ToString() );
        if ( event_result != null )
            event_result( slot, ret );
    }

    /// <summary>
    /// 要書き込み
    /// </summary>
    public void Write( byte[] barr, ref bool isSuccess ) {
        ResultType ret = writeBytes( barr );
        // Unlike the single-argument Write, this overload reports success through isSuccess and
        // does not log.
        isSuccess = ( ret == ResultType.Success );
        if ( event_result != null )
            event_result( slot, ret );
    }

    /// <summary>
    /// 要書き込み
    /// </summary>
    public void Delete() {
        CheckUser();
    }
}

public static class SwitchIOUtils {
    static int m_nCheckSumLength = 32;

    /// <summary>
    /// Compares target with the bytes that start 32 from the end of data. Only target.Length bytes
    /// are checked, so a 16-byte MD5 leaves the last 16 bytes unchecked.
    /// </summary>
    public static bool	equalsEnd( this byte[] data, byte[] target ) {
        for ( int i = 0; i < target.Length; i++ ) {
            if ( data[data.Length - m_nCheckSumLength + i] != target[i] ) return false;
        }
        return true;
    }
    public static byte[]	getCheckMD5( this byte[] data, int count = -1, int offset = 0 ) {
        // By default the hash covers all but the last 32 bytes, starting at offset.
        if ( count < 0 ) count = data.Length - m_nCheckSumLength;
        using ( var md5 = MD5.Create() ) {
            return md5.ComputeHash( data, offset, count );
        }
    }
    public static void	copyEnd( this byte[] data, byte[] target ) {
        for ( int i = 0; i < target.Length; i++ ) {
            data[data.Length - m_nCheckSumLength + i] = target[i];
        }
    }

    public static T _toStruct<T>( this byte[] receiveData ) where T : struct {
        // The bytes are copied to unmanaged memory and marshalled as T, so the array should be at
        // least Marshal.SizeOf(T) bytes long.
        IntPtr tmpBuffer = Marshal.AllocHGlobal( receiveData.Length );
        Marshal.Copy( receiveData, 0, tmpBuffer, receiveData.Length );
        T str = (T)Marshal.PtrToStructure( tmpBuffer, typeof( T ) );
        Marshal.FreeHGlobal( tmpBuffer );
        return str;
    }

    public static byte[] _toBytes<T>( this T str ) where T : struct {
        // Marshals the struct into an unmanaged buffer of its marshalled size and copies that
        // buffer into a new array.
        int size = Marshal.SizeOf( str );
        byte[] data = new byte[size];
        IntPtr ptr = Marshal.AllocHGlobal( size );
        Marshal.StructureToPtr( str, ptr, true );
        Marshal.Copy( ptr, data, 0, size );
        Marshal.FreeHGlobal( ptr );
        return data;
    }
}
