/*
 * Sets up the NGUI widgets of the game screen: the mode title, the per-player info and kifu
 * panels, the level label, the CPU status panel, the menu and the analysis overlay. Each method
 * finds children by fixed names under a root assigned in the inspector, then writes label text or
 * a texture loaded from Resources under "UI/I1/". The Init methods put each panel in its starting
 * state. ShowCpuStatus and HideCpuStatus then slide the CPU panel between two x positions.
 * InitMenuRoot attaches AnimationSolver components before it sets their start values.
 */
using UnityEngine;

public class GameWnd : MonoBehaviour
{
    public GameObject modeTitle;

    /// <summary>
    /// One root per player, indexed by playerIdx; each needs children named nameIcon, name, time_2,
    /// yomi_3 and kouryo_3, or Find returns null and the GetComponent call throws.
    /// </summary>
    public GameObject[] playerInfoRoots;

    /// <summary>
    /// Per-player kifu panels, indexed like playerInfoRoots; each needs children kifuIcon,
    /// kifuText_1 and kifuText_2.
    /// </summary>
    public GameObject[] kifuRoot;

    public GameObject gameStatus;

    public GameObject cpuStatus;

    public GameObject gameRoot;

    public GameObject menuRoot;

    /// <summary>
    /// InitMenuRoot addresses elements 0 to 5 directly, so at least six buttons must be assigned.
    /// </summary>
    public GameObject[] menuButtons;

    public GameObject analysisRoot;

    private GameObject progress;

    private GameObject analysisKifu;

    /// <summary>
    /// Indexed by game mode in SetModeTitle, so valid modes are 0 to 7; anything outside that range
    /// throws IndexOutOfRangeException.
    /// </summary>
    private string[] modeTitleTexture = new string[] {
        "I1_modeTitleTex_01",
        "I1_modeTitleTex_02",
        "I1_modeTitleTex_03",
        "I1_modeTitleTex_04",
        "I1_modeTitleTex_05",
        "I1_modeTitleTex_06",
        "I1_modeTitleTex_07",
        "I1_modeTitleTex_08"
    };

    private string[] playerIconTexture = new string[] {
        "I1_playerInfoIcon_1_1",
        "I1_playerInfoIcon_1_2",
        "I1_playerInfoIcon_2_1",
        "I1_playerInfoIcon_2_2"
    };

    private string[] playerName = new string[] {
        "プレイヤー１",
        "プレイヤー２"
    };

    private string[] kifuWindKomaIcon = new string[] {
        "I1_kifuWindKomaIcon1",
        "I1_kifuWindKomaIcon2",
    };

