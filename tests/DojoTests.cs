using System;
using System.IO;
using Game;
using Host;
using UnityEngine;
using Xunit;

// Runs the game from the start on a fresh data folder and types the commands (issue #9 jobs).
static class DojoHost
{
	public static string NewData()
	{
		string data = Path.Combine(Path.GetTempPath(), "dojo-" + Guid.NewGuid().ToString("N"));
		string from = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "StreamingAssets");
		foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = data + "/StreamingAssets" + f.Substring(from.Length);
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		return data;
	}

	static Runner runner;
	static StringWriter output;

	// The first call starts the game on data; later calls (data null) go on typing into the same
	// game. Returns what the game printed meanwhile.
	public static string Play(string data, params string[] commands)
	{
		TextWriter console = Console.Out;
		if (data != null)
			output = new StringWriter();
		int from = output.GetStringBuilder().Length;
		Console.SetOut(output);
		try
		{
			if (data != null)
			{
				runner = new Runner(data, output);
				runner.Start();
			}
			foreach (string c in commands)
				runner.Run(c);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString().Substring(from);
	}

	// Title, start anew (a new save), then that main menu button.
	public static string[] Menu(string button) => new[] { "key A", "key A", "wait 2", "click " + button };
}

public class DojoTests
{
	// Character 3 of the easy hall stays locked until a pair win opens it.
	[Fact]
	public void LockedCharacterStaysLockedUntilThePairRecordOpensIt()
	{
		DojoHost.Play(DojoHost.NewData(), DojoHost.Menu("MenuBtn_4"));
		string output = DojoHost.Play(null, "key A", "key RIGHT", "key RIGHT", "key RIGHT", "key A", "show DojoSettingWnd");
		Assert.Contains("WSD_SE_SYOGI_NO", output);
		Assert.Contains("DojoCharTab", output);

		Global.g_userInfo.SetPairChara(1);
		Global.g_userInfo.AddPairWin();
		output = DojoHost.Play(null, "key A", "show DojoSettingWnd");
		Assert.Contains("DojoRuleTab", output);
		Assert.Equal(3, Global.g_userInfo.GetDojoChara());
	}
}
