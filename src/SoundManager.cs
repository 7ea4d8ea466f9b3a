/*
 * Plays every game sound through one component that other code reaches through the static Me and
 * m_pYomiSound references set in Awake. Each channel (BGM, jingle, SE, piece sounds, read-aloud,
 * countdown) has its own AudioSource and a state flag. A Play method stops its channel, records
 * the index and state, loads the clip from Resources on first use into a cached array, and then
 * plays it. Countdown voices differ: all of them are loaded up front in Awake. Read-aloud clips
 * come from a queue on ShogiYomiage.Instance, which FixedUpdate and a coroutine drain one clip at
 * a time; a generation counter lets StopSoundList cancel a clip that is still waiting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game;

public class SoundManager : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it; it guards m_nListPlayState and m_nListGeneration, which
	/// FixedUpdate, the read-aloud coroutine and StopSoundList all touch.
	/// </summary>
	private static readonly object m_lockStateObject = new object();

	public enum SOUND_STATE : int
	{
		SND_PLAYING = 0,
		SND_STOPED = 1,
		SND_PAUSED = 2
	}

	/// <summary>
	/// Channel numbers for the private Stop helper, which uses them only to pick the state flag to
	/// clear; CHANNEL_COUNT comes out as 8, the number of channels before it.
	/// </summary>
	public enum CHNL : int
	{
		CHNL_BGM = 0, CHNL_TITLE, CHNL_MAINMENU, CHNL_JINGLE, CHNL_SE, CHNL_KOMA, CHNL_YOMIAGE, CHNL_BYOYOMI,

		CHANNEL_COUNT
	}

	/// <summary>
	/// Positions in jingleAudioClipStr, matching its order entry for entry.
	/// </summary>
	private const int WSD_START = 0;
	private const int WSD_WIN   = 1;
	private const int WSD_LOSE  = 2;
	private const int WSD_DRAW  = 3;

	/// <summary>
	/// Positions in seAudioClipStr, matching its order entry for entry.
	/// </summary>
	private const int WSD_SE_CHESCLOCK_COUNTDOWN = 0;
	private const int WSD_SE_CHESCLOCK_TIMEUP = 1;
	private const int WSD_SE_SYOGI_CANCEL = 2;
	private const int WSD_SE_SYOGI_CURSOR = 3;
	private const int WSD_SE_SYOGI_GAMECURSOR = 4;
	private const int WSD_SE_SYOGI_MENUOPEN = 5;
	private const int WSD_SE_SYOGI_NO = 6;
	private const int WSD_SE_SYOGI_SET = 7;
	private const int WSD_SE_OK = 8;
	private const int WSD_SE_NG = 9;
	private const int WSD_SE_OUTE = 10;

	public AudioSource bgmAudioSource;
	public AudioSource jingleAudioSource;
	public AudioSource seAudioSource;
	public AudioSource komaAudioSource;

	public AudioSource yomiageAudioSource;
	public AudioSource byoyomiAudioSource;

	/// <summary>
	/// Both are set to this instance in Awake, so they stay null until the component has awoken,
	/// and they point at the last SoundManager to awake.
	/// </summary>
	public static SoundManager Me = null;
	public static SoundManager m_pYomiSound = null;

	private int m_nBgmIndex;
	private SOUND_STATE m_nBgmState;

	private SOUND_STATE m_nTitleState;

	private int m_nMenuIndex;
	private SOUND_STATE m_nMenuState;

	private int m_nJingleIndex;
	private SOUND_STATE m_nJingleState;

	private int m_nSeIndex;
	private SOUND_STATE m_nSeState;

	private int m_nKomaIndex;
	private SOUND_STATE m_nKomaState;
	private int m_nYomiageIndex;
	private SOUND_STATE m_nYomiageState;
	private int m_nByoyomiIndex;
	private SOUND_STATE m_nByoyomiState;

	/// <summary>
	/// Whether a queued read-aloud clip is in flight; it is read and written only under
	/// m_lockStateObject.
	/// </summary>
	private SOUND_STATE m_nListPlayState;
	/// <summary>
	/// StopSoundList bumps this; a waiting coroutine compares it with the value it captured to
	/// learn that it was cancelled.
	/// </summary>
	private int m_nListGeneration;

	/// <summary>
	/// GameEngine.WSD_BGM_* index these six names (bgmAudioClip has nine slots).
	/// </summary>
	private string[] bgmAudioClipStr = {
		"shogi_dx2_op",
		"shogi_dx2_setting",
		"shogi_dx2_game01",
		"shogi_dx2_game02",
		"shogi_dx2_game03",
		"shogi_dx2_tsume"
	};
	/// <summary>
	/// Resource names under Sound/Jingle/, indexed by the WSD_START to WSD_DRAW constants.
	/// </summary>
	private string[] jingleAudioClipStr = {
		"WSD_START",
		"WSD_WIN",
		"WSD_LOSE",
		"WSD_DRAW"
	};
	/// <summary>
	/// Resource names under Sound/SE/, indexed by the WSD_SE_* values.
	/// </summary>
	private string[] seAudioClipStr = {
		"WSD_SE_CHESCLOCK_COUNTDOWN",
		"WSD_SE_CHESCLOCK_TIMEUP",
		"WSD_SE_SYOGI_CANCEL",
		"WSD_SE_SYOGI_CURSOR",
		"WSD_SE_SYOGI_GAMECURSOR",
		"WSD_SE_SYOGI_MENUOPEN",
		"WSD_SE_SYOGI_NO",
		"WSD_SE_SYOGI_SET",
		"WSD_SE_OK",
		"WSD_SE_NG",
		"WSD_SE_OUTE"
	};
	/// <summary>
	/// Resource names under Sound/SE/koma/, indexed directly by PlayKoma.
	/// </summary>
	private string[] komaAudioClipStr = {
		"komaoto_big_01",
		"komaoto_big_02",
		"komaoto_big_03",
		"komaoto_big_04",
		"komaoto_big_05",
		"komaoto_small_01",
		"komaoto_small_02",
		"komaoto_small_03",
		"komaoto_double_01",
		"komaoto_double_02",
		"komaoto_double_03",
		"komaoto_double_04"
	};

	/// <summary>
	/// Full Resources paths with no prefix added, unlike the other arrays; PlayOtherJingle indexes
	/// it and caches the result in otherjingleAudioClip, which has the same 14 slots.
	/// </summary>
	private string[] otherjingleAudioClipStr	= {
		"Sound/Byoyomi/hoshino/byou-yomi_hoshino_16",
		"Sound/Byoyomi/kirari/byou-yomi_kirari_16",
		"Sound/Byoyomi/nikori/byou-yomi_nikori_16",
		"Sound/Jingle/shogi_dx2_SE_Makimono",						// 巻物
		"Sound/Jingle/shogi_dx2_jingle_syoujou",					// 詰将棋制覇
		"Sound/title/title_01",
		"Sound/title/title_02",
		"Sound/title/title_03",
		"Sound/title/title_04",
		"Sound/title/title_05",
		"Sound/title/title_06",
		"Sound/title/title_07",
		"Sound/title/title_08",
		"Sound/title/title_09"
	};

	/// <summary>
	/// First index is the voice set (0, 1 and 2 are the hoshino, kirari and nikori folders loaded
	/// in Awake); second index is the clip number minus one.
	/// </summary>
	AudioClip[,] byoyomiAudioClip = new AudioClip[3, 16];

	public AudioClip[] bgmAudioClip;
	public AudioClip[] jingleAudioClip;
	public AudioClip[] seAudioClip;
	public AudioClip[] komaAudioClip;

	/// <summary>
	/// Lazy cache filled by PlayOtherJingle.
	/// </summary>
	AudioClip[] otherjingleAudioClip = new AudioClip[14];


	void Awake() {
		Me = this;
		m_pYomiSound = this;

		m_nListPlayState = SOUND_STATE.SND_STOPED;
		m_nBgmState = SOUND_STATE.SND_STOPED;
		m_nTitleState = SOUND_STATE.SND_STOPED;
		m_nMenuState = SOUND_STATE.SND_STOPED;
		m_nJingleState = SOUND_STATE.SND_STOPED;
		m_nSeState = SOUND_STATE.SND_STOPED;
		m_nKomaState = SOUND_STATE.SND_STOPED;
		m_nYomiageState = SOUND_STATE.SND_STOPED;
		m_nByoyomiState = SOUND_STATE.SND_STOPED;

		// The public clip arrays are replaced here, so anything assigned to them before Awake is
		// dropped; every slot starts null so each Play method loads its clip on first use.
		bgmAudioClip = new AudioClip[9];
		for (int i = 0; i < 9; i++) {
			bgmAudioClip [i] = null;
		}

		jingleAudioClip = new AudioClip[4];
		for (int i = 0; i < 4; i++) {
			jingleAudioClip [i] = null;
		}	

		seAudioClip = new AudioClip[seAudioClipStr.Length];
		for (int i = 0; i < seAudioClipStr.Length; i++) {
			seAudioClip [i] = null;
		}	

		komaAudioClip = new AudioClip[komaAudioClipStr.Length];
		for (int i = 0; i < komaAudioClipStr.Length; i++) {
			komaAudioClip [i] = null;
		}

		// Countdown voices are loaded eagerly; ToString("D2") pads to two digits, so i = 0 loads
		// ..._01 and i = 15 loads ..._16.
		for (int i = 0; i < 16; i++) {
			string strTmp = "Sound/Byoyomi/hoshino/byou-yomi_hoshino_" + (i + 1).ToString ("D2");
			byoyomiAudioClip [0, i] = Resources.Load (strTmp) as AudioClip;
		}
		for (int i = 0; i < 16; i++) {
			string strTmp = "Sound/Byoyomi/kirari/byou-yomi_kirari_" + (i + 1).ToString ("D2");
			byoyomiAudioClip [1, i] = Resources.Load (strTmp) as AudioClip;
		}
		for (int i = 0; i < 16; i++) {
			string strTmp = "Sound/Byoyomi/nikori/byou-yomi_nikori_" + (i + 1).ToString ("D2");
			byoyomiAudioClip [2, i] = Resources.Load (strTmp) as AudioClip;
		}
	}

	// Use this for initialization
	void Start (){
	}
	//-------------------------------------------------------------
	//読み上げ再生の待ちキューを処理する
	void FixedUpdate (){
		if (ShogiYomiage.Instance == null)
			return;
		
		// The next clip starts only when none is in flight; the state is set before the coroutine
		// starts, so a later FixedUpdate cannot start the same head clip twice.
		if ((ShogiYomiage.Instance.m_SoundIDs.Count > 0) && !IsSoundListPlay ()) {
			lock (m_lockStateObject) {
				m_nListPlayState = SOUND_STATE.SND_PLAYING;
			}

			// The wait equals the head clip's length, so the clip leaves the queue once it has
			// finished playing.
			StartCoroutine (RemoveAudioClipAfterPlay (ShogiYomiage.Instance.m_SoundIDs[0].length));
		 }
	}

	//-------------------------------------------------------------
	private System.Collections.IEnumerator RemoveAudioClipAfterPlay(float delay){
		// Captures the generation so a StopSoundList call during the wait can be detected
		// afterwards.
		int nGeneration;
		lock (m_lockStateObject) {
			nGeneration = m_nListGeneration;
		}
		// The clip stays at the head of the queue while it plays and is removed only after the
		// wait.
		yomiageAudioSource.PlayOneShot(ShogiYomiage.Instance.m_SoundIDs[0]);

		yield return new WaitForSeconds (delay);

		lock (m_lockStateObject) {
			// Cancelled: StopSoundList has already cleared the queue and reset the state, so
			// removing the head now would drop a clip queued after the stop.
			if (nGeneration != m_nListGeneration) {
				yield break;
			}
			m_nListPlayState = SOUND_STATE.SND_STOPED;
		}

		// Guards against a queue emptied during the wait.
		if (ShogiYomiage.Instance.m_SoundIDs.Count != 0) {
			ShogiYomiage.Instance.m_SoundIDs.RemoveAt (0);
		}
	}

	//-------------------------------------------------------------
	public int GetBGMIndex() {
		return this.m_nBgmIndex;
	}

	//-------------------------------------------------------------
	public bool PlayBGM(int nBgmIndex){
		// Asking for the BGM that is already playing returns false and leaves it running instead
		// of restarting it.
		if(m_nBgmState == SOUND_STATE.SND_PLAYING && m_nBgmIndex == nBgmIndex) {
			return false;
		}
		StopBGM();

		this.m_nBgmState = SOUND_STATE.SND_PLAYING;
		this.m_nBgmIndex = nBgmIndex;
		if (bgmAudioClip [m_nBgmIndex] == null) {
			bgmAudioClip [nBgmIndex] = Resources.Load ("Sound/BGM/" + bgmAudioClipStr [nBgmIndex]) as AudioClip;
		}

		this.bgmAudioSource.clip = bgmAudioClip[m_nBgmIndex];
		// BGM loops until StopBGM or another PlayBGM call.
		this.bgmAudioSource.loop = true;
		this.bgmAudioSource.Play();

		return true;
	}

	public bool PlayJingle(int nIndex){
		// Stopping first means only one jingle plays at a time; this method always returns true.
		StopJingle();
		this.m_nJingleIndex = nIndex;
		this.m_nJingleState = SOUND_STATE.SND_PLAYING;

		if (jingleAudioClip [m_nJingleIndex] == null) {
			jingleAudioClip [m_nJingleIndex] = Resources.Load ("Sound/Jingle/" + jingleAudioClipStr [m_nJingleIndex]) as AudioClip;;
		}
		jingleAudioSource.PlayOneShot (jingleAudioClip [m_nJingleIndex]);

		return true;
	}

	//-------------------------------------------------------------
	public bool PlayByoyomi(int nVoiceType, int nIndex) {
		StopJingle();
		this.m_nJingleIndex = nIndex;
		this.m_nJingleState = SOUND_STATE.SND_PLAYING;

		// Shares the jingle source and jingle state with PlayJingle. nIndex is offset by 4, so
		// nIndex 4 plays clip _01 and nIndex 19 plays _16 of the voice set that nVoiceType (0 to
		// 2) picks.
		jingleAudioSource.PlayOneShot (byoyomiAudioClip[nVoiceType, (this.m_nJingleIndex - 4)]);

		return true;
	}

	//-------------------------------------------------------------
	public bool PlayOtherJingle(int nIndex){
		// Uses the byoyomi source and state, not the jingle ones, so it can overlap a PlayJingle
		// or PlayByoyomi call.
		StopByoyomi();
		this.m_nByoyomiIndex = nIndex;
		this.m_nByoyomiState = SOUND_STATE.SND_PLAYING;
		//IDS_MAKIMONO　巻物
		if (otherjingleAudioClip [m_nByoyomiIndex] == null) {
			otherjingleAudioClip [m_nByoyomiIndex] = Resources.Load (otherjingleAudioClipStr [m_nByoyomiIndex]) as AudioClip;;
		}

		byoyomiAudioSource.PlayOneShot (otherjingleAudioClip [m_nByoyomiIndex]);

		return true;
	}

	//-------------------------------------------------------------
	public bool PlaySE(int nSeIndex){
		// Stopping before PlayOneShot cuts off the previous effect on this source.
		StopSE();
		this.m_nSeIndex = nSeIndex;
		this.m_nSeState = SOUND_STATE.SND_PLAYING;

		if (seAudioClip [m_nSeIndex] == null) {
			seAudioClip [m_nSeIndex] = Resources.Load ("Sound/SE/" + seAudioClipStr [m_nSeIndex]) as AudioClip;;
		}
		seAudioSource.PlayOneShot (seAudioClip[m_nSeIndex]);

		return true;
	}

	//-------------------------------------------------------------
	public bool PlayKoma(int nKomaIndex){
		// Cuts off the previous piece sound before the new one plays.
		StopKoma ();
		this.m_nKomaIndex = nKomaIndex;
		this.m_nKomaState = SOUND_STATE.SND_PLAYING;

		if (komaAudioClip [m_nKomaIndex] == null) {
			komaAudioClip [m_nKomaIndex] = Resources.Load ("Sound/SE/koma/" + komaAudioClipStr [m_nKomaIndex]) as AudioClip;
		}
		komaAudioSource.PlayOneShot (komaAudioClip [m_nKomaIndex]);

		return true;
	}

	//-------------------------------------------------------------
	public void StopSoundList() {
		// The source is stopped and the queue emptied; the generation bump then makes any waiting
		// coroutine exit without removing a queue entry.
		StopYomiage ();
		ShogiYomiage.Instance.m_SoundIDs.Clear ();
		lock(m_lockStateObject){
			m_nListGeneration++;
			m_nListPlayState = SOUND_STATE.SND_STOPED;			
		}
	}

	//-------------------------------------------------------------
	public bool StopBGM(){
		// Each public Stop method halts its AudioSource, then clears the matching state flag
		// through Stop.
		bgmAudioSource.Stop();
		return Stop((int)CHNL.CHNL_BGM);
	}

	//-------------------------------------------------------------
	public bool StopJingle(){
		jingleAudioSource.Stop();
		return Stop((int)CHNL.CHNL_JINGLE);
	}


	//-------------------------------------------------------------
	public bool StopByoyomi(){
		byoyomiAudioSource.Stop();
		return Stop((int)CHNL.CHNL_BYOYOMI);
	}

	public void FadeOutJingle(){
		// FadeOut stops the source afterwards and resets its volume to 1.
		StartCoroutine (FadeOut (jingleAudioSource, 0.25f));
	}

	//-------------------------------------------------------------
	public bool StopSE(){
		seAudioSource.Stop();
		return Stop((int)CHNL.CHNL_SE);
	}

	//-------------------------------------------------------------
	public bool StopKoma(){
		komaAudioSource.Stop();
		return Stop((int)CHNL.CHNL_KOMA);
	}

	//-------------------------------------------------------------
	public bool StopYomiage(){
		yomiageAudioSource.Stop();
		return Stop((int)CHNL.CHNL_YOMIAGE);
	}

	//-------------------------------------------------------------
	private bool Stop(int nChannelNum){
		// Updates bookkeeping only and never touches an AudioSource; it returns true for any
		// channel number, including one that matches no branch.
		if (nChannelNum == (int)CHNL.CHNL_BGM) {
			m_nBgmState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_TITLE) {
			m_nTitleState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_MAINMENU) {
			m_nMenuState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_JINGLE) {
			m_nJingleState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_SE) {
			m_nSeState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_KOMA) {
			m_nKomaState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_YOMIAGE) {
			m_nYomiageState = SOUND_STATE.SND_STOPED;
		}
		if (nChannelNum == (int)CHNL.CHNL_BYOYOMI) {
			m_nByoyomiState = SOUND_STATE.SND_STOPED;
		}

		return true;
	}


	public bool IsSoundListPlay()
	{
		lock(m_lockStateObject){
			return m_nListPlayState == SOUND_STATE.SND_PLAYING;
		}
	}

	public bool IsYomiagePlaying()
	{
		lock(m_lockStateObject){
			// True while a clip is in flight or any clip is still queued, so it stays true between
			// one clip ending and FixedUpdate starting the next.
			if (m_nListPlayState == SOUND_STATE.SND_PLAYING || ShogiYomiage.Instance.m_SoundIDs.Count > 0) {
				return true;
			} else {
				return false;
			}
		}
	}


	public IEnumerator FadeOut(AudioSource audioSource, float FadeTime)
	{
		float startVolume = audioSource.volume;
		while (audioSource.volume > 0) {
			// Each frame removes startVolume * deltaTime / FadeTime, so the volume reaches zero
			// after about FadeTime seconds: from 1.0 over 0.25 s at 60 fps that is about 0.067 per
			// frame, roughly 15 frames.
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
		}
		audioSource.Stop ();
		// Volume is reset to 1.0, not to startVolume.
		audioSource.volume = 1.0f;
	}

	public IEnumerator FadeIn(AudioSource audioSource, float FadeTime)
	{
		// Playback starts before the volume is set to 0; the volume then rises by deltaTime /
		// FadeTime per frame until it reaches 1.0, whatever it was before.
		audioSource.Play();
		audioSource.volume = 0f;
		while (audioSource.volume < 1.0f) {
			audioSource.volume += Time.deltaTime / FadeTime;
			yield return null;
		}
	}
}
