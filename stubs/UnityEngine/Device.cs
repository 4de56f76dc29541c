// Stand-in for Unity's device and player services (UnityEngine): the clock, the touch screen and
// keys that the host feeds, PlayerPrefs in a file, Resources from a folder, WWW as a real HTTP GET,
// Application, Debug and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Simulated time: every frame is one fixed step.</summary>
	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float fixedTime { get { return (float)Engine.now; } }
		public static float realtimeSinceStartup { get { return (float)Engine.now; } }
		public static float deltaTime { get { return Engine.FixedStep; } }
		public static float fixedDeltaTime { get { return Engine.FixedStep; } }
		public static float timeScale { get { return 1f; } }
	}

	public static class Screen
	{
		public static int width { get { return 320; } }
		public static int height { get { return 480; } }
	}

	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct iPhoneTouch
	{
		public int fingerId;
		public Vector2 position;
		public iPhoneTouchPhase phase;

		public iPhoneTouch(int fingerId, Vector2 position, iPhoneTouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}
	}

	public static class iPhoneInput
	{
		public static iPhoneTouch[] touches { get { return (iPhoneTouch[])Engine.touches.Clone(); } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static iPhoneTouch GetTouch(int index) { return Engine.touches[index]; }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static int accelerationEventCount { get { return Engine.accelerationEvents; } }
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken { get; set; }
		public static bool verticalOrientation { get; set; }

		/// <summary>This machine's own id, hashed to a device-like hex string.</summary>
		public static string uniqueIdentifier { get { return machineId.Value; } }

		static readonly Lazy<string> machineId = new Lazy<string>(() => {
			string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
			return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(id))).ToLowerInvariant();
		});
	}

	public static class Input
	{
		public static bool GetKeyUp(string name) { return Engine.keysUp.Contains(name); }
	}

	/// <summary>Kept in a JSON file in the working folder, so values outlive a run.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.json";
		static Dictionary<string, JsonElement> values;

		internal static void Reload() { values = null; }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)) : new Dictionary<string, JsonElement>();
				return values;
			}
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			JsonElement value;
			return Values.TryGetValue(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
		}

		public static void SetString(string key, string value) { Set(key, value); }
	}

	/// <summary>Files in the Resources folder beside the program: fonts by their extension, the rest as textures.</summary>
	public static class Resources
	{
		public static Object Load(string name)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			string extension = Path.GetExtension(file).ToLowerInvariant();
			Object asset = extension == ".ttf" || extension == ".otf" ? (Object)new Font() : new Texture2D(1, 1);
			asset.name = name;
			return asset;
		}
	}

	/// <summary>A real HTTP GET started in the background.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url) { request = client.GetStringAsync(url); }

		public bool isDone { get { return request.IsCompleted; } }
		public string data { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

		public string error
		{
			get
			{
				if (!request.IsCompleted || request.IsCompletedSuccessfully) return null;
				return request.Exception != null ? request.Exception.GetBaseException().Message : "The request was cancelled.";
			}
		}

		/// <summary>The frame waits for the answer, so simulated time does not run past the network.</summary>
		internal void Wait()
		{
			try { request.Wait(); }
			catch (AggregateException) { }
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }

		/// <summary>Loads the scene the host registered under that name at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }

		public static void GarbageCollectUnusedAssets() { GC.Collect(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.WriteLog(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Engine.WriteLog("Error: " + message); }
	}
}
