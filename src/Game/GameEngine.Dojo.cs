/*
 * Picks the opening books for a dojo game and runs pair games, where the human can pass a turn to
 * the partner and each computer seat thinks at its own level. Both pair paths end in
 * Pair_StartThink, which sets that level for the side to move before the thinking thread starts.
 */
using GameExtern;

namespace Game
{
    /// <summary>
    /// 道場とペアの対局
    /// </summary>
    public partial class GameEngine
    {
        /// <summary>
        /// 道場キャラの定跡 (StreamingAssets/Contents からの相対名)。DojoCharTab.g_Senpou の二つの戦法から
        /// 一つを選び、その番号を返す。続きの対局は前回の番号 (nPrevRandID >= 0) を引き継ぐ
        /// </summary>
        public static int GetDojoJosekiName(int nLevel, int nChara, bool bSente, ref string szJosekiFile, ref string szJosekiFile2, ref int nJosekiID, ref int nJosekiID2, ref int nRand, int nPrevRandID)
        {
            int nRow = (nLevel == 0) ? 0 : 2;
            // Level 0 uses rows 0 and 1 of g_Senpou and other levels use rows 2 and 3. When the
            // second row for this character is empty, only one strategy exists, so nRand can only
            // be 0.
            int nCount = (DojoCharTab.g_Senpou[nRow + 1, nChara] != "") ? 2 : 1;
            // A previous index that is out of range, such as 1 when nCount is 1, falls back to
            // Random.Range, whose int upper bound is exclusive.
            nRand = (nPrevRandID >= 0 && nPrevRandID < nCount) ? nPrevRandID : UnityEngine.Random.Range(0, nCount);

            szJosekiFile = "data/joseki/jyoseki9_0_2.kcj";
            nJosekiID = 0;
            // For example, level 1, character 3, index 0 as gote gives dojo1_3_0_1.kcj.
            szJosekiFile2 = string.Format("data/joseki/dojo{0}_{1}_{2}_{3}.kcj", nLevel, nChara, nRand, bSente ? 0 : 1);
            nJosekiID2 = nChara;
            return nRand;
        }

        /// <summary>
        /// 人の手番をパスしてペアの相方に指させる
        /// </summary>
        public static void OnPairFriendThink_InMyTurn()
        {
            if (MM_GetPairTurn() != MM_PAIR_TURN.ID_PAIR_TURN_HUMAN)
            {
                return;
            }
            Pair_SetFace_Pass();
            Pair_StartThink(m_nPairFirend_Level);
        }

        /// <summary>
        /// ペア対局の手番: 相方と相手の二人 (COM1, COM2) はそれぞれの棋力で思考を始めて true、人の手番は false
        /// </summary>
        static bool Pair_ChangeTurn()
        {
            switch (MM_GetPairTurn())
            {
                case MM_PAIR_TURN.ID_PAIR_TURN_FRIEND:
                    Pair_StartThink(m_nPairFirend_Level);
                    return true;
                case MM_PAIR_TURN.ID_PAIR_TURN_COMl:
                    Pair_StartThink(m_nPairCom1_Level);
                    return true;
                case MM_PAIR_TURN.ID_PAIR_TURN_COM2:
                    Pair_StartThink(m_nPairCom2_Level);
                    return true;
            }
            return false;
        }

        static void Pair_StartThink(int nLevel)
        {
            PLAY_SETTING settings = new PLAY_SETTING();
            ShogiDXLib.DoSS_GetPlayInfo(settings);
            // Only the level for the side to move changes; the other side keeps the level the
            // engine reported.
            if (ShogiDXLib.DoSS_GetTurn() == SS_UP)
            {
                settings.nUpLevel = nLevel;
            }
            else
            {
                settings.nDownLevel = nLevel;
            }
            ShogiDXLib.DoSS_SetPlayInfo(settings, 0);
            StartComThink();
        }
    }
}
