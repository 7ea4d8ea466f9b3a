/*
 * Draws a move-by-move evaluation graph for a recorded shogi game, plus two selection markers: one
 * shows the chosen move on the graph and one shows its row in a nine-row move list. Enabling the
 * object picks the axis-label textures from the play setting and rebuilds the graph, and disabling
 * it removes the drawn dots and links. DrawGraph clears old children first, then CalcConstant sets
 * the horizontal spacing used for each dot's x. MoveCursor keeps currentGraphPos (selected move),
 * textPos (visible row 0 to 8) and indexPos (first listed move) in step, then redraws both
 * markers; DrawSelectedVerticalLine must run before DrawSelectedHorizontalLine because the latter
 * reads currentGraphPos.
 */
using UnityEngine;
using System;
using Game;
using GameExtern;
using static GameRes;

public class AnalysisGraph : MonoBehaviour
{
    /// <summary>
    /// Static reference set in Awake, so it points at the last instance to wake; other classes
    /// drive the graph through it.
    /// </summary>
    public static AnalysisGraph Instance;
    public GameObject dotLineTempObj;
    public GameObject graphDotLineParentObj;
    public GameObject selectHoriObj;
    public GameObject selectVertObj;
    public GameObject graphLine1;
    public GameObject graphLine2;
    public GameObject graphDotsObj;
    public GameObject dotPrefab;
    public GameObject linePrefab;
    /// <summary>
    /// First move shown in the move list, passed to GameRes.UpdateAnalysisKifuInfo.
    /// </summary>
    public int indexPos = 0;
    /// <summary>
    /// Index of the selected move, kept within 0 to m_nRealCount - 1 by MoveCursor.
    /// </summary>
    public int currentGraphPos = 0;
    /// <summary>
    /// Selected row within the visible list, clamped to 0..TEXTPOS_LAST by textPosIsCorrect.
    /// </summary>
    public int textPos = 0;
    /// <summary>
    /// Bottom row of the list; also the offset that keeps a forward-scrolling selection on that
    /// row.
    /// </summary>
    private int TEXTPOS_LAST = 8;
    /// <summary>
    /// Local y of the row highlight, indexed by row number.
    /// </summary>
    private int[] textPosArray = new int[] { 170, 125, 80, 36,-8, -51, -98, -141, -185, -229 };

    private int m_nMoveCount;
    private int m_nLineCount;
    private int m_nStepMove;
    /// <summary>
    /// Horizontal distance per move: 1200 divided by the axis span from CalcConstant, or 0 when
    /// there are fewer than two entries.
    /// </summary>
    private float m_fGapX;

    void Awake()
    {
        Instance = this;
        // Children are found by name and by child index 0 and 1, so the prefab's child order
        // matters.
        graphDotLineParentObj = transform.Find("GraphDotLine").gameObject;
        graphLine1 = transform.GetChild(0).gameObject;
        graphLine2 = transform.GetChild(1).gameObject;
    }

    void OnEnable()
    {
        // Labels are set before drawing so both change together each time the window is enabled.
        SetHirateTexture();
        DrawGraph();
    }

    void OnDisable()
    {
        DestroyGraph();
    }

    private void SetHirateTexture()
    {
        Game.GameEngine.PLAY_SETTING pSetting = new Game.GameEngine.PLAY_SETTING();
        GameExtern.ShogiDXLib.DoSS_GetPlayInfo(pSetting);
        // When nTeaiHatu equals SS_TEAIHATU_HIRATE, textures 01 and 02 are used; any other value
        // uses 04 and 03.
        if (pSetting.nTeaiHatu == Game.GameEngine.SS_TEAIHATU_HIRATE)
        {
            transform.Find("GraphText_1").gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_analysisText_01") as Texture;
            transform.Find("GraphText_2").gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_analysisText_02") as Texture;
        }
        else
        {
            transform.Find("GraphText_1").gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_analysisText_04") as Texture;
            transform.Find("GraphText_2").gameObject.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_analysisText_03") as Texture;
        }
    }

    /// <summary>
    /// Returns true when entry i holds one of seven result strings rather than a move; DrawGraph
    /// stops plotting at such an entry.
    /// </summary>
    bool IsResultString(int i)
    {
        string sz = Game.GameEngine.m_MoveArray[i].szMoves;
        if (sz.Equals(Game.GameEngine.IDS_TORYO) || sz.Equals(Game.GameEngine.IDS_TUMI)
            || sz.Equals(Game.GameEngine.IDS_TIMEOUT_MAKE) || sz.Equals(Game.GameEngine.IDS_BANCHIK_MAKE)
            || sz.Equals(Game.GameEngine.IDS_SENICHITE) || sz.Equals(Game.GameEngine.IDS_JISHOGI)
            || sz.Equals(Game.GameEngine.IDS_KIFUOVER_DRAW))
        {
            return true;
        }
        return false;
    }

