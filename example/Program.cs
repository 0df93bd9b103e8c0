// The start: plays level N (1..8) of the game through the engine stand-in.
using System;

public static class Program
{
	public static int Main (string[] args)
	{
		int n;
		if (args.Length != 1 || !int.TryParse (args [0], out n) || n < 1 || n > 8) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- N   (N: the level, 1..8)");
			return 2;
		}
		Level level = Level.Build (n);
		Console.WriteLine ("Level " + n + ", boss " + level.boss.name);
		if (level.Play (Console.WriteLine) != null) return 0;
		Console.WriteLine ("TIME UP");
		return 1;
	}
}
