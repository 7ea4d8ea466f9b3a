/*
 * Runs a three-choice picture quiz window. A fixed table of problems is filtered by the group
 * number from Global.GetSchoolQuizIndex, and each problem's board, question, answer and button
 * images are loaded from Resources and animated through AnimationSolver components. Input comes
 * either as command strings from buttons (OnCommand) or as key presses (OnKeyPress), and both lead
 * to the same coroutines: CheckProblem scores the choice and reveals the answer, and GoNextProblem
 * advances or closes the window. isEnableKey is cleared at the start of each animated transition
 * and set again after fixed waits, while m_bAnswerSelected separates choosing from moving on.
 * Closing fades everything out, asks ShogiWndMgr to switch to the classroom window and deactivates
 * this object.
 */
using Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuizWnd : KeyEventHandler
{
    /// <summary>
    /// Buttons for the three choices, indexed by the 0-based m_nSelectedAnswer; the first child of
    /// each holds the UITexture that shows the choice image.
    /// </summary>
    public GameObject[] m_btnQuiz = new GameObject[QUIZ_ITEM_COUNT];

    //3択の[ボタンクイズ]の場合
    private readonly QuizProblem[] m_quizProblems = new QuizProblem[]
    {
        new QuizProblem( 0, 1, "CR2_board_0401", "CR2_question_0401", "CR2_answer_0401", "CR2_btn_0401_01", "CR2_btn_0401_02", "CR2_btn_0401_03", 1 ),
        new QuizProblem( 0, 2, "CR2_board_0402", "CR2_question_0402", "CR2_answer_0402", "CR2_btn_0402_01", "CR2_btn_0402_02", "CR2_btn_0402_03", 2 ),
        new QuizProblem( 0, 3, "CR2_board_0403", "CR2_question_0403", "CR2_answer_0403", "CR2_btn_0403_01", "CR2_btn_0403_02", "CR2_btn_0403_03", 2 ),
        new QuizProblem( 1, 1, "CR2_board_0000", "CR2_question_0601", "CR2_answer_0601", "CR2_btn_0601_01", "CR2_btn_0601_02", "CR2_btn_0601_03", 2 ),
        new QuizProblem( 1, 2, "CR2_board_0000", "CR2_question_0602", "CR2_answer_0602", "CR2_btn_0602_01", "CR2_btn_0602_02", "CR2_btn_0602_03", 3 ),
        new QuizProblem( 1, 3, "CR2_board_0000", "CR2_question_0603", "CR2_answer_0603", "CR2_btn_0603_01", "CR2_btn_0603_02", "CR2_btn_0603_03", 2 ),
        new QuizProblem( 1, 4, "CR2_board_0000", "CR2_question_0604", "CR2_answer_0604", "CR2_btn_0604_01", "CR2_btn_0604_02", "CR2_btn_0604_03", 2 ),
        new QuizProblem( 1, 5, "CR2_board_0000", "CR2_question_0605", "CR2_answer_0605", "CR2_btn_0605_01", "CR2_btn_0605_02", "CR2_btn_0605_03", 1 ),
        new QuizProblem( 2, 1, "CR2_board_0801", "CR2_question_0801", "CR2_answer_0801", "CR2_btn_0801_01", "CR2_btn_0801_02", "CR2_btn_0801_03", 1 ),
        new QuizProblem( 2, 2, "CR2_board_0802", "CR2_question_0802", "CR2_answer_0802", "CR2_btn_0802_01", "CR2_btn_0802_02", "CR2_btn_0802_03", 2 ),
        new QuizProblem( 2, 3, "CR2_board_0803", "CR2_question_0803", "CR2_answer_0803", "CR2_btn_0803_01", "CR2_btn_0803_02", "CR2_btn_0803_03", 1 ),
        new QuizProblem( 3, 1, "CR2_board_1101", "CR2_question_1101", "CR2_answer_1101", "CR2_btn_1101_01", "CR2_btn_1101_02", "CR2_btn_1101_03", 2 ),
        new QuizProblem( 3, 2, "CR2_board_1102", "CR2_question_1102", "CR2_answer_1102", "CR2_btn_1102_01", "CR2_btn_1102_02", "CR2_btn_1102_03", 2 ),
        new QuizProblem( 4, 1, "CR2_board_1301", "CR2_question_1301", "CR2_answer_1301", "CR2_btn_1301_01", "CR2_btn_1301_02", "CR2_btn_1301_03", 1 ),
        new QuizProblem( 4, 2, "CR2_board_1302", "CR2_question_1302", "CR2_answer_1302", "CR2_btn_1302_01", "CR2_btn_1302_02", "CR2_btn_1302_03", 3 ),
        new QuizProblem( 5, 1, "CR2_board_0000", "CR2_question_1501", "CR2_answer_1501", "CR2_btn_1501_01", "CR2_btn_1501_02", "CR2_btn_1501_03", 3 ),
        new QuizProblem( 5, 2, "CR2_board_1502", "CR2_question_1502", "CR2_answer_1502", "CR2_btn_1502_01", "CR2_btn_1502_02", "CR2_btn_1502_03", 3 ),
        new QuizProblem( 6, 1, "CR2_board_1701", "CR2_question_1701", "CR2_answer_1701", "CR2_btn_1701_01", "CR2_btn_1701_02", "CR2_btn_1701_03", 2 ),
        new QuizProblem( 6, 2, "CR2_board_1702", "CR2_question_1702", "CR2_answer_1702", "CR2_btn_1702_01", "CR2_btn_1702_02", "CR2_btn_1702_03", 1 )
    };

    //現在表示するクイズ
    private List<QuizProblem> m_curQuizProblems = new List<QuizProblem>();

    /// <summary>
    /// Gates OnCommand and Update; cleared when a transition starts and set again only after its
    /// waits, so input that arrives mid-animation is dropped.
    /// </summary>
    private bool isEnableKey;
    /// <summary>
    /// True once the current problem has been answered: cursor moves and answer buttons are then
    /// ignored, and the A key advances instead of answering. OnShowWindow and GoNextProblem clear
    /// it.
    /// </summary>
    private bool m_bAnswerSelected;

    /// <summary>
    /// Number of choices per problem; UpdateQuizButtons and the cursor wrap-around in OnKeyPress
    /// rely on it matching the three entries of m_btnQuiz.
    /// </summary>
    private const int QUIZ_ITEM_COUNT = 3;

    public GameObject m_Board;
    public GameObject m_btnBack;
    public GameObject m_btnNext;
    public GameObject m_btnQuizRoot;
    public GameObject m_Question;
    public GameObject m_Answer;
    public GameObject m_Right;
    public GameObject fadeBlack;

    /// <summary>
    /// Group number passed to InitWindow; problems whose MajorNo equals it make up
    /// m_curQuizProblems.
    /// </summary>
    public int m_nQuizIndex;
    /// <summary>
    /// 0-based index of the highlighted choice, from 0 to 2, compared with the 1-based
    /// ValidAnswerNo minus one.
    /// </summary>
    public int m_nSelectedAnswer;
    /// <summary>
    /// Position in m_curQuizProblems, not the ProblemNo field of QuizProblem; it must stay below
    /// the list's count whenever a problem is read.
    /// </summary>
    public int m_nProblemNo;

    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static QuizWnd Instance;

    //3択クイズの場合
    public struct QuizProblem
    {
        /// <summary>
        /// Group the problem belongs to; GetQuizProblems selects on it.
        /// </summary>
        private readonly int majorNo;
        private readonly int problemNo;
        private readonly string boardImg;
        private readonly string problemImg;
        private readonly string validAnswerImg;
        private readonly string answerImg1;
        private readonly string answerImg2;
        private readonly string answerImg3;
        /// <summary>
        /// 1-based number of the correct choice (1 to 3 in the table); the image fields are
        /// resource names loaded under UI/CR1/.
        /// </summary>
        private readonly int validAnswerNo;


        public QuizProblem( int majorNo, int problemNo, string boardImg, string problemImg, string validAnswerImg, string answerImg1, string answerImg2, string answerImg3, int validAnswerNo )
        {
            this.majorNo = majorNo;
            this.problemNo = problemNo;
            this.boardImg = boardImg;
            this.problemImg = problemImg;
            this.validAnswerImg = validAnswerImg;
            this.answerImg1 = answerImg1;
            this.answerImg2 = answerImg2;
            this.answerImg3 = answerImg3;
            this.validAnswerNo = validAnswerNo;
        }

        public int MajorNo => majorNo;

        public int ProblemNo => problemNo;

        public string BoardImg => boardImg;

        public string ProblemImg => problemImg;

        public string ValidAnswerImg => validAnswerImg;

        public string AnswerImg1 => answerImg1;

        public string AnswerImg2 => answerImg2;

        public string AnswerImg3 => answerImg3;

        public int ValidAnswerNo => validAnswerNo;

        public override string ToString()
        {
            return $"{majorNo}, {problemNo}, {boardImg}, {problemImg}, {validAnswerImg}, {answerImg1}, {answerImg2}, {answerImg3}, {validAnswerNo}";
        }
    }

    //クイズの初期化
    void Awake() 
    {
        Instance = this;

        // Each animated object gets an AnimationSolver here because the rest of the class calls
        // GetComponent<AnimationSolver>() on them without a null check.
        if (m_Question.GetComponent<AnimationSolver>() == null)
        {
            m_Question.AddComponent<AnimationSolver>();
        }

        if (m_Answer.GetComponent<AnimationSolver>() == null) 
        {
            m_Answer.AddComponent<AnimationSolver>();
        }

        if (m_Right.GetComponent<AnimationSolver>() == null) 
        {
            m_Right.AddComponent<AnimationSolver>();
        }

        if (m_btnQuizRoot.GetComponent<AnimationSolver>() == null) 
        {
            m_btnQuizRoot.AddComponent<AnimationSolver>();
        }

        if (m_btnQuiz[0].GetComponent<AnimationSolver>() == null) 
        { 
            m_btnQuiz[0].AddComponent<AnimationSolver>();
        }

        if (m_btnQuiz[1].GetComponent<AnimationSolver>() == null) 
        { 
            m_btnQuiz[1].AddComponent<AnimationSolver>();
        }

        if (m_btnQuiz[2].GetComponent<AnimationSolver>() == null) 
        {
            m_btnQuiz[2].AddComponent<AnimationSolver>();
        }

        if (m_btnBack.GetComponent<AnimationSolver>() == null)
        {
            m_btnBack.AddComponent<AnimationSolver>();
        }

        if (m_btnNext.GetComponent<AnimationSolver>() == null)
        {
            m_btnNext.AddComponent<AnimationSolver>();
        }

        if (fadeBlack.GetComponent<AnimationSolver>() == null) 
        { 
            fadeBlack.AddComponent<AnimationSolver>();
        }

        // The window starts hidden: HidePanel, given no task or window id, only deactivates the
        // object after 0.33 s and restores the panel alpha to 1.
        StartCoroutine(HidePanel(0.33f));
    }

    //クイズの問題を取得
    private void GetQuizProblems( int quizIndex ) 
    {
        // Rebuilds the list in table order; for example, index 1 yields the five problems with
        // MajorNo 1, index 6 yields two, and an index with no entries leaves the list empty.
        m_curQuizProblems.Clear();

        foreach ( var quizProblem in m_quizProblems )
        {
            if ( quizProblem.MajorNo == quizIndex )
            {
                m_curQuizProblems.Add( quizProblem );
            }
        }
    }

    //3択クイズの場合に使用
    //クイズ枠の設定
    //問題文
    //ボタン3個分
    private void SetQuizControls()
    {
        // With an empty list nothing is loaded, and the textures keep whatever they held before.
        if (m_curQuizProblems.Count == 0)
        {
            return;
        }

        // m_nProblemNo must be below Count here, or the indexer throws.
        QuizProblem problem = m_curQuizProblems[m_nProblemNo];

        m_Board.GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/" + problem.BoardImg ) as Texture;
        m_Question.GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/" + problem.ProblemImg ) as Texture;
        m_Answer.GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/" + problem.ValidAnswerImg ) as Texture;
        // The correct-mark image is the same for every problem; FadeInAnswer decides whether it
        // appears.
        m_Right.GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/CR2_circle" ) as Texture;

        // Choice images go on the first child of each button in the order AnswerImg1 to
        // AnswerImg3, so button i shows choice i+1.
        m_btnQuiz[0].transform.GetChild( 0 ).GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/" + problem.AnswerImg1 ) as Texture;
        m_btnQuiz[1].transform.GetChild( 0 ).GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/" + problem.AnswerImg2 ) as Texture;
        m_btnQuiz[2].transform.GetChild( 0 ).GetComponent<UITexture>().mainTexture = Resources.Load( "UI/CR1/" + problem.AnswerImg3 ) as Texture;
    }

    //クイズウィンドが出現するときに使用
    //クイズの初期化
    //解答者が選択した場所
    public void OnShowWindow()
    {
        m_bAnswerSelected = false;
        int quizIndex = Global.GetSchoolQuizIndex();

        // A negative index from Global is treated as group 0.
        if ( quizIndex < 0 )
        {
            quizIndex = 0;
        }

        InitWindow( quizIndex );
        // Animation starts at once, but keys stay off until the EnableKey coroutine (not the bool
        // overload) sets the flag after 0.8 s.
        StartCoroutine( FadeInAnim( 0.0f ) );
        StartCoroutine( EnableKey() );
    }

    //3択クイズ用
    //クイズの背景の画像
    //クイズの初期化
    public void InitWindow(int nQuizIndex)
    {
        SoundManager.m_pYomiSound.PlayBGM( GameEngine.WSD_BGM_TSUME );

        m_nQuizIndex = nQuizIndex;
        // Selection and position restart at the first choice of the group's first problem.
        m_nSelectedAnswer = 0;
        m_nProblemNo = 0;

        GetQuizProblems( nQuizIndex );

        // Each element is placed at the position where its fade animation ends; the question's
        // slide, for example, ends at (497, 372).
        m_Question.GetComponent<AnimationSolver>().SetInit( new Vector3( 497f, 372f, 0 ), 0.0f );
        m_Answer.GetComponent<AnimationSolver>().SetInit( new Vector3( -464f, -293f, 0 ), 0.0f );
        m_Right.GetComponent<AnimationSolver>().SetInit( new Vector3( -464f, 169f, 0 ), 0.0f );
        m_btnQuizRoot.GetComponent<AnimationSolver>().SetInit( new Vector3( 497f, -293f, 0 ), 0.0f, Vector3.one );
        m_btnBack.GetComponent<AnimationSolver>().SetInit( new Vector3( -743f, -491f, 0 ), 0.0f, Vector3.one );
        m_btnNext.GetComponent<AnimationSolver>().SetInit( new Vector3( -188f, -491f, 0 ), 0.0f, Vector3.one );

        // Textures are loaded only after the list is rebuilt, because SetQuizControls reads
        // m_curQuizProblems[m_nProblemNo].
        SetQuizControls();
        UpdateQuizButtons();
    }

    //3択クイズ用
    //[ボタンのクイズ]を選択したときの背景
    public void UpdateQuizButtons()
    {
        // Exactly one button has focus: with m_nSelectedAnswer at 1, button 1 is focused and
        // buttons 0 and 2 are not.
        for ( int i = 0; i < QUIZ_ITEM_COUNT; i++ )
        {
            if ( i == m_nSelectedAnswer)
            {
                m_btnQuiz[i].GetComponent<QuizItem>().SetFocus( true );
            }
            else
            {
                m_btnQuiz[i].GetComponent<QuizItem>().SetFocus( false );
            }
        }
    }

    //少し待つ
    IEnumerator EnableKey() 
    {
        yield return new WaitForSeconds( 0.8f );
        isEnableKey = true;
    }

    //クイズウィンドが消えるときに使用
    public void MyDestroy( int nTaskID, int nNextWnd ) 
    {
        // Keys are cut first so that no command can start another coroutine while the window fades
        // out.
        isEnableKey = false;
        FadeoutAnim( nTaskID, nNextWnd );
    }

    //クイズウィンドが出現するときのタイミング
    IEnumerator FadeInAnim( float delay ) 
    {
        yield return new WaitForSeconds( delay );
        // Panel alpha is forced to 1 so the window is visible while its children fade in.
        transform.GetComponent<UIPanel>().alpha = 1f;
        FadeInProblem();
        // The back button rises 20 units, from y -491 to -471.
        m_btnBack.GetComponent<AnimationSolver>().FadeIn( 0.5f, 0.4f, new Vector3( -743, -491, 0 ), new Vector3( -743, -471, 0 ), 0f, 1f );
    }

    // 3択クイズを出現しさせる
    private void FadeInProblem() 
    {
        // The question slides right by 100 units to (497, 372) while its alpha goes from 0 to 1;
        // the choice buttons fade in after it.
        m_Question.GetComponent<AnimationSolver>().FadeIn( 0.33f, 0.33f, new Vector3( 397f, 372f, 0 ), new Vector3( 497f, 372f, 0 ), 0f, 1f );
        m_btnQuizRoot.GetComponent<AnimationSolver>().FadeIn( 0.66f, 0.16f, 0f, 1f );
    }

    //クイズの解答を出現しさせる
    //rightの場合回答が正答ならtrue、不正答ならfalse
    private void FadeInAnswer( bool bRight = true ) 
    {
        // The answer image slides left from x -364 to -464 for both right and wrong answers; the
        // circle mark is added only when the answer is right.
        m_Answer.GetComponent<AnimationSolver>().FadeIn( 0f, 0.33f, new Vector3( -364f, -293f, 0 ), new Vector3( -464f, -293f, 0 ), 0f, 1f );

        if(bRight)
        {
            m_Right.GetComponent<AnimationSolver>().FadeIn( 0f, 0.33f, new Vector3( -464f, 169f, 0 ), new Vector3( -464f, 169f, 0 ), 0f, 1f );
        }
    }

    // 3択と解答を非表示
    private void FadeOutProblem()
    {
        m_Question.GetComponent<AnimationSolver>().FadeIn( 0f, 0.3f, new Vector3( 497f, 372f, 0 ), new Vector3( 497f, 372f, 0 ), 1f, 0f );
        // The choice buttons grow to 1.15 scale as they fade out.
        m_btnQuizRoot.GetComponent<AnimationSolver>().FadeIn( 0f, 0.3f, 1f, 0f, Vector3.one, Vector3.one * 1.15f );

        // The fade starts from the image's current alpha, so an answer that was never revealed
        // fades from that value rather than from 1.
        float alphaAnswer = m_Answer.GetComponent<UITexture>().alpha;
        m_Answer.GetComponent<AnimationSolver>().FadeIn( 0f, 0.3f, new Vector3( -464f, -293f, 0 ), new Vector3( -464f, -293f, 0 ), alphaAnswer, 0f );

        // Reads the current problem, so the list must not be empty. The mark is faded only when
        // the current choice is the correct one, which matches when FadeInAnswer showed it.
        QuizProblem problem = m_curQuizProblems[m_nProblemNo];

        if ( m_nSelectedAnswer == problem.ValidAnswerNo - 1 )
        {
            float alphaMark = m_Right.GetComponent<UITexture>().alpha;
            m_Right.GetComponent<AnimationSolver>().FadeIn( 0f, 0.3f, new Vector3( -464f, 169f, 0 ), new Vector3( -464f, 169f, 0 ), alphaMark, 0f );
        }
    }

    //クイズウィンドが消えるときのアニメーション
    private void FadeoutAnim( int nTaskID, int nNextWnd ) 
    {
        FadeOutProblem();
        m_btnBack.GetComponent<AnimationSolver>().FadeIn(0f, 0.3f, 1f, 0f );

        // The Next button also fades from its current alpha, since it becomes visible only after
        // an answer.
        float alphaNext = m_btnNext.GetComponent<UITexture>().alpha;
        m_btnNext.GetComponent<AnimationSolver>().FadeIn( 0f, 0.3f, alphaNext, 0f );

        StartCoroutine( HidePanel( 0.33f, nTaskID, nNextWnd ) );
    }

    //パネルを消す
    IEnumerator HidePanel( float delay, int nTaskID = -1, int nWnd = -1 ) 
    {
        yield return new WaitForSeconds( delay );

        // Only a close with both ids 0 or more switches windows, and the object is deactivated 0.2
        // s after the switch.
        if(nTaskID >= 0 && nWnd >= 0)
        {
            ShogiWndMgr.Instance.SwitchWindow( nTaskID, nWnd );
            yield return new WaitForSeconds( 0.2f );
        }

        gameObject.SetActive( false );
        // Alpha goes back to 1 after deactivation, so the panel is opaque when it is next
        // activated.
        gameObject.GetComponent<UIPanel>().alpha = 1f;
    }

    //クリックされたボタンのアニメーション
    public void PlayClickedAnim( GameObject obj ) 
    {
        // Objects not prepared in Awake get an AnimationSolver on their first click.
        if (obj.GetComponent<AnimationSolver>() == null)
        {
            obj.AddComponent<AnimationSolver>();
        }
            
        obj.GetComponent<AnimationSolver>().ClickCmdButton();
    }

    //[ボタンクイズ]のアニメーション
    private void QuizItemAnim() 
    {
        // Pulses the chosen button in two steps with alpha held at 1: scale goes from 0.95 to
        // 1.05, then the second call, offset by 0.2 to match the first step's length, brings it
        // back to 1.
        m_btnQuiz[m_nSelectedAnswer].GetComponent<AnimationSolver>().FadeIn( 0f, 0.2f, 1f, 1f, 0.95f * Vector3.one, 1.05f * Vector3.one );
        m_btnQuiz[m_nSelectedAnswer].GetComponent<AnimationSolver>().FadeIn( 0.2f, 0.25f, 1f, 1f, 1.05f * Vector3.one, Vector3.one );
    }

    //クイズウィンドの操作性
    //「次へ」「もどる」「クイズボタン」
    public void OnCommand( string cmd ) 
    {
        // Every command is dropped while keys are disabled, including during the 0.8 s after the
        // window is shown.
        if ( !isEnableKey )
        {
            return;
        }

        switch(cmd)
        {
            case "btnBack":
                SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_CANCEL );
                PlayClickedAnim( m_btnBack );
                // Task 1 and the classroom window id pass through MyDestroy to HidePanel, which
                // performs the switch.
                MyDestroy( 1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM );
                break;
            case "btnNext":
                SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_SET );
                PlayClickedAnim( m_btnNext );
                StartCoroutine( GoNextProblem() );
                break;
            case "QuizBtn_1":
            case "QuizBtn_2":
            case "QuizBtn_3":
                // Once an answer is locked, further choice buttons are ignored until GoNextProblem
                // clears the flag.
                if ( !m_bAnswerSelected )
                {
                    SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_SET );
                    // The trailing digit picks the choice: "QuizBtn_3" parses to 3, which gives
                    // index 2.
                    m_nSelectedAnswer = int.Parse( cmd.Substring( cmd.Length - 1) ) - 1;
                    UpdateQuizButtons();
                    StartCoroutine( CheckProblem() );
                }
                break;
        }
    }

    //次の問題に移行する
    IEnumerator GoNextProblem() 
    {
        isEnableKey = false;

        int quizCount = m_curQuizProblems.Count;

        // On the last problem the window closes instead; with two problems, m_nProblemNo 1 equals
        // 2 - 1.
        if (m_nProblemNo == quizCount - 1)
        {
            //クイズウィンドを消す
            MyDestroy( 1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM );
            yield break;
        }

        FadeOutProblem();
        // Next disappears immediately and reappears only after the following answer.
        m_btnNext.GetComponent<AnimationSolver>().FadeIn( 0f, 0f, 1f, 0f );
        // The 0.66 s wait covers FadeOutProblem's 0.3 s fades before new textures are loaded.
        yield return new WaitForSeconds( 0.66f );

        // The position advances before SetQuizControls reads the list, and the selection resets so
        // the first choice is focused again.
        m_nProblemNo++;
        m_bAnswerSelected = false;
        m_nSelectedAnswer = 0;

        SetQuizControls();
        UpdateQuizButtons();
        FadeInProblem();
        yield return new WaitForSeconds( 0.33f );

        isEnableKey = true;
    }

    //解答する
    IEnumerator CheckProblem() 
    {
        // Keys are turned off and the answer is locked before the pulse, so a second press cannot
        // start another check.
        isEnableKey = false;
        m_bAnswerSelected = true;
        QuizItemAnim();
        yield return new WaitForSeconds( 0.66f );

        QuizProblem problem = m_curQuizProblems[m_nProblemNo];

        // ValidAnswerNo is 1-based: with ValidAnswerNo 2, only index 1 (the second button) is
        // right.
        if ( m_nSelectedAnswer == problem.ValidAnswerNo - 1 )
        {
            SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_OK );
            FadeInAnswer( true );
        }
        else 
        {
            SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_NG );
            FadeInAnswer( false );
        }

        // Next rises 20 units and fades in whether the answer was right or wrong.
        m_btnNext.GetComponent<AnimationSolver>().FadeIn( 0f, 0.33f, new Vector3( -188f, -491f, 0 ), new Vector3( -188f, -471f, 0 ), 0f, 1f );
        yield return new WaitForSeconds( 0.33f );

        // Keys come back 0.33 s later, once Next's fade has had time to finish.
        isEnableKey = true;
    }

    //キー入力の有効・無効を設定
    public void EnableKey( bool enable )
    {
        // Lets other code switch input on or off directly, outside the timed coroutines.
        isEnableKey = enable;
    }

    //Update is called once per frame
    void Update() 
    {
        if ( !isEnableKey )
        {
            return;
        }

        // A fully transparent panel takes no key input even when keys are enabled.
        if ( gameObject.GetComponent<UIPanel>().alpha == 0f )
        {
            return;
        }

        // CheckKeyEvent comes from the KeyEventHandler base class.
        CheckKeyEvent();
    }

    /// <summary>
    /// Held keys do nothing in this window.
    /// </summary>
    public override void OnKeyHold( KEYS key, int nController )
    {

    }

    public override void OnKeyPress( KEYS key, int nController )
    {
        switch ( key )
        {
            case KEYS.UP:
            case KEYS.ALT_UP:
                // The cursor is frozen once an answer is locked.
                if ( m_bAnswerSelected )
                {
                    break;
                }

                SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_CURSOR );
                // Up and Down wrap around: Up from 0 gives 2, and Down from 2 gives 0.
                m_nSelectedAnswer--;

                if ( m_nSelectedAnswer < 0 )
                {
                    m_nSelectedAnswer = QUIZ_ITEM_COUNT - 1;
                }

                UpdateQuizButtons();
                break;
            case KEYS.DOWN:
            case KEYS.ALT_DOWN:
                if ( m_bAnswerSelected )
                {
                    break;
                }

                SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_CURSOR );
                m_nSelectedAnswer++;

                if ( m_nSelectedAnswer >= QUIZ_ITEM_COUNT )
                {
                    m_nSelectedAnswer = 0;
                }

                UpdateQuizButtons();
                break;
            case KEYS.B:
            case KEYS.ALT_B:
                // B behaves like the Back button, whether or not an answer has been made.
                PlayClickedAnim( m_btnBack );
                SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_CANCEL );
                MyDestroy( 1, (int)ShogiWndMgr.APP_WND_ID.APP_WND_CLASSROOM );
                break;
            case KEYS.A:
            case KEYS.ALT_A:
                QuizProblem problem = m_curQuizProblems[m_nProblemNo];

                // The first press of A answers the highlighted choice; the next press moves on, as
                // Next does.
                if ( !m_bAnswerSelected )
                {
                    StartCoroutine( CheckProblem() );
                }
                else 
                {
                    PlayClickedAnim( m_btnNext );
                    SoundManager.m_pYomiSound.PlaySE( GameEngine.WSD_SE_SYOGI_SET );
                    StartCoroutine( GoNextProblem() );
                }
                break;
        }
    }
}
