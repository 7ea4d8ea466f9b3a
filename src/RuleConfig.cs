/*
 * Static tables for the rule settings screen: how many options each setting has, how tabs and
 * their groups map to setting ids, and the string tables for titles and option texts. The class
 * holds no behaviour or instance state.
 */
using UnityEngine;

public class RuleConfig : MonoBehaviour
{
    /// <summary>
    /// Equals RULE_MAX[0], the option count of RULE_SETTING_LEVEL, and the length of
    /// ruleSetContent_1.
    /// </summary>
    public const int MAX_CPU_LEVEL = 17;
    public const int MAX_DOJO_LEVEL = 2;
    public const int MAX_DOJO_CHARA = 8;

    public const int MAX_RATING_LIST = 9;

    /* Setting Item when Start Game */
    public static int[] RULE_MAX = new int[] { 17, 3, 8, 17, 7, 11, 18, 8, 12 };

	/// <summary>
	/// Indexes RULE_MAX. For example, RULE_SETTING_HANDI (2) has 8 options, and RULE_SETTING_COUNT
	/// (9) equals the length of RULE_MAX.
	/// </summary>
	public enum RULE_SET_PARAMS {
		RULE_SETTING_LEVEL = 0,
		RULE_SETTING_PLAYER,
		RULE_SETTING_HANDI,
		RULE_SETTING_1P_HAVETIME,
		RULE_SETTING_1P_BOYOMI,
		RULE_SETTING_1P_TIMECOUNT,
		RULE_SETTING_2P_HAVETIME,
		RULE_SETTING_2P_BOYOMI,
		RULE_SETTING_2P_TIMECOUNT,
		RULE_SETTING_COUNT,
	};

    /// <summary>
    /// Each value is the last option index of its 2P setting: 18 - 1 = 17, 8 - 1 = 7 and 12 - 1 =
    /// 11. Static initializers run in textual order, so RULE_MAX must stay declared above these
    /// fields or it would still be null here.
    /// </summary>
    public static int RULE_2P_SAME_HAVETIME = RULE_MAX[(int)RULE_SET_PARAMS.RULE_SETTING_2P_HAVETIME] - 1;
    public static int RULE_2P_SAME_BOYOMI = RULE_MAX[(int)RULE_SET_PARAMS.RULE_SETTING_2P_BOYOMI] - 1;
    public static int RULE_2P_SAME_TIMECOUNT = RULE_MAX[(int)RULE_SET_PARAMS.RULE_SETTING_2P_TIMECOUNT] - 1;

    /// <summary>
    /// For each of the four tabs, RULE_TAB_NUM gives how many groups it uses and
    /// RULE_TAB_ITEM_NUM[tab, group] gives how many entries each group holds. Tab 2 uses one group
    /// with one entry.
    /// </summary>
    public static readonly int[] RULE_TAB_NUM = new int[] { 3, 3, 1, 3 };
    public static readonly int[,] RULE_TAB_ITEM_NUM = new int[,] { { 3, 3, 3 }, { 2, 3, 3 }, { 1, 0, 0 }, { 2, 3, 3 } };

    /// <summary>
    /// Indexed [tab, group, slot] and holding RULE_SET_PARAMS values, with -1 for an unused slot.
    /// The non-negative entries in each group match RULE_TAB_ITEM_NUM; for example, tab 2 holds
    /// only id 2.
    /// </summary>
    public static int[,,] RULE_OPID_ARRAY = new int[,,] { { { 0, 1, 2 }, { 3, 4, 5 }, { 6, 7, 8 } },{ { 1, 2, -1 }, { 3, 4, 5 }, { 6, 7, 8 } }, { { 2, -1, -1 }, { -1, -1, -1 }, { -1, -1, -1 } }, { { 1, 2, -1 }, { 3, 4, 5 }, { 6, 7, 8 } } };

