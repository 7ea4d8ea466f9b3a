/*
 * Holds the two scene tables that Scenes.Build turns into objects and components: Load, which
 * Runner.Start loads through PlayerLoop first, and Main, built once the loading scene asks
 * PlayerLoop for "Main". Each string is one object line in the syntax Scenes parses, and a brace
 * range or list in it can stand for many objects. Build adds every object and component in table
 * order and sets the fields only after the last line, so a field may name an object whose own line
 * comes later. Tab produces the lines of a paged settings tab, and Main appends four such tabs
 * after its literal lines.
 */
using System.Collections.Generic;
using System.Linq;

namespace Host
{
	// The two scenes: which project MonoBehaviours sit on which objects, their cross references,
	// the names the code switches on and the lengths of the serialized arrays ("~" is the line's
	// own path). Everything else the stand-in supplies blank.
	public static partial class Scenes
	{
		/// <summary>
		/// SceneLoad's three fields point at its own children through ~, which Build replaces with
		/// "SceneLoad" before splitting the tokens. So rotateRoot=~/LoadingPanel/Rotate becomes
		/// SceneLoad/LoadingPanel/Rotate, an object that has no line of its own and is reached
		/// through Obj when the field is set. The leading ! leaves the two panels inactive after
		/// they are built. InputManager is a separate root holding the component whose padConfig
		/// Runner.Key reads.
		/// </summary>
		public static readonly string[] Load = {
			"SceneLoad: SceneLoad logoPanelObj=~/LogoPanel loadingPanelObj=~/LoadingPanel rotateRoot=~/LoadingPanel/Rotate",
			"!SceneLoad/LogoPanel:",
			"!SceneLoad/LoadingPanel:",
			"InputManager: InputManager",
		};

		/// <summary>
		/// Prefix for the objects under the UI root in Main. Lines written as W + "X" build the
		/// path UIRoot/X, while targets inside the strings either spell UIRoot/ out in full or use
		/// ~ for the line's own path.
		/// </summary>
		const string W = "UIRoot/";

		// A settings tab: pages Root0.. of SetParam_1.. items (per page), page indexers and arrows.
		static string[] Tab(string path, string type, int pages, int per)
		{
			// With pages 3 and per 3, the first line gives pageRootObj=~/Root{0..2},
			// pageIndexerObj=~/PageIdx_{1..3} and
			// itemObj=~/Root0/SetParam_{1..3},~/Root1/SetParam_{4..6},~/Root2/SetParam_{7..9}. Set
			// splits that value at commas and expands each part, so itemObj becomes one array of
			// nine items in page order. Item numbers run on across pages, roots count from 0 and
			// indexers from 1. A click on an arrow calls PressedArrowLeft or PressedArrowRight,
			// taking no argument, on the arrow or on its nearest ancestor that has the method.
			var lines = new List<string> {
				path + ": " + type + " leftArrow=~/PageArrowL rightArrow=~/PageArrowR pageRootObj=~/Root{0.." + (pages - 1) + "} pageIndexerObj=~/PageIdx_{1.." + pages + "} itemObj="
					+ string.Join(",", Enumerable.Range(0, pages).Select(k => "~/Root" + k + "/SetParam_{" + (k * per + 1) + ".." + (k * per + per) + "}")),
				path + "/Root{0.." + (pages - 1) + "}: SetParamRootAction",
				path + "/PageIdx_{1.." + pages + "}: PageIndexerController",
				path + "/PageArrowL: BigArrowButton click=PressedArrowLeft",
				path + "/PageArrowR: BigArrowButton click=PressedArrowRight" };
			// Each page's items get IndivSetItemAction with div set to per, which Value parses
			// according to the field's type. For OptionTab, with 6 pages of 4, k = 5 gives
			// SetParam_{21..24} under Root5, because 5 * 4 + 1 = 21 and 5 * 4 + 4 = 24.
			for (int k = 0; k < pages; k++)
				lines.Add(path + "/Root" + k + "/SetParam_{" + (k * per + 1) + ".." + (k * per + per) + "}: IndivSetItemAction div=" + per);
			// The result has 5 + pages strings, for example 8 when there are 3 pages. The brace
			// ranges in those strings expand into separate objects only when Build reads them.
			return lines.ToArray();
		}

