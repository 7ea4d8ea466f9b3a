using System;
using System.IO;

namespace Host
{
	// The start of the program: does Unity's part for the game's scripts (scenes, player loop, input).
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
			if (!Directory.Exists(data))
			{
				Console.WriteLine("no data folder: " + data);
				return 1;
			}
			var runner = new Runner(Path.GetFullPath(data), Console.Out);
			runner.Start();
			string line;
			while (!runner.Ended && (line = Console.ReadLine()) != null)
				runner.Run(line);
			return 0;
		}
	}
}
