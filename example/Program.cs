using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Usage: Example &lt;Scene&gt; [seconds] [click &lt;path&gt; | tap &lt;path&gt; | drag &lt;from&gt; &lt;to&gt; | &lt;seconds&gt;]...
/// Starts the scene, runs the given seconds (3 by default), then plays each action in order, each followed
/// by a fifth of a second of frames (a bare number runs that many seconds), and prints the active tree.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args[0]);
		Host.Run(args.Length > 1 && Seconds(args[1], out float first) ? first : 3);
		for (int next = args.Length > 1 && Seconds(args[1], out _) ? 2 : 1; next < args.Length; next++)
		{
			string verb = args[next];
			if (Seconds(verb, out float wait)) { Host.Run(wait); continue; }
			if (verb == "click") Host.Click(args[++next]);
			else if (verb == "tap") Host.Tap(args[++next]);
			else if (verb == "drag") { Host.Drag(args[next + 1], args[next + 2]); next += 2; }
			else throw new ArgumentException("Unknown action " + verb);
			Host.Run(0.2f);
		}
		Console.Write(Host.Tree());
		return Engine.exceptions.Count == 0 ? 0 : 1;
	}

	static bool Seconds(string arg, out float seconds)
	{
		return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
	}
}