    /*******************/
    /* モードタイトル
    /*******************/
    public void SetModeTitle(int curGameMode)
    {
        // If the resource is missing, Resources.Load returns null and the 'as' cast leaves the
        // title with no texture.
        modeTitle.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + modeTitleTexture[curGameMode]) as Texture;
    }

    /*******************/
    /* プレイヤー情報
    /*******************/
    public void InitPlayerInfo(int playerIdx)
    {
        // Every player starts with the first icon entry; only the name depends on playerIdx, which
        // must be 0 or 1 to index playerName.
        int initNameIconTextureNum = 0;
        playerInfoRoots[playerIdx].transform.Find("nameIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + playerIconTexture[initNameIconTextureNum]) as Texture;
        playerInfoRoots[playerIdx].transform.Find("name").GetComponent<UILabel>().text = playerName[playerIdx];
        // The timer and both counters are reset to zeroed text.
        playerInfoRoots[playerIdx].transform.Find("time_2").GetComponent<UILabel>().text = "0:00:00";
        playerInfoRoots[playerIdx].transform.Find("yomi_3").GetComponent<UILabel>().text = "00";
        playerInfoRoots[playerIdx].transform.Find("kouryo_3").GetComponent<UILabel>().text = "00";
    }
    
    /*******************/
    /* 棋譜情報
    /*******************/
    public void InitKifuInfo(int playerIdx)
    {
        int initIconTextureNum = 0;
        // Both panels start with the first icon, and their move and count labels start at zero.
        kifuRoot[playerIdx].transform.Find("kifuIcon").GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/" + kifuWindKomaIcon[initIconTextureNum]) as Texture;
        kifuRoot[playerIdx].transform.Find("kifuText_1").GetComponent<UILabel>().text = "000手";
        kifuRoot[playerIdx].transform.Find("kifuText_2").GetComponent<UILabel>().text = "00歩";
    }

    public void InitGameStatus(int curLevel)
    {
        gameStatus.transform.Find("gamestatTex").GetComponent<UILabel>().text = "レベル" + curLevel.ToString();
    }

    /*******************/
    /* CPU情報
    /*******************/
    public void InitCpuStatus()
    {
        // The panel starts at x 1200, y -38; Show and Hide tween to y -26, so the first show also
        // shifts it vertically.
        cpuStatus.transform.localPosition = new Vector3(1200f, -38, 0f);
        cpuStatus.transform.Find("CPUstatusTex").GetComponent<UILabel>().text = "思考中";
    }

    public void ShowCpuStatus()
    {
        // Slides in over 0.1 s to x 750 and starts the progress image turning through
        // RotateObj.bRotate.
        TweenPosition.Begin(cpuStatus, 0.1f, new Vector3(750f, -26, 0f));
        cpuStatus.transform.Find("CPUprogressImg_1").GetComponent<RotateObj>().bRotate = true;
    }

    public void HideCpuStatus()
    {
        // Slides back to x 1200 in 0.06 s and stops the spinner; the panel stays active.
        TweenPosition.Begin(cpuStatus, 0.06f, new Vector3(1200f, -26, 0f));
        cpuStatus.transform.Find("CPUprogressImg_1").GetComponent<RotateObj>().bRotate = false;
    }

    /*******************/
    /* メニュー
    /*******************/
    public void InitMenuRoot()
    {
        // Solvers are added only when absent, so repeated calls reuse the same instances; they
        // must exist before the SetInit calls below.
        if (menuRoot.GetComponent<AnimationSolver>() == null) {
            menuRoot.AddComponent<AnimationSolver>();
        }
        // The whole menu starts fully transparent.
        menuRoot.GetComponent<UIWidget>().alpha = 0f;

        if (menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>() == null) {
            menuRoot.transform.Find("MenuBg").gameObject.AddComponent<AnimationSolver>();
        }

        if (menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>() == null) {
            menuRoot.transform.Find("MenuTitle").gameObject.AddComponent<AnimationSolver>();
        }

        for (int i = 0; i < menuButtons.Length; i++) {
            if (menuButtons[i].GetComponent<AnimationSolver>() == null) {
                menuButtons[i].AddComponent<AnimationSolver>();
                // The first child's solver is checked only on the pass that adds the button's own
                // solver.
                if (menuButtons[i].transform.GetChild(0).GetComponent<AnimationSolver>() == null)
                {
                    menuButtons[i].transform.GetChild(0).gameObject.AddComponent<AnimationSolver>();
                }
            }
        }
        // The background starts at the origin at alpha 220/255, about 0.86; the title sits at y
        // 400.
        menuRoot.transform.Find("MenuBg").GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 0f, 0f), 220f / 255f, Vector3.one);
        menuRoot.transform.Find("MenuTitle").GetComponent<AnimationSolver>().SetInit(new Vector3(-8f, 400f, 0f), 1f, Vector3.one);
        // Buttons stack downward 139 units apart (275, 136, -3, -142, -281, -420), and each first
        // child's tint is reset to opaque white.
        menuButtons[0].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 275f, 0f), 1f, Vector3.one);
        menuButtons[0].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        menuButtons[1].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, 136f, 0f), 1f, Vector3.one);
        menuButtons[1].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        menuButtons[2].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -3f, 0f), 1f, Vector3.one);
        menuButtons[2].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        menuButtons[3].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -142f, 0f), 1f, Vector3.one);
        menuButtons[3].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        menuButtons[4].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -281f, 0f), 1f, Vector3.one);
        menuButtons[4].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
        menuButtons[5].GetComponent<AnimationSolver>().SetInit(new Vector3(0f, -420f, 0f), 1f, Vector3.one);
        menuButtons[5].transform.GetChild(0).GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
    }

    /*******************/
    /* 解析
    /*******************/
    public void InitAnalysisRoot()
    {
        // Same pattern as the menu root: make sure a solver exists, then start fully transparent.
        if (analysisRoot.GetComponent<AnimationSolver>() == null) {
            analysisRoot.AddComponent<AnimationSolver>();
        }
        analysisRoot.GetComponent<UIWidget>().alpha = 0f;
    }
}
