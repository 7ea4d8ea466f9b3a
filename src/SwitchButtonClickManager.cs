/*
 * Stores per-key input state (None, Down, Hold, Up) in static dictionaries that other code writes
 * with SetKey and reads with GetKey or isKey. Global.applet_Mode is checked on every call:
 * one-player mode uses a single table, otherwise there is one table per pad. State written in one
 * mode is not seen in the other. Create adds a GameObject carrying this component when no instance
 * is registered, and Awake registers it. Start builds a keyboard-to-key-type map.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
///　Switch向けにボタンやキー入力をもらってきて値を返す
/// </summary>
public class SwitchButtonClickManager : MonoBehaviour {
    public enum InputKeyType
    {
        Right = 0,
        Down,
        Up,
        Left,

        A,
        B,
        X,
        Y,

        L,
        R,

        Start,
        Select,

        SL,//スライダー
        SR,
        ZL,
        ZR,

        //右室制御用ボタン
        PD_L_UP,
        PD_L_DOWN,
        PD_L_LEFT,
        PD_L_RIGHT,

        PD_R_UP,
        PD_R_DOWN,
        PD_R_LEFT,
        PD_R_RIGHT,
    }
    public enum KeyBoard
    { 
        /// <summary>
        /// none is -1, left is 0 and right is 1.
        /// </summary>
        none=-1,left,right
    }
    public enum KeyStats
    {
        None,
        Down,
        Hold,
        Up
    }
    /// <summary>
    /// Set in Awake. AddComponent on an active new GameObject runs Awake at once, so a second
    /// Create sees the instance and does nothing.
    /// </summary>
    static SwitchButtonClickManager me;
    static Dictionary<InputKeyType, KeyStats> keystatus = new Dictionary<InputKeyType, KeyStats>();
    /// <summary>
    /// Indexed by padNo; only 0 and 1 are valid, and any other value throws
    /// IndexOutOfRangeException in two-player mode.
    /// </summary>
    static Dictionary<InputKeyType, KeyStats>[] keystatus_Mode2 = new Dictionary<InputKeyType, KeyStats>[2]
    {
        new Dictionary<InputKeyType, KeyStats>(),
        new Dictionary<InputKeyType, KeyStats>()
    };
    Dictionary<KeyCode, InputKeyType> keyMap;
    public static void Create()
    {
        if (me == null)
        {
            GameObject obj = new GameObject("SwitchButtonClickManager", typeof(SwitchButtonClickManager));
        }
    }
    void Awake()
    {
        me = this;
    }

    /// <summary>
    /// A key never set returns None.
    /// </summary>
    public static KeyStats GetKey(InputKeyType key, int padNo = 0)
    {
        if(Global.applet_Mode == Global.Applet_MODE.One_Mode) { //一人プレイ
            if (keystatus.ContainsKey(key))
            {
                return keystatus[key];
            }
        }
        else {//二人プレイ
            if (keystatus_Mode2[padNo].ContainsKey(key))
                return keystatus_Mode2[padNo][key];
        }
        return KeyStats.None;
    }
    /// <summary>
    /// Inserts or overwrites, so repeated calls for the same key never throw.
    /// </summary>
    public static void SetKey(InputKeyType key, KeyStats stats, int padNo = 0)
    {
        if (Global.applet_Mode == Global.Applet_MODE.One_Mode)
        {
            if (!keystatus.ContainsKey(key))
            {
                keystatus.Add(key, stats);
            }
            else
            {
                keystatus[key] = stats;
            }
        }
        else {//二人プレイ
            if(!keystatus_Mode2[padNo].ContainsKey(key))
                keystatus_Mode2[padNo].Add(key, stats);
            else
                keystatus_Mode2[padNo][key] = stats;
        }
    }
    /// <summary>
    /// True only for Down or Hold; Up, None and absent keys all give false.
    /// </summary>
    public static bool isKey(InputKeyType key, int padNo = 0)
    {
        if(Global.applet_Mode == Global.Applet_MODE.One_Mode)
            return ((keystatus.ContainsKey(key)
                  && (keystatus[key] == KeyStats.Down || keystatus[key] == KeyStats.Hold)));
        else
            return ((keystatus_Mode2[padNo].ContainsKey(key)
                  && (keystatus_Mode2[padNo][key] == KeyStats.Down || keystatus_Mode2[padNo][key] == KeyStats.Hold)));
    }
    void Start()
    {
        keyMap = new Dictionary<KeyCode, InputKeyType>();
        keyMap.Add(KeyCode.UpArrow, InputKeyType.Up);
        keyMap.Add(KeyCode.DownArrow, InputKeyType.Down);
        keyMap.Add(KeyCode.LeftArrow, InputKeyType.Left);
        keyMap.Add(KeyCode.RightArrow, InputKeyType.Right);
        keyMap.Add(KeyCode.D, InputKeyType.A);
        keyMap.Add(KeyCode.S, InputKeyType.B);
        keyMap.Add(KeyCode.W, InputKeyType.X);
        keyMap.Add(KeyCode.A, InputKeyType.Y);
        keyMap.Add(KeyCode.Q, InputKeyType.L);
        keyMap.Add(KeyCode.E, InputKeyType.R);
        keyMap.Add(KeyCode.Z, InputKeyType.Start);
        keyMap.Add(KeyCode.C, InputKeyType.Select);
    }
    void Update()
    {
        CheckKey();
    }
    void CheckKey() {
    }
}
