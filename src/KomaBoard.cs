/*
 * Each instance is one pressable cell, either on the board or in an Up or Down slot row,
 * identified by a vIndex built from its GameObject name. The static komas array caches every
 * instance; getObject searches it, and UpdateAllBoard redraws each cell. Draw reads a piece code
 * or held count from the GameExtern.ShogiDXLib arrays and picks a texture from
 * GameRes.g_GameRes.imgpKoma. For slots, Draw also sets the count digit image and enables the
 * collider only when the count is at least one. Presses are forwarded to
 * Game.GameEngine.TouchKomaBoard.
 */
using UnityEngine;

public class KomaBoard : MonoBehaviour
{
    /// <summary>
    /// Board cells read their code from koma_Board; Up and Down cells show a count from koma_nUpDai
    /// or koma_nDownDai.
    /// </summary>
    public enum KomaBoardType
    {
        Board,
        Up,
        Down
    }

    private static KomaBoard[] s_komas;
    public KomaBoard.KomaBoardType KomaType;
    /// <summary>
    /// Stays -1 until Awake overwrites it from the object's name.
    /// </summary>
    public int vIndex = -1;
    private bool onSelectClicekd;

    /// <summary>
    /// Destroyed Unity objects compare equal to null, so testing element 0 detects a stale cache;
    /// FindObjectsOfType returns only active instances.
    /// </summary>
    public static KomaBoard[] komas
    {
        get
        {
            // Filled on first use, and again once the scene that held them is gone.
            if (KomaBoard.s_komas == null || KomaBoard.s_komas.Length == 0 || KomaBoard.s_komas[0] == null)
                KomaBoard.s_komas = Object.FindObjectsOfType<KomaBoard>();
            return KomaBoard.s_komas;
        }
    }

    /// <summary>
    /// Returns the first cell in komas order that passes any test, or null. With vindex 0xff, a
    /// Down cell matches when its vIndex equals nSrcKind, and an Up cell matches when vIndex / 16
    /// equals nSrcKind - 128; for example, 130 finds the Up cell with vIndex 32. Any cell also
    /// matches when its vIndex equals vindex.
    /// </summary>
    public static KomaBoard getObject(int vindex, int nSrcKind = -1)
    {
        for (int index = 0; index < KomaBoard.komas.Length; ++index)
        {
            if (vindex == 0xff && KomaBoard.komas[index].vIndex == nSrcKind && KomaBoard.komas[index].KomaType == KomaBoardType.Down)
                return KomaBoard.komas[index];
            if (vindex == 0xff && KomaBoard.komas[index].vIndex / 16 == nSrcKind - 128 && KomaBoard.komas[index].KomaType == KomaBoardType.Up)
                return KomaBoard.komas[index];
            if (KomaBoard.komas[index].vIndex == vindex)
                return KomaBoard.komas[index];
        }
        return null;
    }

    public static void UpdateAllBoard()
    {
        // Redraws every cached cell from the current engine state.
        for (int index = 0; index < KomaBoard.komas.Length; ++index)
            KomaBoard.komas[index].Draw();
    }

    private void Awake()
    {
        Vector2 vPos = this.vPos;
        // Board digits give y*16+x, so y 3 and x 5 give 53. Up slot n gets n*16 and Down slot n
        // gets n, which Index later undoes. Doing this in Awake sets vIndex before any Start runs.
        this.vIndex = (int)vPos.y * 16 + (int)vPos.x;
    }

    private void Start()
    {
        // onPress fires on both press and release; only the press (state true) reaches the engine.
        UIEventListener.Get(this.gameObject).onPress += (go, state) =>
        {
            if (!state)
                return;
            Game.GameEngine.TouchKomaBoard(this.gameObject);
        };
    }

    public byte Koma
    {
        get
        {
            // For Up and Down cells the value is the slot number itself, not an array lookup, so
            // Kind, isNaru and isKilled act on that number.
            if (this.KomaType == KomaBoardType.Board)
                return (byte)GameExtern.ShogiDXLib.koma_Board[this.Index];
            if (this.KomaType == KomaBoardType.Up || this.KomaType == KomaBoardType.Down)
                return (byte)this.Index;
            return 0;
        }
    }

    public int Index
    {
        get
        {
            // Examples: an Up cell with vIndex 48 gives 3, and a Down cell with vIndex 5 gives 5.
            if (this.KomaType == KomaBoardType.Board)
                return this.vIndex;
            if (this.KomaType == KomaBoardType.Up)
                return this.vIndex >> 4;
            if (this.KomaType == KomaBoardType.Down)
                return this.vIndex & 0xf;
            return 0;
        }
    }

    public Vector2 vPos
    {
        get
        {
            // Board names must hold digits at positions 2 (y) and 3 (x); Up and Down names carry
            // the number from position 3 to the end. A non-digit makes int.Parse throw
            // FormatException.
            if (this.KomaType == KomaBoardType.Board)
                return new Vector2(int.Parse(this.name.Substring(3, 1)), int.Parse(this.name.Substring(2, 1)));
            if (this.KomaType == KomaBoardType.Up)
                return new Vector2(0.0f, int.Parse(this.name.Substring(3)));
            return new Vector2(int.Parse(this.name.Substring(3)), 0.0f);
        }
    }

