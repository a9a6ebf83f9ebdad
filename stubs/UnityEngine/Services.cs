// Stand-in for the Unity engine's Time, Input, Screen, Application, PlayerPrefs, WWW and Debug.
// Time runs in simulated frames; input comes from the host one frame at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time, fixedTime, realtimeSinceStartup;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;

		internal static void BeginFrame(float real)
		{
			unscaledDeltaTime = real;
			realtimeSinceStartup += real;
			deltaTime = real * timeScale;
			time += deltaTime;
		}

		internal static void Reset() { deltaTime = unscaledDeltaTime = time = fixedTime = realtimeSinceStartup = 0f; timeScale = 1f; }
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		/// <summary>The host says where the pointer is and whether the button is held for the next frame.</summary>
		public static void SetPointer(bool buttonHeld, Vector3 position) { held = buttonHeld; mousePosition = position; }

		/// <summary>The host presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { pressed.Add(key); }

		static bool thisHeld, lastHeld;

		internal static void BeginFrame()
		{
			lastHeld = thisHeld;
			thisHeld = held;
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Reset() { held = thisHeld = lastHeld = false; pressed.Clear(); down.Clear(); mousePosition = Vector3.zero; }

		/// <summary>
		/// Any button name but "Fire1" gives false here. Unity raises an error for a button name
		/// that is not set up in the input settings.
		/// </summary>
		public static bool GetButtonDown(string name) { return name == "Fire1" && thisHeld && !lastHeld; }
		public static bool GetButtonUp(string name) { return name == "Fire1" && !thisHeld && lastHeld; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		/// <summary>
		/// The fullscreen argument is ignored, and width and height change at once. Unity applies a
		/// resolution switch only after the current frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, OSXPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }
		internal static bool quitRequested;

		/// <summary>The host's hooks for OpenURL and Quit.</summary>
		public static Action<string> urlOpened;
		public static Action quitting;

		public static bool isPlaying { get { return true; } }

		/// <summary>The stand-in plays the part of the phone the game is built for.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static NetworkReachability internetReachability
		{
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		public static void OpenURL(string url) { if (urlOpened != null) urlOpened(url); }
		public static void Quit() { quitRequested = true; if (quitting != null) quitting(); }

		/// <summary>Loads in the background; progress stops at 0.9 until allowSceneActivation is set.</summary>
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation { scene = index, progress = 0.9f };
			Engine.loads.Add(op);
			return op;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int scene;
		public bool allowSceneActivation = true;
		public bool isDone;
		public float progress;
	}

	/// <summary>Kept in a file, so records last from one start to the next; UNITY_PLAYERPREFS names another file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null && loadedFrom == FilePath) return values;
				loadedFrom = FilePath;
				values = new Dictionary<string, string>();
				if (File.Exists(loadedFrom))
					foreach (string line in File.ReadAllLines(loadedFrom))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}
		static string loadedFrom;

		/// <summary>
		/// The whole file is rewritten on every set. Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(loadedFrom, lines);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	/// <summary>A real HTTP GET that a coroutine can wait on. UNITY_WWW_REDIRECT="from=to" rewrites an address that starts with from.</summary>
	public class WWW : YieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> task;
		string _error;

		public WWW(string url)
		{
			string redirect = Environment.GetEnvironmentVariable("UNITY_WWW_REDIRECT");
			int eq = redirect == null ? -1 : redirect.IndexOf('=');
			if (eq > 0 && url.StartsWith(redirect.Substring(0, eq), StringComparison.OrdinalIgnoreCase))
				url = redirect.Substring(eq + 1) + url.Substring(eq);
			task = Get(url);
		}

		async Task<byte[]> Get(string url)
		{
			try
			{
				HttpResponseMessage r = await client.GetAsync(url).ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
				return await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
			}
			catch (Exception e) { _error = e.Message; return new byte[0]; }
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? _error : null; } }
		public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		/// <summary>A blank texture, sized from the PNG header where there is one.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				if (b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
					return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
				return new Texture2D(8, 8);
			}
		}

		public void Dispose() { }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
