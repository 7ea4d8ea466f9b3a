/*
 * Runs the boot sequence. After short delays it loads pad settings and shows the logo, then swaps
 * to a loading panel while a worker thread builds the engine and reads its data files, and finally
 * loads the Main scene. The coroutine and the thread share one flag: it is set to 1 before the
 * thread starts and reset to 0 by the thread, and the coroutine polls it each frame. Meanwhile a
 * spinner on the loading panel turns in fixed steps.
 */
using System.Collections;
using System.Threading;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoad : MonoBehaviour {
    public GameObject	logoPanelObj;
    public GameObject	loadingPanelObj;
    public Transform	rotateRoot;
    private float		timeInterval = 0.1f;
    private float		tmp;
    public Thread		m_EngineLoadThread;
    private long		m_nLockEngineLoadThreadStatus;
    private string		m_strAppPath;

    #region Unity関数
    private IEnumerator Start() {
        yield return new WaitForSeconds(1);
        InputManager.Instance.LoadPadConfig();
        yield return new WaitForSeconds(1);
        logoPanelObj.SetActive(true);
        StartCoroutine(ShowLoadingPanel(3.5f));
    }
    void Awake() {
        m_nLockEngineLoadThreadStatus = 0;
        // The path is cached here because the worker thread builds file paths from it, and Unity
        // APIs such as Application.dataPath are meant to be called from the main thread.
        m_strAppPath = Application.dataPath;
    }
    #endregion


    private IEnumerator ShowLoadingPanel( float time ) {
        yield return new WaitForSeconds( time );
        logoPanelObj.SetActive( false );
        loadingPanelObj.SetActive( true );
        m_EngineLoadThread = new Thread( () => { try { EngineLoadFunc(); } catch ( System.Exception e ) { Debug.LogException( e ); Interlocked.Exchange( ref m_nLockEngineLoadThreadStatus, 0 ); } } );
        Interlocked.Exchange( ref m_nLockEngineLoadThreadStatus, 1 );	// 小生値は書き込みのみなのでLockではなくアトミック
        // The flag is raised before Start, so the poll loop below cannot read 0 before the worker
        // has run.
        m_EngineLoadThread.Start();
        // The flag is cleared at the end of EngineLoadFunc, or when it throws (logged above).
        while ( Interlocked.Read( ref m_nLockEngineLoadThreadStatus ) != 0 ) {
            yield return null;
        }
        AsyncOperation AO = SceneManager.LoadSceneAsync( "Main" );
        // With activation held back, the load stops at progress 0.9, where Unity waits until
        // allowSceneActivation becomes true.
        AO.allowSceneActivation = false;
        while ( AO.progress < 0.9f ) {
            yield return null;
        }
        AO.allowSceneActivation = true;
    }

    //ローディング回転
    void FixedUpdate() {
        // Each step turns the spinner 22.5 degrees clockwise, and steps are at least 0.1 s apart,
        // so a full turn of 16 steps takes at least 1.6 seconds.
        if ( Time.time - tmp > timeInterval ) {
            tmp = Time.time;
            rotateRoot.localEulerAngles -= new Vector3( 0, 0, 22.5f );
        }
    }


    public void EngineLoadFunc() {
        GameExtern.ShogiDXLib.DoConstructEngine();

        // The five opening files are pre-read into indices 0 to 4, and only the first is then
        // fully read into index 0.
        GameExtern.ShogiDXLib.DoSS_PreReadJongJokFile( GetConvertedPath( "data/joseki/jyoseki9_0_2.kcj" ), 0 );
        GameExtern.ShogiDXLib.DoSS_PreReadJongJokFile( GetConvertedPath( "data/joseki/jyoseki8_0_0.kcj" ), 1 );
        GameExtern.ShogiDXLib.DoSS_PreReadJongJokFile( GetConvertedPath( "data/joseki/jyoseki8_0_1.kcj" ), 2 );
        GameExtern.ShogiDXLib.DoSS_PreReadJongJokFile( GetConvertedPath( "data/joseki/jyoseki7_2_0.kcj" ), 3 );
        GameExtern.ShogiDXLib.DoSS_PreReadJongJokFile( GetConvertedPath( "data/joseki/jyoseki7_2_1.kcj" ), 4 );

        GameExtern.ShogiDXLib.DoSS_ReadJongJokFile( GetConvertedPath( "data/joseki/jyoseki9_0_2.kcj" ), 0 );
        GameExtern.ShogiDXLib.DoSS_ReadJongJokFile_Dojo( null, -1 );

        GameExtern.ShogiDXLib.DoSS_ReadPatternFile( GetConvertedPath( "data/pattern/ProPattern.kcj" ) );
        GameExtern.ShogiDXLib.DoSS_ReadHalfPatternFile( GetConvertedPath( "data/pattern/HalfPattern.kcj" ) );
        GameExtern.ShogiDXLib.DoReadOtiJongsok( GetConvertedPath( "data/pattern/oti.kcj" ) );


        Interlocked.Exchange( ref m_nLockEngineLoadThreadStatus, 0 );	// 小生値は書き込みのみなのでLockではなくアトミック
    }



    private byte[] GetConvertedPath( string path ) {
        if ( path.Equals( "" ) ) {
            // An empty path yields null. Otherwise the path is joined under the app data folder;
            // for example "data/pattern/oti.kcj" becomes the data path plus
            // /StreamingAssets/Contents/data/pattern/oti.kcj.
            return null;
        }
        string r_path = m_strAppPath + "/StreamingAssets/Contents/" + path;


        // cpp側にはShift-JISで渡す
        return Encoding.GetEncoding( 932 ).GetBytes( r_path );
    }
}
