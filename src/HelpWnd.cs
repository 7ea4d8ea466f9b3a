/*
 * Drives a paged help window that shows one texture per page, loaded from Resources by page
 * number, and turns pages with wrap-around from on-screen buttons or key presses. Awake makes sure
 * each animated part has an AnimationSolver and hides the window. OnShowWindow resets to the first
 * page, fades the buttons and board in, and accepts input after half a second. OnCommand is gated
 * by isEnableKey and plays a sound before turning a page or closing. Closing fades everything out,
 * asks ShogiWndMgr to switch windows, removes leftover tweens and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class HelpWnd : KeyEventHandler 
{
	//boolean
	private	bool	isEnableKey;
	
	//Object
	public GameObject btnBack;
	public GameObject btnPrev;
	public GameObject btnNext;
	public GameObject board;
	
	public GameObject			fadeBlack;
	
	//integer
	private int m_nPageNo;
	
	/// <summary>
	/// Page indexes run from 0 to 24, and UpdatePage turns index 0 into the texture
	/// manual_01_switch.
	/// </summary>
	private const int HELP_PAGE_COUNT = 25;
	
	/// <summary>
	/// Set in Awake, so it holds the most recently awoken window.
	/// </summary>
	public static HelpWnd Instance;
	
	private void Awake( ){
		Instance = this;
		
		// Later methods call GetComponent<AnimationSolver>() on these objects without null checks,
		// so each one gets an AnimationSolver here.
		if( transform.GetComponent<AnimationSolver>( ) == null )
			gameObject.AddComponent<AnimationSolver>( );
		if( btnBack.GetComponent<AnimationSolver>( ) == null )
			btnBack.AddComponent<AnimationSolver>( );
		if( btnPrev.GetComponent<AnimationSolver>( ) == null )
			btnPrev.AddComponent<AnimationSolver>( );
		if( btnNext.GetComponent<AnimationSolver>( ) == null )
			btnNext.AddComponent<AnimationSolver>( );
		if( board.GetComponent<AnimationSolver>( ) == null )
			board.AddComponent<AnimationSolver>( );
		if( fadeBlack.GetComponent<AnimationSolver>( ) == null )
			fadeBlack.AddComponent<AnimationSolver>( );
		
		// Starts hidden: with both ids at -1, HidePanel skips the window switch and only removes
		// tweens and deactivates after 0.33 s.
		StartCoroutine( HidePanel(0.33f,-1,-1) );
	}
	
	/// <summary>
	/// Removes any TweenPosition, TweenAlpha or TweenScale left on the board and the three buttons;
	/// fadeBlack is not included.
	/// </summary>
	public void DestroyBeforeAnimation( ){
		
		if(board.GetComponent<TweenPosition>() != null) Destroy(board.GetComponent<TweenPosition>());
		if(board.GetComponent<TweenAlpha>() != null) Destroy(board.GetComponent<TweenAlpha>());
		if(board.GetComponent<TweenScale>() != null) Destroy(board.GetComponent<TweenScale>());
		
		if(btnBack.GetComponent<TweenPosition>() != null) Destroy(btnBack.GetComponent<TweenPosition>());
		if(btnBack.GetComponent<TweenAlpha>() != null) Destroy(btnBack.GetComponent<TweenAlpha>());
		if(btnBack.GetComponent<TweenScale>() != null) Destroy(btnBack.GetComponent<TweenScale>());
		
		if(btnPrev.GetComponent<TweenPosition>() != null) Destroy(btnPrev.GetComponent<TweenPosition>());
		if(btnPrev.GetComponent<TweenAlpha>() != null) Destroy(btnPrev.GetComponent<TweenAlpha>());
		if(btnPrev.GetComponent<TweenScale>() != null) Destroy(btnPrev.GetComponent<TweenScale>());
		
		if(btnNext.GetComponent<TweenPosition>() != null) Destroy(btnNext.GetComponent<TweenPosition>());
		if(btnNext.GetComponent<TweenAlpha>() != null) Destroy(btnNext.GetComponent<TweenAlpha>());
		if(btnNext.GetComponent<TweenScale>() != null) Destroy(btnNext.GetComponent<TweenScale>());
		
	}
	
	public void OnInitWindow( ){
		
		SoundManager.m_pYomiSound.PlayBGM( Game.GameEngine.WSD_BGM_SETTING );
		
		btnBack.GetComponent<AnimationSolver>( ).SetInit( new Vector3(-770, -444, 0), 0f, Vector3.one );
		btnPrev.GetComponent<AnimationSolver>( ).SetInit( new Vector3(-404, -444, 0), 0f, Vector3.one );
		btnNext.GetComponent<AnimationSolver>( ).SetInit( new Vector3(404, -444, 0), 0f, Vector3.one );
		board.GetComponent<AnimationSolver>( ).SetInit( new Vector3(0, 0, 0), 0f, Vector3.one );
		
		m_nPageNo = 0;
		UpdatePage( );
	}
	
	public void OnShowWindow( ){
		
		// Resets the BGM, the button and board positions, and the page to 0 before fading in.
		this.OnInitWindow( );
		
		StartCoroutine( FadeInAnim(0f) );
		// Input stays off until 0.5 s after the window is shown.
		StartCoroutine( ChangeLockState( ) );
		
	}
	
	private IEnumerator ChangeLockState( ){
		yield return new WaitForSeconds( 0.5f );
		isEnableKey = true;
	}
	
	/// <summary>
	/// Input is turned off first, so no further command is taken during the fade-out.
	/// </summary>
	public void MyDestroy( int nTaskID, int nNextWnd ){
		
		isEnableKey = false;
		FadeoutAnim( nTaskID, nNextWnd );
		
	}
	
	private IEnumerator FadeInAnim( float delay ){
		
		yield return new WaitForSeconds( delay );
		
		transform.GetComponent<UIPanel>( ).alpha = 1f;
		
		btnBack.GetComponent<AnimationSolver>( ).FadeIn( 0.33f, 0.33f, new Vector3(-770, -444, 0),new Vector3(-770, -444, 0), 0f, 1f );
		btnPrev.GetComponent<AnimationSolver>( ).FadeIn( 0.33f, 0.33f, new Vector3(-404, -444, 0),new Vector3(-404, -444, 0), 0f, 1f );
		btnNext.GetComponent<AnimationSolver>( ).FadeIn( 0.33f, 0.33f, new Vector3(404, -444, 0),new Vector3(404, -444, 0), 0f, 1f );
		board.GetComponent<AnimationSolver>( ).FadeIn( 0.33f, 0.33f, new Vector3(0, 0, 0), new Vector3(0, 0, 0), 0f, 1f, Vector3.one, Vector3.one );
	}
	
	private void FadeoutAnim( int nTaskID, int nNextWnd ){
		
		btnBack.GetComponent<AnimationSolver>( ).FadeIn( 0f, 0.33f, 1f, 0f );
		btnPrev.GetComponent<AnimationSolver>( ).FadeIn( 0f, 0.33f, 1f, 0f );
		btnNext.GetComponent<AnimationSolver>( ).FadeIn( 0f, 0.33f, 1f, 0f );
		board.GetComponent<AnimationSolver>( ).FadeIn( 0f, 0.33f, 1f, 0f );
		// The hide waits the same 0.33 s as the fade-out calls before it switches windows.
		StartCoroutine( HidePanel( 0.33f, nTaskID, nNextWnd ) );
	}
	
	private IEnumerator HidePanel( float delay, int nTaskID = -1, int nWnd = -1 ){
		
		yield return new WaitForSeconds( delay );
		// Only non-negative ids switch windows, and the 0.2 s wait then delays cleanup and
		// deactivation.
		if( nTaskID >= 0 && nWnd >= 0 ){
			ShogiWndMgr.Instance.SwitchWindow( nTaskID, nWnd );
			yield return new WaitForSeconds( 0.2f );
		}
		
		DestroyBeforeAnimation( );
		
		gameObject.SetActive( false );
		
		// Alpha is set back to 1 while the object is inactive, because Update skips all key checks
		// whenever the panel alpha is 0.
		transform.GetComponent<UIPanel>( ).alpha = 1f;
	}
	
	public void OnCommand( string cmd ){
		
		// Both key presses and button clicks reach this method, and both are dropped while input
		// is disabled.
		if( isEnableKey == false ) return;
		
		switch( cmd ){
		case "btnBack":
			SoundManager.m_pYomiSound.PlaySE( Game.GameEngine.WSD_SE_SYOGI_CANCEL );
			MyDestroy( 0, (int)ShogiWndMgr.APP_WND_ID.APP_WND_TITLE );
			isEnableKey = false;
			break;
		case "btnPrev":
			SoundManager.m_pYomiSound.PlaySE( Game.GameEngine.WSD_SE_SYOGI_CURSOR );
			GoPrevPage( );
			break;
		case "btnNext":
			SoundManager.m_pYomiSound.PlaySE( Game.GameEngine.WSD_SE_SYOGI_CURSOR );
			GoNextPage( );
			break;
		}
	}
	
	private void UpdatePage( ){
		
		// D2 zero-pads the 1-based page number: index 0 gives manual_01_switch and index 24 gives
		// manual_25_switch.
		string textureName = string.Format( "manual_{0:D2}_switch", m_nPageNo+1 );
		
		// Resources.Load returns null for a missing asset, which leaves the board without a
		// texture.
		board.GetComponent<UITexture>( ).mainTexture = Resources.Load("UI/HELP/"+textureName) as Texture;
		
	}
	
	private void GoPrevPage( ){
		
		// Wraps backward: from 0 the pre-decrement gives -1, which becomes 24.
		if( --m_nPageNo < 0 ) m_nPageNo = HELP_PAGE_COUNT - 1;
		if( m_nPageNo >= HELP_PAGE_COUNT ) m_nPageNo = 0;
		UpdatePage( );
		
	}
	
	private void GoNextPage( ){
		
		// Wraps forward: from 24 the pre-increment gives 25, which becomes 0.
		if( ++m_nPageNo < 0 ) m_nPageNo = HELP_PAGE_COUNT - 1;
		if( m_nPageNo >= HELP_PAGE_COUNT ) m_nPageNo = 0;
		UpdatePage( );
		
	}
	
	public void EnableKey( bool enable )
	{
		isEnableKey = enable;
	}
	
	public bool IsEnableKey( ){
		return isEnableKey;
	}
	
	/// <summary>
	/// Key polling runs only while the panel is visible and input is enabled.
	/// </summary>
	private void Update( ){
		if( gameObject.GetComponent<UIPanel>( ).alpha == 0f ) 
			return;
		
		if( isEnableKey == false ) return;
		
		CheckKeyEvent( );
	}
	
	
	/// <summary>
	/// Held keys do nothing here; only presses turn pages or close the window.
	/// </summary>
	public override void OnKeyHold (KEYS key, int nController)
	{
		
	}
	
	
	/// <summary>
	/// Each key pair plays the matching button's click animation and then sends the same command
	/// that clicking that button sends.
	/// </summary>
	public override void OnKeyPress (KEYS key, int nController)
	{
		switch( key ){
		case KEYS.LEFT:
		case KEYS.ALT_LEFT:
			btnPrev.GetComponent<AnimationSolver>( ).ClickCmdButton( );
			OnCommand( "btnPrev" );
			break;
		case KEYS.RIGHT:
		case KEYS.ALT_RIGHT:
			btnNext.GetComponent<AnimationSolver>( ).ClickCmdButton( );
			OnCommand( "btnNext" );
			break;
		case KEYS.B:
		case KEYS.ALT_B:
			btnBack.GetComponent<AnimationSolver>( ).ClickCmdButton( );
			OnCommand( "btnBack" );
			break;
		}
	}
}