		/// <summary>
		/// Several value forms appear here. #n records the array length n in
		/// PlayerLoop.ArrayLengths under the declaring type and field, so GameRes.boardNum gets 2,
		/// and the field itself is not set. An empty value such as m_SoundIDs= sets a collection
		/// with no elements. @ loads the named asset through Resources. Lines starting with *
		/// register prefabs, and other lines reach them by their bare names. UIPanel mAlpha=0 makes
		/// Runner.Show skip that window and all objects below it. enabled=false sets the collider's
		/// property, so Runner.Click refuses to click those BlockTouch objects. 1200;-29;0 is read
		/// as a Vector3. {Save,Open}Panel/{btnB,btnSelect} expands to four paths.
		/// </summary>
		public static readonly string[] Main = new[] {
			"ShogiWndMgr: ShogiWndMgr loadingObj=UIRoot/Loading startObj=UIRoot/StartPanel mainMenuObj=UIRoot/MainMenu gameMenuObj=UIRoot/GameSettingWnd ratingObj=UIRoot/RatingWnd dojoObj=UIRoot/DojoSettingWnd pairObj=UIRoot/PairSettingWnd schoolObj=UIRoot/SchoolMenuWnd kakoisenpoObj=UIRoot/KakoiSenpoMenuWnd tumeObj=UIRoot/TumeWnd tesujiObj=UIRoot/TesujiWnd settingObj=UIRoot/SettingWnd creditObj=UIRoot/CreditWnd gameBoard=UIRoot/GameRes quizObj=UIRoot/QuizWnd helpObj=UIRoot/HelpWnd",
			"SoundManager: SoundManager",
			"ShogiYomiage: ShogiYomiage m_SoundIDs=",
			"ShogiSaveData: ShogiSaveData",
			"MainGlobal: MainGlobal touchEffectObj=TouchEffect",
			"*TouchEffect:",
			"*SaveItem:",
			"*LoadItem:",
			W + "Loading: Loading",
			W + "StartPanel: StartPanelController fromStartBtn=~/FromStartBtn continueBtn=~/ContinueBtn helpBtn=~/HelpBtn StartPanelButtons",
			W + "MainMenu: MainMenuPanelController menuBtnRoot=~/MenuBtnRoot focusTextures=@UI/OP1/OP1_focusText_{1..7} MainMenuPanelButtons",
			W + "MainMenu/MenuBtnRoot/MenuBtn_{1..7}:",
			W + "Message: UIPanel mAlpha=0 MessageControl msgBG=~/msgWnd_BG btn_root=~/msgWnd_BG/BtnRoot_{0..2} btns0=~/msgWnd_BG/BtnRoot_0/Btn0_Yes,~/msgWnd_BG/BtnRoot_0/Btn0_No btns1=~/msgWnd_BG/BtnRoot_1/Btn1_OK btns2=~/msgWnd_BG/BtnRoot_2/Btn2_Yes,~/msgWnd_BG/BtnRoot_2/Btn2_No,~/msgWnd_BG/BtnRoot_2/Btn2_Cancel",
			W + "Message/msgWnd_BG/BtnRoot_{0..2}: UIWidget",
			W + "Message/msgWnd_BG/BtnRoot_0/Btn0_Yes: MessageControlClick btnIndex=0",
			W + "Message/msgWnd_BG/BtnRoot_0/Btn0_No: MessageControlClick btnIndex=1",
			W + "Message/msgWnd_BG/BtnRoot_1/Btn1_OK: MessageControlClick btnIndex=0",
			W + "Message/msgWnd_BG/BtnRoot_2/Btn2_Yes: MessageControlClick btnIndex=0",
			W + "Message/msgWnd_BG/BtnRoot_2/Btn2_No: MessageControlClick btnIndex=1",
			W + "Message/msgWnd_BG/BtnRoot_2/Btn2_Cancel: MessageControlClick btnIndex=2",
			// Game settings (4) and its tabs, which GameRes finds by name; children 1-3 are hidden
			// when a kifu loads (GameEngine.SaveLoad.cs InitForLoadKifu).
			W + "GameSettingWnd/FadeBlack:",
			W + "GameSettingWnd/DispTitle:",
			W + "GameSettingWnd/FocusInfo:",
			W + "GameSettingWnd/btnB:",
			W + "GameSettingWnd: GameSettingWnd m_btnStart=~/btnStart fadeBlack=~/FadeBlack GameSettingWndButton",
			W + "GameSettingWnd/GameMenuTab: GameMenuTab menuBtnRoot=~/MenuBtnRoot",
			W + "GameSettingWnd/GameMenuTab/MenuBtnRoot/MenuBtn_{1..3}:",
			W + "GameSettingWnd/SelOppTab: SelOppTab selBtnRoot=~/SelBtnRoot",
			W + "GameSettingWnd/SelOppTab/SelBtnRoot/SelBtn_{1..3}:",
			W + "GameSettingWnd/RuleSetTab: RuleSetTab",
			// Dojo (6).
			W + "DojoSettingWnd: DojoSettingWnd m_btnB=~/btnB m_btnStart=~/btnStart m_btnFormat=~/btnFormat m_btnSelect=~/btnSelect dojoMenuTab=~/DojoMenuTab dojoCharTab=~/DojoCharTab dojoRuleTab=~/DojoRuleTab dispTitles=~/DispTitle/DispTitleText_{1..4} DojoSettingButtons",
			W + "DojoSettingWnd/DojoMenuTab: DojoMenuTab menuBtnRoot=~/MenuBtn m_btnMenu=~/MenuBtn/MenuBtn_easy,~/MenuBtn/MenuBtn_normal dojoRuleTab=UIRoot/DojoSettingWnd/DojoRuleTab DojoMenuTabButtons",
			W + "DojoSettingWnd/DojoCharTab: DojoCharTab m_aBtnMenu_Easy=~/easyRoot/chSnAlice_Easy,~/easyRoot/chSnKoto_Easy,~/easyRoot/chSnJk_Easy,~/easyRoot/chSnAlf_Easy,~/easyRoot/chSnOl_Easy,~/easyRoot/chSnOji_Easy,~/easyRoot/chSnGi_Easy,~/easyRoot/Focus m_aBtnMenu_Normal=~/normalRoot/chSnKoto_Normal,~/normalRoot/chSnJk_Normal,~/normalRoot/chSnAlf_Normal,~/normalRoot/chSnOl_Normal,~/normalRoot/chSnOji_Normal,~/normalRoot/chSnGi_Normal,~/normalRoot/chSnKamen_Normal,~/normalRoot/chSnFuji_Normal,~/normalRoot/Focus easyRoot=~/easyRoot normalRoot=~/normalRoot DojoCharTabButtons",
			// Rating (7).
			W + "RatingWnd: RatingWnd m_btnB=~/btnB m_btnStart=~/btnStart m_btnFormat=~/btnFormat m_btnSelect=~/btnSelect kiryogukTab=~/KiryogukTab seisekiTab=~/SeisekiTab focusInfoObj=~/FocusInfo/FocusInfoText_{1..2} focusInfo_Root=~/FocusInfo RatingWndButton",
			W + "RatingWnd/KiryogukTab: KiryogukTab",
			W + "RatingWnd/SeisekiTab: SeisekiTab m_windowRoot=~/WindowRoot{1..4}",
			// Pair (14).
			W + "PairSettingWnd: PairSettingWnd m_btnB=~/btnB m_btnStart=~/btnStart m_btnStory=~/btnStory pairCharTab=~/PairCharTab dispTitles=~/DispTitle/DispTitleText_{1..2} PairSettingButtons",
			W + "PairSettingWnd/PairCharTab/normalRoot:",	// child 0, which HidePanel fades and Initialize shows again
			W + "PairSettingWnd/PairCharTab: PairCharTab pairButton=~/chSn0{1..7}_Pair,~/Focus normalRoot=~/normalRoot PairCharTabButtons",
			// Classroom (8), castles and openings (11), quiz (10), tsume (12), tesuji (13).
			W + "SchoolMenuWnd: SchoolMenuWnd m_btnMenus=~/MenuRoot/MenuBtn_{1..3} menuRoot=~/MenuRoot m_btnPageUp=~/PageArrowU m_btnPageDown=~/PageArrowD m_btnB=~/btnB SchoolMenuButtons",
			W + "SchoolMenuWnd/MenuRoot/MenuBtn_{1..3}: SchoolMenuItem",
			W + "KakoiSenpoMenuWnd: KakoiSenpoMenuWnd m_btnMenus=~/MenuRoot/MenuBtn_{1..5} menuRoot=~/MenuRoot m_btnPageUp=~/PageArrowU m_btnPageDown=~/PageArrowD m_btnB=~/btnB m_btnForward=~/ForwardArrowU m_btnNext=~/NextArrowD m_btnNextSample=~/btnNextSample KakoiSenpoMenuButtons",
			W + "KakoiSenpoMenuWnd/MenuRoot/MenuBtn_{1..5}: KakoiSenpoMenuItem",
			W + "QuizWnd: QuizWnd m_btnQuiz=~/QuizBtnRoot/QuizBtn_{1..3} m_btnQuizRoot=~/QuizBtnRoot m_btnBack=~/btnBack m_btnNext=~/btnNext m_Answer=~/Answer m_Right=~/Right QuizButtons",
			W + "QuizWnd/{Answer,Right,btnNext}: UITexture",	// faded from alpha 0 once answered
			W + "QuizWnd/QuizBtnRoot/QuizBtn_{1..3}: QuizItem",
			W + "TumeWnd: TumeWnd TumeButtons",
			W + "TesujiWnd: TesujiWnd m_btnTRs=~/TumeItemRoot/TR_btn{1..15} m_btnPageUp=~/TumeItemRoot/PageArrowU m_btnPageDown=~/TumeItemRoot/PageArrowD m_btnB=~/btnB",
			W + "TesujiWnd/TumeItemRoot/TR_btn{1..15}: TumeItem",
			// Settings (9), credits (15), help (16), save (21) and load (22) of kifu.
			W + "SettingWnd: UIPanel mAlpha=0 SettingWnd m_btnB=~/btnB m_btnSelect=~/btnSelect m_btnFormat=~/btnFormat optionTab=~/OptionTab SettingWndButton",
			W + "SettingWnd/FocusInfo/FocusInfoText: UITexture mTexture=@UI/OP1/OP1_FocusElementText_01",
			W + "CreditWnd: CreditWnd CreditWndButton",
			W + "HelpWnd: HelpWnd HelpWndButton",
			W + "SavePanel: SavePanelManager saveItem=SaveItem m_btnB=~/btnB m_btnSelect=~/btnSelect",
			W + "OpenPanel: OpenPanelManager loadItem=LoadItem m_btnB=~/btnB m_btnSelect=~/btnSelect",
			W + "{Save,Open}Panel/{btnB,btnSelect}: AnimationSolver",
			// The game board (19) and the panels on it.
			"!" + W + "GameRes/Board_Root:",
			W + "GameRes: UIPanel mAlpha=0 GameRes boardBG=~/BoardBG modeTitleBG=~/ModeTitleBG gameMes_Root=~/GameMes_Root gameMesRoot=~/GameMes_Root loadingObj=UIRoot/Loading GameMenuObj=UIRoot/GameSettingWnd settingObj=UIRoot/SettingWnd messageObj=UIRoot/Message board_Root=~/Board_Root cpuStatus_Root=~/CpuStatus_Root playerInfo_Root=~/PlayerInfo_Root playerInfoRoots=~/PlayerInfo_Root/playerInfo_{1..2} kifuRoot=~/PlayerInfo_Root/kifu_{1..2} analysis_Root=~/Analysis_Root analysisRoot=~/Analysis_Root controlButton_Root=~/ControlButton_Root controlButtonRoot=~/ControlButton_Root menu_Root=~/Menu_Root menuRoot=~/Menu_Root menuButtons=~/Menu_Root/MenuBtn_Resume,~/Menu_Root/MenuBtn_Surrender,~/Menu_Root/MenuBtn_SaveKifu,~/Menu_Root/MenuBtn_Setting,~/Menu_Root/MenuBtn_RotateBoard,~/Menu_Root/MenuBtn_Exit dMenu_Root=~/DMenu_Root pMenu_Root=~/PMenu_Root pMenuWin_Root=~/PMenuWin_Root cr_Root=~/CR_Root tr_Root=~/TR_Root ts_Root=~/TS_Root event_Root=~/Event_Root ninteijo_Root=~/Ninteijo_Root autoGameMode_log=#6 boardNum=#2 cancelKomaObj=#3 upDaiNum=#8 downDaiNum=#8 upDai_pos=#8 downDai_pos=#8 imgpKikiMark=@UI/I1/I1_kikiMark_{0..6} pGameMesStart=GameMesStart pGameMesWin=GameMesWin pGameMesLose=GameMesLose pGameMesDrow=GameMesDrow pGameMesOute=GameMesOute pGameMesOuteP=GameMesOuteP pKakoiSenpoAnim=KakoiSenpoAnim dojoT_chrText=~/DojoTalk/dojoT_chrText dojoT_chrAvatar=~/DojoTalk/dojoT_chrAvatar pairT_chrText=~/PairTalk/pairT_chrText pairT_chrAvatar=~/PairTalk/pairT_chrAvatar",
			W + "GameRes/ControlButton_Root/btn_{VSCPU,VS2P,VSCPU_Rating,VSPAIR,Replay,Input,Select,Select_02,Dojo,Tume,Tesuji,Room}/BlockTouch: BoxCollider enabled=false",
			"!" + W + "GameRes/BoardBG:",
			"!" + W + "GameRes/ModeTitleBG:",
			"!" + W + "GameRes/GameMes_Root:",
			"!" + W + "GameRes/CpuStatus_Root:",
			"!" + W + "GameRes/Menu_Root:",
			"!" + W + "GameRes/DMenu_Root:",
			"!" + W + "GameRes/PMenu_Root:",
			"!" + W + "GameRes/PMenuWin_Root:",
			"!" + W + "GameRes/Analysis_Root:",
			W + "GameRes/Board_Root/Ver_red:",
			W + "GameRes/Board_Root/Ver_blue:",
			W + "GameRes/Board_Root/board/b_{1..9}{1..9}: KomaBoard KomaType=0",
			W + "GameRes/Board_Root/UpdaiRoot/b_1{1..7}: KomaBoard KomaType=1",
			W + "GameRes/Board_Root/DowndaiRoot/b_0{1..7}: KomaBoard KomaType=2",
			W + "GameRes/Board_Root/Arrows/ArrowBase:",	// child 0 of the arrows, kept when they are cleared
			W + "GameRes/CpuStatus_Root/CpuThinkStatus: ShowCpuStatus Transform localPosition=1200;-29;0",	// hidden at x 1200, where GameRes takes board keys
			W + "GameRes/CpuStatus_Root/CpuThinkStatus/CPUprogressImg_1: RotateObj",
			W + "GameRes/PlayerInfo_Root: PlayerInfoRootControl playerInfo_1=~/playerInfo_1 playerInfo_2=~/playerInfo_2",
			W + "GameRes/PlayerInfo_Root/playerInfo_{1..2}: PlayerInfoView",
			W + "GameRes/Analysis_Root: AnalyticsButton analysisButtons=~/btn_close,~/btn_analysis,~/btn_next,~/btn_before,~/btn_last,~/btn_first",
			// The graph's two lines are its children 0 and 1; the dots' first two children and the
			// progress ring's child 0 are fixed parts that the code keeps.
			W + "GameRes/Analysis_Root/AnalysisGraph/GraphLine_{1..2}:",
			W + "GameRes/Analysis_Root/AnalysisGraph/GraphDots/Axis_{1..2}:",
			W + "GameRes/Analysis_Root/AnalysisGraph: AnalysisGraph dotPrefab=GraphDot linePrefab=GraphLine graphDotsObj=~/GraphDots",
			W + "GameRes/Analysis_Root/Progress/Ring:",
			W + "GameRes/Analysis_Root/Progress/Rotate: RotateObj",
			W + "GameRes/ControlButton_Root: ControlButton_Root " +
				"btn_VSCPU=~/btn_VSCPU vsCpuBtns=~/btn_VSCPU/btn_showAnalysis,~/btn_VSCPU/btn_menu,~/btn_VSCPU/btn_hint,~/btn_VSCPU/btn_mata " +
				"btn_VS2P=~/btn_VS2P vs2PBtns=~/btn_VS2P/btn_menu,~/btn_VS2P/btn_hint,~/btn_VS2P/btn_mata " +
				"btn_VSCPU_Rating=~/btn_VSCPU_Rating vsCpuRatingBtns=~/btn_VSCPU_Rating/btn_menu " +
				"btn_VSPAIR=~/btn_VSPAIR vsPairBtns=~/btn_VSPAIR/btn_menu,~/btn_VSPAIR/btn_pass " +
				"btn_Replay=~/btn_Replay vsReplayBtns=~/btn_Replay/btn_showAnalysis,~/btn_Replay/btn_menu,~/btn_Replay/btn_pauseReplay,~/btn_Replay/btn_startReplay,~/btn_Replay/btn_moveNext,~/btn_Replay/btn_movePrev,~/btn_Replay/btn_moveLast,~/btn_Replay/btn_moveFirst " +
				"btn_Input=~/btn_Input vsInputBtns=~/btn_Input/btn_menu,~/btn_Input/btn_movePrev " +
				"btn_Select=~/btn_Select vsSelectBtns=~/btn_Select/btn_back,~/btn_Select/btn_select " +
				"btn_Select_02=~/btn_Select_02 vsSelect2Btns=~/btn_Select_02/btn_back,~/btn_Select_02/btn_select " +
				"btn_Dojo=~/btn_Dojo vsDojoBtns=~/btn_Dojo/btn_menu,~/btn_Dojo/btn_tip,~/btn_Dojo/btn_mata " +
				"btn_Tume=~/btn_Tume vsTumeBtns=~/btn_Tume/btn_select,~/btn_Tume/btn_next,~/btn_Tume/btn_mata " +
				"btn_Tesuji=~/btn_Tesuji vsTesujiBtns=~/btn_Tesuji/btn_select,~/btn_Tesuji/btn_next,~/btn_Tesuji/btn_mata " +
				"btn_Room=~/btn_Room vsRoomBtns=~/btn_Room/btn_exit,~/btn_Room/btn_prev,~/btn_Room/btn_next",
			W + "GameRes/Menu_Root: Menu_Root menuBtns=~/MenuBtn_Resume,~/MenuBtn_Surrender,~/MenuBtn_SaveKifu,~/MenuBtn_Setting,~/MenuBtn_RotateBoard,~/MenuBtn_Exit dojoObj=UIRoot/DojoSettingWnd pairObj=UIRoot/PairSettingWnd ratingObj=UIRoot/RatingWnd",
			W + "GameRes/DMenu_Root: DMenu_Root dojoObj=UIRoot/DojoSettingWnd saveKifuBtn=~/DMenuBtn_SaveKifu restartBtn=~/DMenuBtn_Restart selectCharacterBtn=~/DMenuBtn_SelectCharacter exitBtn=~/DMenuBtn_Exit",
			W + "GameRes/PMenu_Root: PMenu_Root pairObj=UIRoot/PairSettingWnd saveKifuBtn=~/PMenuBtn_SaveKifu restartBtn=~/PMenuBtn_Restart selectCharacterBtn=~/PMenuBtn_SelectCharacter exitBtn=~/PMenuBtn_Exit",
			W + "GameRes/PMenuWin_Root: PMenuWin_Root pairObj=UIRoot/PairSettingWnd saveKifuBtn=~/PMenuWinBtn_SaveKifu storyBtn=~/PMenuWinBtn_Story",
			W + "GameRes/CR_Root: CR_Root",
			W + "GameRes/TR_Root: TR_Root",
			W + "GameRes/TS_Root: TS_Root",
			W + "GameRes/Event_Root: Event_Root btnSkip=~/btnSkip",
			W + "GameRes/Event_Root/btnSkip: click=OnClickSkipBtn",
			W + "GameRes/Ninteijo_Root: NinteijoWnd",
			"*GameMesStart: GameMesStartPrefab startTextures=#4",
			"*GameMesWin: GameMesWinPrefab",
			"*GameMesLose: GameMesLosePrefab loseTextures=#2",
			"*GameMesDrow: GameMesDrowPrefab drowTextures=#4",
			"*GameMesOute: GameMesOute light_eff=#3",
			"*GameMesOuteP: GameMesOuteP light_eff=#3",
			"*KakoiSenpoAnim: GameKakoiSenpeAnim Animation length=5 endEvent=AnimEndEvent",	// the scroll's clip calls AnimEndEvent at its end
			"*GraphDot: WMG_Node",
			"*GraphLine: WMG_Link",
		}.Concat(Tab(W + "GameSettingWnd/RuleSetTabPVC", "RuleSetTabPVC", 3, 3)).Concat(Tab(W + "GameSettingWnd/RuleSetTabPVP", "RuleSetTabPVP", 3, 3))
			.Concat(Tab(W + "DojoSettingWnd/DojoRuleTab", "DojoRuleTab", 3, 3)).Concat(Tab(W + "SettingWnd/OptionTab", "OptionTab", 6, 4)).ToArray();
	}
}
