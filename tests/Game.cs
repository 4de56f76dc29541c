using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as its start does: the example's scenes, a fresh engine, no saved
/// files, and its own news server on 127.0.0.1; it then plays by typed commands.
/// </summary>
public abstract class Game : IDisposable
{
	HttpListener news;
	protected string newsText = "Curling news for the test";

	protected Game()
	{
		DeleteFiles();
		Scenes.Register();
		Engine.Reset();
		Engine.logWriter = null;
		UnityEngine.Random.seed = 7;
		GUIFunctions.fullscreenMenu = false;
		for (int port = 18000 + Environment.ProcessId % 1000; news == null; port++) {
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try { listener.Start(); news = listener; }
			catch (HttpListenerException) { listener.Close(); }
		}
		Environment.SetEnvironmentVariable("NEWS_URL", news.Prefixes.First() + "news.txt");
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve()
	{
		try {
			while (true) {
				HttpListenerContext context = news.GetContext();
				byte[] body = Encoding.UTF8.GetBytes(newsText);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		} catch (Exception) { }
	}

	public void Dispose()
	{
		news.Close();
		DeleteFiles();
	}

	static void DeleteFiles()
	{
		File.Delete(PlayerPrefs.path);
		File.Delete("saveStuff.txt");
	}

	protected static void Load(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Step();
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Host.Run(line);
	}

	protected static T Find<T>(string objectName) where T : Component
	{
		GameObject go = GameObject.Find(objectName);
		return go ? go.GetComponent<T>() : null;
	}

	protected static GameControlScript Controller { get { return Find<GameControlScript>("GameController"); } }

	protected static bool Shows(string text) { return Engine.draws.Any(d => d.text == text); }

	/// <summary>A venue with this many turns and rounds saved in the preset a quick match uses, the intro skipped.</summary>
	protected static GameControlScript Match(int turns, int rounds)
	{
		PlayerPrefs.SetInt("lastUsedPreset", 3);
		PlayerPrefs.SetInt("turns3", turns);
		PlayerPrefs.SetInt("rounds3", rounds);
		Load("curling_winnipeg");
		Run("tap 10 10", "wait 0.5");
		return Controller;
	}

	/// <summary>A straight throw released at height y, then frames until the rocks have stopped.</summary>
	protected static void Throw(float y, string spin = null)
	{
		if (spin != null) Run(spin);
		Run("drag 200 100 200 " + y);
		WaitForRocks();
	}

	protected static void WaitForRocks()
	{
		GameControlScript game = Controller;
		for (int n = 0; n < 3000 && game.turnPhase <= 3; n++) Engine.Step();
	}

	protected static void NoErrors() { Assert.DoesNotContain(Engine.log, line => line.StartsWith("Error")); }
}