    /* Explain String */
     public static string[] ruleSetTitle_1 = { "D4_Set_Text_01_01", "D4_Set_Text_02_01", "D4_Set_Text_03_01", "D4_Set_Text_04_01", "D4_Set_Text_05_01", "D4_Set_Text_06_01", "D4_Set_Text_07_01", "D4_Set_Text_08_01", "D4_Set_Text_09_01", "D4_Set_Text_10_01" };
     /// <summary>
     /// Has the same length, ten, as ruleSetTitle_1, and the same first, third and last entries.
     /// </summary>
     public static string[] ruleSetTitle_2 = { "D4_Set_Text_01_01", "D4_Set_Text_02_02", "D4_Set_Text_03_01", "D4_Set_Text_04_02", "D4_Set_Text_05_02", "D4_Set_Text_06_02", "D4_Set_Text_07_02", "D4_Set_Text_08_02", "D4_Set_Text_09_02", "D4_Set_Text_10_01" };
     /// <summary>
     /// ruleSetContent_1, _3, _4, _5 and _6 have 17, 8, 17, 7 and 11 entries, equal to RULE_MAX at
     /// indexes 0, 2, 3, 4 and 5.
     /// </summary>
     public static string[] ruleSetContent_1 = { "D4_Param_Text_01_01", "D4_Param_Text_01_02", "D4_Param_Text_01_03", "D4_Param_Text_01_04", "D4_Param_Text_01_05", "D4_Param_Text_01_06", "D4_Param_Text_01_07", "D4_Param_Text_01_08", "D4_Param_Text_01_09", "D4_Param_Text_01_10", "D4_Param_Text_01_11", "D4_Param_Text_01_12", "D4_Param_Text_01_13", "D4_Param_Text_01_14", "D4_Param_Text_01_15", "D4_Param_Text_01_16", "D4_Param_Text_01_17" };
     public static string[] ruleSetContent_2 = { "D4_Param_Text_02_01", "D4_Param_Text_02_02", "D4_Param_Text_02_03", "D4_Param_Text_02_04", "D4_Param_Text_02_05" };
     public static string[] ruleSetContent_3 = { "D4_Param_Text_03_01", "D4_Param_Text_03_02", "D4_Param_Text_03_03", "D4_Param_Text_03_04", "D4_Param_Text_03_05", "D4_Param_Text_03_06", "D4_Param_Text_03_07", "D4_Param_Text_03_08" };
     public static string[] ruleSetContent_4 = { "D4_Param_Text_04_01", "D4_Param_Text_04_02", "D4_Param_Text_04_03", "D4_Param_Text_04_04", "D4_Param_Text_04_05", "D4_Param_Text_04_06", "D4_Param_Text_04_07", "D4_Param_Text_04_08", "D4_Param_Text_04_09", "D4_Param_Text_04_10", "D4_Param_Text_04_11", "D4_Param_Text_04_12", "D4_Param_Text_04_13", "D4_Param_Text_04_14", "D4_Param_Text_04_15", "D4_Param_Text_04_16", "D4_Param_Text_04_17" };
     public static string[] ruleSetContent_5 = { "D4_Param_Text_05_01", "D4_Param_Text_05_02", "D4_Param_Text_05_03", "D4_Param_Text_05_04", "D4_Param_Text_05_05", "D4_Param_Text_05_06", "D4_Param_Text_05_07" };
     public static string[] ruleSetContent_6 = { "D4_Param_Text_06_01", "D4_Param_Text_06_02", "D4_Param_Text_06_03", "D4_Param_Text_06_04", "D4_Param_Text_06_05", "D4_Param_Text_06_06", "D4_Param_Text_06_07", "D4_Param_Text_06_08","D4_Param_Text_06_09","D4_Param_Text_06_10","D4_Param_Text_06_11"};
     public static string[] ruleSetContent_7 = { "D4_Param_Text_07_01", "D4_Param_Text_07_02" };
     public static string[] ruleSetContent_8 = { "D4_Param_Text_08_01", "D4_Param_Text_08_02" };
}
