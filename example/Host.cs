using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The typed commands: touches with the origin bottom left, 320 x 480, as the scripts read them.
/// Each command steps the frames it needs; print and Debug.Log lines are written as they happen.
/// </summary>
public static class Host
{
	const int DragMoves = 8;

	/// <summary>Runs one command line; false once the line is quit.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		float[] n;
		switch (words[0]) {
			case "tap":
				if (!Numbers(words, 2, out n)) break;
				Touch(n[0], n[1], iPhoneTouchPhase.Began);
				Touch(n[0], n[1], iPhoneTouchPhase.Ended);
				return true;
			case "drag":
				if (!Numbers(words, 4, out n)) break;
				Touch(n[0], n[1], iPhoneTouchPhase.Began);
				for (int step = 1; step <= DragMoves; step++)
					Touch(n[0] + (n[2] - n[0]) * step / DragMoves, n[1] + (n[3] - n[1]) * step / DragMoves, iPhoneTouchPhase.Moved);
				Touch(n[2], n[3], iPhoneTouchPhase.Ended);
				return true;
			case "wait":
				if (!Numbers(words, 1, out n)) break;
				Engine.Step((int)Math.Round(n[0] / Engine.FixedStep));
				return true;
			case "key":
				if (words.Length != 2) break;
				Engine.KeyUp(words[1]);
				Engine.Step();
				return true;
			case "accel":
				if (!Numbers(words, 3, out n)) break;
				Engine.SetAcceleration(new Vector3(n[0], n[1], n[2]));
				Engine.Step();
				return true;
			case "show":
				Console.WriteLine(Screen());
				return true;
			case "quit":
				return false;
		}
		Console.WriteLine("? " + line.Trim() + ": commands are tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, key NAME, accel X Y Z, show, quit");
		return true;
	}

	/// <summary>The last frame's draws, back to front.</summary>
	public static string Screen()
	{
		return "--- " + Engine.loadedLevel + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s\n"
			+ string.Join("\n", Engine.draws.OrderByDescending(d => d.depth).Select(d => d.ToString()));
	}

	static void Touch(float x, float y, iPhoneTouchPhase phase)
	{
		Engine.SetTouches(new iPhoneTouch(0, new Vector2(x, y), phase));
		Engine.Step();
		Engine.SetTouches();
	}

	static bool Numbers(string[] words, int count, out float[] numbers)
	{
		numbers = new float[count];
		if (words.Length != count + 1) return false;
		for (int i = 0; i < count; i++)
			if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return false;
		return true;
	}
}