    public void DrawGraph()
    {
        DestroyGraph();
        CalcConstant();
        int nVal = 0;
        GameObject prevObj = null;
        // Plots one dot per entry from index 0. It stops at the first result entry or entry with
        // nNotGraph set, so nothing after it is drawn.
        for (int i = 0; i < GameEngine.m_nRealCount; i++)
        {
            if (IsResultString(i) || GameEngine.m_MoveArray[i].nNotGraph != 0)
            {
                break;
            }

            nVal = GameEngine.m_MoveArray[i].nValue;
            // An entry whose value text is "--", once NUL padding is stripped, borrows the
            // previous entry's nValue, so its dot sits level with the one before. Entry 0 never
            // borrows.
            if (i > 0 && GameEngine.m_MoveArray[i].szValue.Replace("\0", string.Empty).Equals("--"))
            {
                nVal = GameEngine.m_MoveArray[i - 1].nValue;
            }

            // Integer division truncates toward zero before clamping to ±235; for example, 1250
            // gives 12 and -30000 gives -300, which becomes -235.
            int y = Mathf.Max(nVal / 100, -235);
            y = Mathf.Min(y, 235);
            // For example, with a gap of 20, dot 45 sits at x 900.
            Vector3 tpos = new Vector3(i * m_fGapX, y, 0.0f);
            GameObject obj = NGUITools.AddChild(graphDotsObj, dotPrefab);
            obj.transform.localPosition = tpos;

            // Each dot scales and colours itself through its WMG_Node and is named with its
            // 1-based move number.
            obj.AddComponent<WMG_Node>();
            obj.GetComponent<WMG_Node>().objectToScale = obj;
            obj.GetComponent<WMG_Node>().objectToColor = obj;
            obj.name = (i + 1).ToString();
            obj.SetActive(true);

            // Each dot after the first is linked to the previous dot.
            if (i > 0)
            {
                GameObject lineObj = NGUITools.AddChild(graphDotsObj, linePrefab);
                lineObj.GetComponent<WMG_Link>().fromNode = prevObj;
                lineObj.GetComponent<WMG_Link>().toNode = obj;
                byte r = 0xFF;
                byte g = 0x00;
                byte b = 0x00;
                lineObj.GetComponent<UISprite>().color = new Color32(r, g, b, 255);
                // Reposition is called after both endpoints are set so the link spans them.
                lineObj.GetComponent<WMG_Link>().Reposition();
                lineObj.name = "line" + (i + 1).ToString();
                lineObj.SetActive(true);
            }

            prevObj = obj;
        }
    }

