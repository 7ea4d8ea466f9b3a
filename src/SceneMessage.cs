/*
 * Shows in-game messages through one shared window. The static entry point sets the label text,
 * makes the panel visible and fades the background and text in, and Close plays the reverse
 * animation. ME is set in Awake, so OnShowWindow works only after an instance has woken, and it
 * reaches the instance that woke last.
 */
using UnityEngine;
using System.Collections;
//ゲーム中のメッセージを一つのゲームオブジェクトで管理(Prefab)
public class SceneMessage : MonoBehaviour {
	public static SceneMessage ME;
	
	public GameObject msgBG;
	public GameObject msgText;
	
	void Awake() {
		ME = this;
		// Only the background is looked up by child name; msgText must already be assigned,
		// because InitAnimation uses it right away.
		this.msgBG		= this.transform.Find("msgWnd_BG").gameObject;
		InitAnimation();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	/*
	 * 必要なアニメーションをつける
	 */
	private void InitAnimation() {
		if( this.msgBG.GetComponent<AnimationSolver>() == null )
		{
			this.msgBG.AddComponent<AnimationSolver>();
		}
		if( this.msgText.GetComponent<AnimationSolver>() == null )
		{
			this.msgText.AddComponent<AnimationSolver>();
		}
	}
	
	/*
	 * 初期化
	 */
	void OnInitWindow( string str ) {
		//テキストのセット
		this.msgBG.GetComponent<AnimationSolver>().FadeIn( 0,0,0,0,Vector3.one*0.9f,Vector3.one*0.9f );
		this.msgText.GetComponent<UILabel>().text = str;
	}

	//メッセージウィンドウの表示
	public static void OnShowWindow( string msgText ) {
		ME.OnInitWindow( msgText );
		ME.StartCoroutine( ME.FadeIn(0) );
	}

	//メッセージウィンドウを閉じる
	public void Close () {
		FadeOutAnim();
		this.transform.GetComponent<UIPanel>().alpha 	= 0.0f;
	}
	
	// 0.5f待ち
	private IEnumerator FadeIn(float delay) {
		yield return new WaitForSeconds(delay);
		this.transform.GetComponent<UIPanel>().alpha 	= 1.0f;
		// Passes alpha 0 to 1 and scale 0.9 to full. FadeOutAnim passes the same values reversed.
		this.msgBG.GetComponent<AnimationSolver>().FadeIn(0, 1.0f/6.0f, 0.0f, 1.0f, Vector3.one * 0.9f, Vector3.one);
		this.msgText.GetComponent<AnimationSolver>().FadeIn(0, 1.0f/6.0f, 0.0f, 1.0f);
		yield return new WaitForSeconds(0.5f);
	}
	
	private void FadeOutAnim() {
		this.msgBG.GetComponent<AnimationSolver>().FadeIn(0, 1.0f/6.0f, 1.0f, 0.0f, Vector3.one, Vector3.one * 0.9f);
		this.msgText.GetComponent<AnimationSolver>().FadeIn(0, 1.0f/10, 1.0f, 0.0f);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
