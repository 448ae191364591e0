// Stand-in for Unity's static services (UnityEngine): time, input set by the host, the screen,
// levels, PlayerPrefs kept in a file, the log, and WWW downloads by a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; internal set; }
		public static float time => (float)Engine.clock;
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	/// <summary>Set by the host: touches, acceleration, and a key held for one frame.</summary>
	public static class Input
	{
		static readonly SortedDictionary<int, Vector2> fingers = new SortedDictionary<int, Vector2>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; set; }

		public static Touch[] touches
		{
			get
			{
				var list = new List<Touch>();
				foreach (KeyValuePair<int, Vector2> f in fingers) list.Add(new Touch { fingerId = f.Key, position = f.Value });
				return list.ToArray();
			}
		}

		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static void PressKey(KeyCode key) => keys.Add(key);
		public static void SetTouch(int fingerId, Vector2 position) => fingers[fingerId] = position;
		public static void EndTouch(int fingerId) => fingers.Remove(fingerId);

		internal static void Clear()
		{
			fingers.Clear();
			keys.Clear();
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel => Engine.levelToLoad >= 0;
		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) => Engine.levelToLoad = index;
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	/// <summary>Kept in a file of key=value lines, so values outlive the program.</summary>
	public static class PlayerPrefs
	{
		public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Load()
		{
			var values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			return values;
		}

		public static int GetInt(string key) => Load().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> values = Load();
			values[key] = value.ToString();
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Handheld
	{
		public static void Vibrate() => Debug.Log("Handheld.Vibrate");
	}

	public static class QualitySettings
	{
		public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
	}

	/// <summary>A download by a real HTTP GET; a coroutine that yields it waits until it is done.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> download;
		public readonly string url;

		public WWW(string url)
		{
			this.url = url;
			download = client.GetByteArrayAsync(url);
		}

		public bool isDone => download.IsCompleted;
		public byte[] bytes => download.Status == TaskStatus.RanToCompletion ? download.Result : null;

		// Sizes the texture to the image (the PNG header gives it) and names it after the URL.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			byte[] b = bytes;
			if (b == null || b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
			tex.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			tex.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
			tex.name = url;
		}
	}
}