    public int nUpDai
    {
        get
        {
            // Indexed by this cell's Index, so it is meaningful for Up cells only; nDownDai is the
            // Down counterpart.
            return GameExtern.ShogiDXLib.koma_nUpDai[this.Index];
        }
    }

    public int nDownDai
    {
        get
        {
            return GameExtern.ShogiDXLib.koma_nDownDai[this.Index];
        }
    }

    public void Draw()
    {
        Vector2 vPos = this.vPos;
        int upCount = 0;
        int downCount = 0;
        if (this.KomaType == KomaBoardType.Up)
            upCount = this.nUpDai;
        else if (this.KomaType == KomaBoardType.Down)
            downCount = this.nDownDai;
        // While a piece is picked from this cell, a board cell is drawn empty, and a slot's count
        // is reduced by one, e.g. 3 held gives 2.
        if (Game.GameEngine.m_bPick != 0 && Game.GameEngine.m_ptSource != null && Game.GameEngine.m_ptSource.vPos.Equals(vPos))
        {
            if (this.KomaType == KomaBoardType.Board)
            {
                this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                return;
            }
            if (this.KomaType == KomaBoardType.Up)
                upCount = this.nUpDai - 1;
            else if (this.KomaType == KomaBoardType.Down)
                downCount = this.nDownDai - 1;
        }
        int index = this.Index;
        if (this.KomaType == KomaBoardType.Board)
        {
            int koma = Koma;
            if (koma < 1)
            {
                this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                return;
            }
            // Codes above 15 use row 1 of imgpKoma, others row 0; the slot is the low four bits,
            // e.g. 137 gives row 1, slot 9.
            int mode = koma > 15 ? 1 : 0;
            int imageSlot;
            // Code 8 when not rotated, or 136 when rotated, uses the extra slot 16 instead of 8.
            if (koma == 8 && GameExtern.ShogiDXLib.DoSS_IsRotated() == 0)
                imageSlot = 16;
            else if (koma == 136 && GameExtern.ShogiDXLib.DoSS_IsRotated() != 0)
                imageSlot = 16;
            else
                imageSlot = koma & 15;
            // When cr_Root is active, texture set 5 overrides nKomaType.
            if (GameRes.g_GameRes.cr_Root.activeSelf)
            {
                this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[5, mode, imageSlot];
                return;
            }
            // In these modes slots 8 and 16 are swapped, reversing the choice made above.
            if ((GameRes.g_GameRes.tr_Root.activeSelf && Global.IsTumeMode()) || (GameRes.g_GameRes.ts_Root.activeSelf && Global.IsTesujiMode()))
            {
                if (imageSlot == 8)
                {
                    this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, mode, 16];
                    return;
                }
                if (imageSlot == 16)
                {
                    this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, mode, 8];
                    return;
                }
            }
            this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, mode, imageSlot];
        }
        else if (this.KomaType == KomaBoardType.Up)
        {
            // With none held, the slot is blank and its collider is disabled so it cannot be
            // pressed.
            if (upCount < 1)
            {
                this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                this.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                this.GetComponent<BoxCollider>().enabled = true;
                if (GameRes.g_GameRes.cr_Root.activeSelf)
                    this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[5, 1, index];
                else
                    this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, 1, index];
            }
            // The count image appears only from 2 up and is padded to two digits: 3 loads
            // I1_komaNum_1_03, and 12 loads I1_komaNum_1_12.
            if (upCount < 2)
            {
                GameRes.g_GameRes.upDaiNum[index].GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            else
            {
                string countStr = upCount < 10 ? "0" + upCount : upCount.ToString();
                GameRes.g_GameRes.upDaiNum[index].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_komaNum_1_" + countStr);
            }
        }
        else
        {
            if (this.KomaType != KomaBoardType.Down)
                return;
            // Mirrors the Up branch, using row 0 and the downDaiNum images.
            if (downCount < 1)
            {
                this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
                this.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                this.GetComponent<BoxCollider>().enabled = true;
                if (GameRes.g_GameRes.cr_Root.activeSelf)
                    this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[5, 0, index];
                else
                    this.GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgpKoma[Game.GameEngine.m_boardOption.nKomaType, 0, index];
            }
            if (downCount < 2)
            {
                GameRes.g_GameRes.downDaiNum[index].GetComponent<UITexture>().mainTexture = GameRes.g_GameRes.imgTrans;
            }
            else
            {
                string countStr = downCount < 10 ? "0" + downCount : downCount.ToString();
                GameRes.g_GameRes.downDaiNum[index].GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("UI/I1/I1_komaNum_1_" + countStr);
            }
        }
    }

    public byte Kind
    {
        get
        {
            // Strips 128 and then 8: 137 becomes 9 and then 1, while 5 stays 5.
            byte koma = this.Koma;
            if (koma > 128)
                koma -= 128;
            if (koma > 8)
                koma -= 8;
            return koma;
        }
    }

    public bool isNaru
    {
        get
        {
            // After 128 is removed, values above 8 give true, e.g. 137 gives 9, which is true.
            byte koma = this.Koma;
            if (koma > 128)
                koma -= 128;
            return koma > 8;
        }
    }

    public bool isKilled
    {
        get
        {
            // For Up and Down cells this is true only for slot 0, since Koma is their index.
            return Koma == 0;
        }
    }
}
