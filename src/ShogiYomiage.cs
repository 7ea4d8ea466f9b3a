/*
 * Builds spoken move announcements from pre-loaded voice clips. Awake loads four voice sets into
 * tables indexed by set and entry. YomiAgeGibo and YomiAgeNumber read the set from
 * Global.g_optionSetInfo.GetYomiageType and return unless it is 0 to 3 and m_bEnable is true. They
 * then append clips to m_SoundIDs in speaking order. Stopping and playback checks go through
 * SoundManager.m_pYomiSound.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 読み上げ
/// </summary>
public class ShogiYomiage : MonoBehaviour
{
	//---------------------------------------------
	// SEファイルリスト
	private const int SEQ_SE_SYOGI_KOMA_01 = 0;
	// sequence
	private const int WSDSET_BGM	= 0x02000000;	// sequence E PLAY_SEQMODE_SYSTEM,     True
	private const int WSDSET_SE		= 0x02000001;	// sequence E PLAY_SEQMODE_SYSTEM
	private const int WSDSET_Yomiage = 0x02000002;	// sequence E PLAY_SEQMODE_SYSTEM

	private const int SEQSET_SE		= 0x02000003;	// sequence E PLAY_SEQMODE_SYSTEM
	private const int BANK_SE		= 0x03000000;	// sequence E PLAY_SEQMODE_BANK
	private const int PLAYER_BGM	= 0x04000000;	// sequence A PLAY_SEQMODE_SYSTEM
	private const int PLAYER_SE		= 0x04000001;	// sequence A PLAY_SEQMODE_SYSTEM
	private const int PLAYER_KOMA	= 0x04000002;	// sequence A PLAY_SEQMODE_SYSTEM
	private const int PLAYER_YOMIAGE= 0x04000003;	// sequence A PLAY_SEQMODE_SYSTEM
	private const int PLAYER_SE2	= 0x04000004;	// sequence A PLAY_SEQMODE_SYSTEM
	private const int WARC_BGM		= 0x05000000;	// sequence R PLAY_SEQMODE_SYSTEM,     True
	private const int WARC_SE		= 0x05000001;	// sequence R PLAY_SEQMODE_SYSTEM
	private const int WARC_YOMIAGE	= 0x05000002;	// sequence R PLAY_SEQMODE_SYSTEM

	/// <summary>
	/// Indexed by voice set 0 to 3; each entry holds that set's clip 001 to 004.
	/// </summary>
	private AudioClip[] IDR_WAVE_SENTE_1 = new AudioClip[4];
	private AudioClip[] IDR_WAVE_SENTE_2 = new AudioClip[4];
	private AudioClip[] IDR_WAVE_SENTE_3 = new AudioClip[4];
	private AudioClip[] IDR_WAVE_SENTE_4 = new AudioClip[4];
	/// <summary>
	/// Index 81 is reserved for the nX == 100 case; indices 0 to 80 are ordinary squares.
	/// </summary>
	private AudioClip[,] IDR_WAVE_POS = new AudioClip[4, 82];
	private AudioClip[,] IDR_WAVE_GOMA = new AudioClip[4, 15];
	private AudioClip[,] IDR_WAVE_SETUMEI = new AudioClip[4, 10];
	private AudioClip[,] IDR_WAVE_NUMBER = new AudioClip[4, 9];


	public static ShogiYomiage Instance;


	// 音声ID群
	public List<AudioClip> m_SoundIDs;

	bool m_bEnable;						// 読み上げを有効にするか



	private void Awake()
	{
		Instance = this;

		m_bEnable = true;

		// WAVE
		//-----------------------default

		// ０オリジン 0 default 1 hoshino 2 kirari 3 nikori
		IDR_WAVE_SENTE_1[0] = Resources.Load("Sound/Yomiage/default/001_zahyou_default") as AudioClip;		// 先手
		IDR_WAVE_SENTE_2[0] = Resources.Load("Sound/Yomiage/default/002_zahyou_default") as AudioClip;		// 下手
		IDR_WAVE_SENTE_3[0] = Resources.Load("Sound/Yomiage/default/003_zahyou_default") as AudioClip;		// 先手
		IDR_WAVE_SENTE_4[0] = Resources.Load("Sound/Yomiage/default/004_zahyou_default") as AudioClip;		// 下手

		for (int i = 0; i < 82; i++)
		{
			// Files are numbered contiguously per voice set: 001 to 004 are the player clips, 005
			// to 086 are positions, 087 to 101 are pieces, 102 to 111 are notes, and 112 to 120 are
			// the numbers 1 to 9. For example, i = 0 loads "005_zahyou_default". A missing file
			// leaves a null entry.
			IDR_WAVE_POS[0, i] = Resources.Load("Sound/Yomiage/default/" + (i + 5).ToString("D3") + "_zahyou_default") as AudioClip;
		}

		for (int i = 0; i < 15; i++)
		{
			IDR_WAVE_GOMA[0, i] = Resources.Load("Sound/Yomiage/default/" + (i + 87).ToString("D3") + "_zahyou_default") as AudioClip;
		}

		for (int i = 0; i < 10; i++)
		{
			IDR_WAVE_SETUMEI[0, i] = Resources.Load("Sound/Yomiage/default/" + (i + 102).ToString("D3") + "_zahyou_default") as AudioClip;
		}

		for (int i = 0; i < 9; i++)
		{
			IDR_WAVE_NUMBER[0, i] = Resources.Load("Sound/Yomiage/default/" + (i + 112).ToString("D3") + "_zahyou_default") as AudioClip;
		}

		//----------------------hoshino

		// ０オリジン 0 default 1 hoshino 2 kirari 3 nikori
		IDR_WAVE_SENTE_1[1] = Resources.Load("Sound/Yomiage/hoshino/001_zahyou_hoshino") as AudioClip;		// 先手
		IDR_WAVE_SENTE_2[1] = Resources.Load("Sound/Yomiage/hoshino/002_zahyou_hoshino") as AudioClip;		// 下手
		IDR_WAVE_SENTE_3[1] = Resources.Load("Sound/Yomiage/hoshino/003_zahyou_hoshino") as AudioClip;		// 先手
		IDR_WAVE_SENTE_4[1] = Resources.Load("Sound/Yomiage/hoshino/004_zahyou_hoshino") as AudioClip;		// 下手

		// Sets 1, 2 and 3 repeat the set-0 loading, each with its own folder and filename suffix.
		for (int i = 0; i < 82; i++)
		{
			IDR_WAVE_POS[1, i] = Resources.Load("Sound/Yomiage/hoshino/" + (i + 5).ToString("D3") + "_zahyou_hoshino") as AudioClip;
		}

		for (int i = 0; i < 15; i++)
		{
			IDR_WAVE_GOMA[1, i] = Resources.Load("Sound/Yomiage/hoshino/" + (i + 87).ToString("D3") + "_zahyou_hoshino") as AudioClip;
		}

		for (int i = 0; i < 10; i++)
		{
			IDR_WAVE_SETUMEI[1, i] = Resources.Load("Sound/Yomiage/hoshino/" + (i + 102).ToString("D3") + "_zahyou_hoshino") as AudioClip;
		}

		for (int i = 0; i < 9; i++)
		{
			IDR_WAVE_NUMBER[1, i] = Resources.Load("Sound/Yomiage/hoshino/" + (i + 112).ToString("D3") + "_zahyou_hoshino") as AudioClip;
		}

		//------------------kirari

		// ０オリジン 0 default 1 hoshino 2 kirari 3 nikori
		IDR_WAVE_SENTE_1[2] = Resources.Load("Sound/Yomiage/kirari/001_zahyou_kirari") as AudioClip;		// 先手
		IDR_WAVE_SENTE_2[2] = Resources.Load("Sound/Yomiage/kirari/002_zahyou_kirari") as AudioClip;		// 下手
		IDR_WAVE_SENTE_3[2] = Resources.Load("Sound/Yomiage/kirari/003_zahyou_kirari") as AudioClip;		// 先手
		IDR_WAVE_SENTE_4[2] = Resources.Load("Sound/Yomiage/kirari/004_zahyou_kirari") as AudioClip;		// 下手

		for (int i = 0; i < 82; i++)
		{
			IDR_WAVE_POS[2, i] = Resources.Load("Sound/Yomiage/kirari/" + (i + 5).ToString("D3") + "_zahyou_kirari") as AudioClip;
		}

		for (int i = 0; i < 15; i++)
		{
			IDR_WAVE_GOMA[2, i] = Resources.Load("Sound/Yomiage/kirari/" + (i + 87).ToString("D3") + "_zahyou_kirari") as AudioClip;
		}

		for (int i = 0; i < 10; i++)
		{
			IDR_WAVE_SETUMEI[2, i] = Resources.Load("Sound/Yomiage/kirari/" + (i + 102).ToString("D3") + "_zahyou_kirari") as AudioClip;
		}

		for (int i = 0; i < 9; i++)
		{
			IDR_WAVE_NUMBER[2, i] = Resources.Load("Sound/Yomiage/kirari/" + (i + 112).ToString("D3") + "_zahyou_kirari") as AudioClip;
		}

		//--------------------nikori

		// ０オリジン 0 default 1 hoshino 2 kirari 3 nikori
		IDR_WAVE_SENTE_1[3] = Resources.Load("Sound/Yomiage/nikori/001_zahyou_nikori") as AudioClip;		// 先手
		IDR_WAVE_SENTE_2[3] = Resources.Load("Sound/Yomiage/nikori/002_zahyou_nikori") as AudioClip;		// 下手
		IDR_WAVE_SENTE_3[3] = Resources.Load("Sound/Yomiage/nikori/003_zahyou_nikori") as AudioClip;		// 先手
		IDR_WAVE_SENTE_4[3] = Resources.Load("Sound/Yomiage/nikori/004_zahyou_nikori") as AudioClip;		// 下手

		for (int i = 0; i < 82; i++)
		{
			IDR_WAVE_POS[3, i] = Resources.Load("Sound/Yomiage/nikori/" + (i + 5).ToString("D3") + "_zahyou_nikori") as AudioClip;
		}

		for (int i = 0; i < 15; i++)
		{
			IDR_WAVE_GOMA[3, i] = Resources.Load("Sound/Yomiage/nikori/" + (i + 87).ToString("D3") + "_zahyou_nikori") as AudioClip;
		}

		for (int i = 0; i < 10; i++)
		{
			IDR_WAVE_SETUMEI[3, i] = Resources.Load("Sound/Yomiage/nikori/" + (i + 102).ToString("D3") + "_zahyou_nikori") as AudioClip;
		}

		for (int i = 0; i < 9; i++)
		{
			IDR_WAVE_NUMBER[3, i] = Resources.Load("Sound/Yomiage/nikori/" + (i + 112).ToString("D3") + "_zahyou_nikori") as AudioClip;
		}

	}

	void Start()
	{
	}

	void Update()
	{
	}


	/// <summary>
	/// 読み上げを途中で止める
	/// </summary>
	public void YomiAgeSoundStop()
	{

		if (!m_bEnable)
		{
			return;
		}

		// Nothing stops while m_bEnable is false.
		SoundManager.m_pYomiSound.StopSoundList();

	}

	// 読み上げを開始する
	void YomiAgeStart()
	{

		if (!m_bEnable)
		{
			return;
		}

		// Called by YomiAgeNumber, so each number announcement starts from an empty list.
		m_SoundIDs.Clear();                                                // ID削除
	}


	/// <summary>
	/// 読み上げ終了
	/// </summary>
	void YomiAgeEndRealPlay()
	{

		if (!m_bEnable)
		{
			return;
		}

	}

	/// <summary>
	/// 読み上げ中かどうか
	/// </summary>
	/// <returns>読み上げ中かどうか</returns>
	public bool IsSoundPlay()
	{
		// True while the sound list played through SoundManager.m_pYomiSound is running.
		if (SoundManager.m_pYomiSound.IsSoundListPlay())
		{
			return true;
		}
		if (SoundManager.m_pYomiSound.IsSoundListPlay())
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 読み上げ
	/// ゲーム開始
	/// </summary>
	public void YomiAgeGame(int nMode) { }
	/// <summary>
	/// 読み上げ
	/// 規定読み上げ
	/// </summary>
	public void YomiAgeRule(int nMode) { }

	/// <summary>
	/// 読み上げ
	/// 棋譜読み上げ
	/// </summary>
	public void YomiAgeGibo(int nSente, int nX, int nY, int nGoma, int nInfo)
	{
		// An out-of-range voice type returns before any logging or list change.
		int nReadType = Global.g_optionSetInfo.GetYomiageType();
		if (nReadType < 0 || nReadType > 3)
			return;

		if (!m_bEnable)
		{
			return;
		}

		Debug.LogFormat("YomiAgeGibo : " + nSente.ToString() + ", " + nX.ToString() + ", " + nY.ToString() + ", " + nGoma.ToString() + ", " + nInfo.ToString() + nReadType.ToString() + "\r\n");

		int nPos;
		// An nX of 100 bypasses the square formula and later selects POS entry 81.
		if (nX == 100)
		{
			nPos = 100;
		}
		else
		{
			// For nX and nY from 1 to 9, nPos runs from 10 to 90. For example, nX 7 and nY 6 give
			// 69, which is index 59, file 064.
			nPos = (nX * 9) + nY;
		}

		// Entries are appended to m_SoundIDs as it stands; only YomiAgeNumber clears it first
		// through YomiAgeStart.
		int nCurrentPlayer = nSente;
		int nPieceID = nGoma;
		int nPos1 = nPos;

		int sFlag = nInfo;
		int nFlag;

		// 先後
		switch (nCurrentPlayer)
		{
			// Players 1 to 4 select SENTE_1 to SENTE_4; any other value adds no player clip.
			case 1:
				m_SoundIDs.Add(IDR_WAVE_SENTE_1[nReadType]);
				break;
			case 2:
				m_SoundIDs.Add(IDR_WAVE_SENTE_2[nReadType]);
				break;
			case 3:
				m_SoundIDs.Add(IDR_WAVE_SENTE_3[nReadType]);
				break;
			case 4:
				m_SoundIDs.Add(IDR_WAVE_SENTE_4[nReadType]);
				break;
		}

		// 座標
		if (nPos1 >= 10 && nPos1 < 100)
		{
			m_SoundIDs.Add(IDR_WAVE_POS[nReadType, nPos1 - 10]);
		}
		else if (nPos1 == 100)
		{
			m_SoundIDs.Add(IDR_WAVE_POS[nReadType, 81]);
		}

		// 駒
		m_SoundIDs.Add(IDR_WAVE_GOMA[nReadType, nPieceID - 1]);

		// 注釈
		while (sFlag != 0)
		{
			nFlag = sFlag & 0xf;
			m_SoundIDs.Add(IDR_WAVE_SETUMEI[nReadType, nFlag - 1]);
			sFlag = (sFlag >> 4);
		}

		YomiAgeEndRealPlay();
	}

	/// <summary>
	/// 読み上げ
	/// 残り○○残しなど
	///  nTimeInfo:STATICの親
	/// </summary>
	public void YomiAgeNogori(int nTimeInfo) { }

	/// <summary>
	/// 読み上げ
	/// 数字
	/// </summary>
	public void YomiAgeNumber(int nNumber)
	{
		int nReadType = Global.g_optionSetInfo.GetYomiageType();
		if (nReadType < 0 || nReadType > 3)
			return;
		if (!m_bEnable)
		{
			return;
		}

		YomiAgeStart();

		// nNumber must be 1 to 9; for example, 1 gives index 0, file 112.
		m_SoundIDs.Add(IDR_WAVE_NUMBER[nReadType, nNumber - 1]);

		YomiAgeEndRealPlay();
	}

	/// <summary>
	/// 読み上げ
	/// 秒
	/// </summary>
	public void YomiAgeSecond(int nTimeInfo) { }

	/// <summary>
	/// 読み上げ
	/// 持ち時間
	///  nTimeInfo:STATICの親
	/// </summary>
	public void YomiAgeThinkingTime(int nTimeInfo) { }

	/// <summary>
	/// 読み上げ
	/// 二人打ち時間確認
	///  nTimeInfo:STATICの親
	/// </summary>
	public void YomiAgeTimeInfo(int nTimeInfo) { }
}
