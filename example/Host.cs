using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The typed commands: touches with the origin bottom left, 320 x 480, as the scripts read them.
/// Each command steps the frames it needs; print and Debug.Log lines are written as they happen.
/// </summary>
public static class Host
{
	const int DragMoves = 8;
	// The finger that hold keeps down until release, or null.
	static iPhoneTouch? held;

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
			case "hold":
				if (!Numbers(words, 4, out n) || (words[0] == "hold" && held != null)) break;
				Touch(n[0], n[1], iPhoneTouchPhase.Began);
				for (int step = 1; step <= DragMoves; step++)
					Touch(n[0] + (n[2] - n[0]) * step / DragMoves, n[1] + (n[3] - n[1]) * step / DragMoves, iPhoneTouchPhase.Moved);
				if (words[0] == "hold") {
					held = new iPhoneTouch(0, new Vector2(n[2], n[3]), iPhoneTouchPhase.Stationary);
					Engine.SetTouches(held.Value);
					Engine.Step();
				} else Touch(n[2], n[3], iPhoneTouchPhase.Ended);
				return true;
			case "release":
				if (words.Length != 1 || held == null) break;
				iPhoneTouch ending = held.Value;
				held = null;
				Touch(ending.position.x, ending.position.y, iPhoneTouchPhase.Ended);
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
				Console.WriteLine(Scene());
				return true;
			case "quit":
				return false;
		}
		Console.WriteLine("? " + line.Trim() + ": commands are tap X Y, drag X1 Y1 X2 Y2, hold X1 Y1 X2 Y2, release, wait SECONDS, key NAME, accel X Y Z, show, quit");
		return true;
	}

	/// <summary>The last frame's draws, back to front.</summary>
	public static string Screen()
	{
		return "--- " + Engine.loadedLevel + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s\n"
			+ string.Join("\n", Engine.draws.OrderByDescending(d => d.depth).Select(d => d.ToString()));
	}

	/// <summary>
	/// What the main camera would draw: each object with an enabled renderer, its world position
	/// and alpha, a line with its ends, a particle emitter and whether it emits, then the camera.
	/// </summary>
	public static string Scene()
	{
		StringBuilder scene = new StringBuilder("--- scene");
		foreach (GameObject go in Engine.SceneObjects()) {
			Renderer renderer = go.renderer;
			LineRenderer line = renderer as LineRenderer;
			if (line != null && line.enabled)
				scene.Append("\n").Append(go.name).Append(" line ").Append(Format(line.positions[0])).Append(" to ").Append(Format(line.positions[1]));
			else if (renderer != null && renderer.enabled)
				scene.Append("\n").Append(go.name).Append(" ").Append(Format(go.transform.position)).Append(" a").Append(renderer.material.color.a.ToString("0.00", CultureInfo.InvariantCulture));
			ParticleEmitter emitter = go.GetComponent<ParticleEmitter>();
			if (emitter != null)
				scene.Append("\n").Append(go.name).Append(" particles ").Append(Format(go.transform.position)).Append(emitter.emit ? " emitting" : " not emitting");
		}
		Camera cam = Camera.main;
		if (cam != null)
			scene.Append("\ncamera ").Append(Format(cam.transform.position)).Append(" looking ").Append(Format(cam.transform.rotation * Vector3.forward));
		return scene.ToString();
	}

	static string Format(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00} {1:0.00} {2:0.00})", v.x, v.y, v.z);
	}

	/// <summary>One frame with this touch, as a second finger beside a held one.</summary>
	static void Touch(float x, float y, iPhoneTouchPhase phase)
	{
		iPhoneTouch touch = new iPhoneTouch(held == null ? 0 : 1, new Vector2(x, y), phase);
		Engine.SetTouches(held == null ? new[] { touch } : new[] { held.Value, touch });
		Engine.Step();
		Engine.SetTouches(held == null ? new iPhoneTouch[0] : new[] { held.Value });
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