    void DestroyGraph()
    {
        // The first two children of graphDotsObj are kept; only children from index 2 onward are
        // drawn dots and links.
        if (graphDotsObj.transform.childCount == 2)
        {
            return;
        }

        // Walks from the last child down to index 2, leaving the first two in place; with two or
        // fewer children the body never runs.
        for (int i = graphDotsObj.transform.childCount - 1; i >= 2; i--) // very imporant, last
        {
            Destroy(graphDotsObj.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Rounds the move count (m_nRealCount - 1) up to a bucket that becomes the axis span, then
    /// spreads 1200 units across it. For example, 46 entries give nMove 45, nLine 60, nStep 6 and a
    /// gap of 20. Counts above 400 keep a span of 400.
    /// </summary>
    public void CalcConstant()
    {
        // With zero or one entry there is nothing to span; a zero m_nLineCount makes
        // DrawSelectedVerticalLine hide its marker.
        if (GameEngine.m_nRealCount <= 1)
        {
            m_nMoveCount = 0;
            m_nLineCount = 0;
            m_nStepMove = 0;
            m_fGapX = 0.0f;
            return;
        }

        int nMove = GameEngine.m_nRealCount - 1;

        int nLine;
        int nStep;

        if (nMove <= 2)
        {
            nLine = 2;
            nStep = 1;
        }
        else if (nMove <= 4)
        {
            nLine = 4;
            nStep = 1;
        }
        else if (nMove <= 6)
        {
            nLine = 6;
            nStep = 6;
        }
        else if (nMove <= 10)
        {
            nLine = 10;
            nStep = 1;
        }
        else if (nMove <= 20)
        {
            nLine = 20;
            nStep = 2;
        }
        else if (nMove <= 60)
        {
            nLine = 60;
            nStep = 6;
        }
        else if (nMove <= 100)
        {
            nLine = 100;
            nStep = 10;
        }
        else if (nMove <= 150)
        {
            nLine = 150;
            nStep = 10;
        }
        else if (nMove <= 200)
        {
            nLine = 200;
            nStep = 20;
        }
        else if (nMove <= 300)
        {
            nLine = 300;
            nStep = 30;
        }
        else if (nMove <= 400)
        {
            nLine = 400;
            nStep = 40;
        }
        else
        {
            nLine = 400;
            nStep = 40;
        }

        m_nMoveCount = nMove;
        m_nLineCount = nLine;
        m_nStepMove = nStep;
        m_fGapX = 1200f / nLine;
    }

    /// <summary>
    /// Clears the guide lines, then places nDraw - 1 evenly spaced guides over 1200 units. Fewer
    /// than 10 entries give one guide at 600; otherwise nine guides sit at 120, 240 and so on up to
    /// 1080.
    /// </summary>
    public void DrawDotLine()
    {
        int nDraw = GameEngine.m_nRealCount < 10 ? 2 : 10;
        float fGap;

        for (int i = 0; i < graphDotLineParentObj.transform.childCount; i++)
        {
            Destroy(graphDotLineParentObj.transform.GetChild(i).gameObject);
        }

        fGap = 1200 / nDraw;
        for (int i = 1; i < nDraw; i++)
        {
            GameObject obj = NGUITools.AddChild(graphDotLineParentObj, dotLineTempObj);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = new Vector3(fGap * i, 0.0f);
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Stores pos as the selected move and maps it to x in -600..600, capped at m_nRealCount. For
    /// example, pos 30 on a span of 60 gives -600 + 600 = 0. The marker is hidden for a negative
    /// pos or an empty span.
    /// </summary>
    public void DrawSelectedVerticalLine(int pos)
    {
        currentGraphPos = pos;
        if (currentGraphPos < 0 || m_nLineCount == 0)
        {
            selectVertObj.SetActive(false);
            return;
        }

        selectVertObj.SetActive(true);
        int x = 0;
        GameExtern.ShogiDXLib.DoSS_GetStatus(ref x);

        selectVertObj.transform.localPosition = new Vector3((-600 + 1200 * ((float)Mathf.Min(currentGraphPos, GameEngine.m_nRealCount) / m_nLineCount)), 0);
    }

    /// <summary>
    /// isUp true steps back one move and false steps forward, clamped to 0..m_nRealCount - 1.
    /// Stepping back from row 0 scrolls the list up one. Stepping forward from row 8 sets indexPos
    /// so the selection stays on the bottom row: with 20 entries, textPos 8 and currentGraphPos 8,
    /// the result is currentGraphPos 9, indexPos 1, and textPos 9 clamped to 8.
    /// </summary>
    public void MoveCursor(bool isUp)
    {
        if (isUp)
        {
            currentGraphPos--;
            currentGraphPos = Mathf.Max(currentGraphPos, 0);

            if (textPos == 0)
            {
                indexPos--;
            }
            textPos--;
        }
        else
        {
            currentGraphPos++;
            currentGraphPos = Mathf.Min(currentGraphPos, GameEngine.m_nRealCount - 1);

            if (textPos == TEXTPOS_LAST)
            {
                indexPos = currentGraphPos - TEXTPOS_LAST;
            }
            textPos++;
        }

        // Both positions are clamped before the list refresh and marker redraw; the vertical
        // marker is drawn first.
        textPosIsCorrect();
        indexPosIsCorrect();
        GameRes.g_GameRes.UpdateAnalysisKifuInfo(indexPos);
        DrawSelectedVerticalLine(currentGraphPos);
        DrawSelectedHorizontalLine(textPos);
    }

    public void indexPosIsCorrect()
    {
        // The cap is applied before the floor, so a negative cap (fewer than 8 entries) still ends
        // at 0. Below 10 entries, scrolling is fixed at 0.
        indexPos = Mathf.Min(indexPos, GameEngine.m_nRealCount - TEXTPOS_LAST);
        indexPos = Mathf.Max(indexPos, 0);

        if (GameEngine.m_nRealCount < 10)
        {
            indexPos = 0;
        }
    }

    public void textPosIsCorrect()
    {
        textPos = Mathf.Min(textPos, TEXTPOS_LAST);
        textPos = Mathf.Max(textPos, 0);
    }

    /// <summary>
    /// Selecting the last move forces the bottom row. With fewer than 10 entries the row is capped
    /// at m_nRealCount - 1 and written back to textPos; for example, 5 entries with currentGraphPos
    /// 4 give textIndex 8, capped to 4. The marker is then reparented under that row's container
    /// and given that row's y.
    /// </summary>
    public void DrawSelectedHorizontalLine(int pos)
    {
        textPos = pos;
        int textIndex = textPos;
        if (currentGraphPos == GameEngine.m_nRealCount - 1) // last
        {
            textIndex = TEXTPOS_LAST;
        }

        if (GameEngine.m_nRealCount < 10 && textIndex > GameEngine.m_nRealCount - 1)
        {
            textIndex = GameEngine.m_nRealCount - 1;
            textPos = textIndex;
        }

        selectHoriObj.transform.SetParent(g_GameRes.containerObjs[textIndex].transform);
        selectHoriObj.transform.localPosition = new Vector3(-1.0f, textPosArray[textIndex], 0);
    }
}
