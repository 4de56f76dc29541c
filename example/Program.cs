using System;
using UnityEngine;

/// <summary>
/// The program's start, in the place of Unity's player: registers the scenes, loads the first
/// (or the one named), then plays it from commands read one a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadScene(args.Length > 0 ? args[0] : "curling_mainMenu");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Host.Run(line)) break;
		return 0;
	}
}
