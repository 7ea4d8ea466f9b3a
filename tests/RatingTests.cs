using System.IO;
using Game;
using UnityEngine;
using Xunit;

public class RatingTests : System.IDisposable
{
	public void Dispose() => DojoHost.Done();

	// A win against an equal level: 15 points, a rise from 10級 to 9級 (100 points), saved; the
	// result, then the certificate, then the offer to save the kifu.
	[Fact]
	public void RatedWinRaisesRankShowsCertificateThenOffersSave()
	{
		string data = DojoHost.NewData();
		DojoHost.Play(data, "key A", "key A", "wait 2");
		ShogiWndMgr.Instance.mainMenuObj.SetActive(false);
		Global.g_userInfo.SetInitLevel(3);
		Global.g_userInfo.SetCurRating(90);
		Global.g_playRule.nCpuLevel = 3;
		GameEngine.OnGameEnd_Rating(0);

		string output = DojoHost.Play(null, "wait 1", "show msgText", "key A");
		Assert.Contains("15ポイント上がり、\\n105ポイントになりました。\\n9級に昇格しました。", output);
		NinteijoWnd certificate = GameRes.g_GameRes.ninteijo_Root.GetComponent<NinteijoWnd>();
		Assert.True(certificate.gameObject.activeSelf);
		Assert.Equal("I1_certificateClass_03", certificate.LevelImgObj.GetComponent<UITexture>().mainTexture.name);
		Assert.Contains("棋譜を保存しますか？", DojoHost.Play(null, "key A", "show msgText"));

		Global.g_userInfo.Reset();
		Assert.True(ShogiSaveData.g_shogiSaveData.CheckAllUserData());
		ShogiSaveData.g_shogiSaveData.LoadAllUserData();
		Assert.Equal(105, Global.g_userInfo.GetCurRating());
		Assert.Equal(4, Global.g_userInfo.GetCurLevel());
	}

	// From the window: 15級 as the starting rank, a rated game against the opponent it picks,
	// resigned: points go down and are saved, and after the save offer (no) the window is back;
	// format asks, then clears the rating.
	[Fact]
	public void RatedLossLowersPointsThenFormatResetsAfterAsking()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_2"));
		DojoHost.Play(null, "key A", "key A", "wait 6");
		int nCpuLevel = Global.g_playRule.nCpuLevel;
		DojoHost.UntilHumanTurn();
		DojoHost.Play(null, DojoHost.Resign);
		Assert.Contains("ポイント下がり", DojoHost.Play(null, "show msgText"));
		int nRating = Global.g_userInfo.GetCurRating();
		Assert.Equal(nCpuLevel > 1 ? 10 : 5, nRating);
		Assert.Contains("棋譜を保存しますか？", DojoHost.Play(null, "key A", "show msgText"));
		Assert.Contains("Text_1_2_2 \"00" + nRating.ToString("D2") + "\"", DojoHost.Play(null, "key A", "wait 3", "show SeisekiTab"));

		DojoHost.Play(null, "key Y", "key A");
		Assert.Equal(nRating, Global.g_userInfo.GetCurRating());
		DojoHost.Play(null, "key Y", "key LEFT", "key A");
		Assert.Equal(0, Global.g_userInfo.GetCurRating());
		Global.g_userInfo.SetCurRating(7);
		Assert.True(ShogiSaveData.g_shogiSaveData.CheckAllUserData());
		ShogiSaveData.g_shogiSaveData.LoadAllUserData();
		Assert.Equal(0, Global.g_userInfo.GetCurRating());
	}
}
