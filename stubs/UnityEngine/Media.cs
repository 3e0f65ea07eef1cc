// Stand-in for the Unity engine's media, data and web services (AudioClip, AudioSource, Microphone,
// Sprite, SpriteRenderer, GUI, Resources, TextAsset, WWW, PlayerPrefs): only the members the app's
// scripts call, written from those callers. The speaker is standard output; the microphone hears
// Host.MicrophoneLevel.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal bool recording;

		/// <summary>
		/// A microphone's clip carries the level the host set; any other clip is silent here.
		/// </summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Fill(data, recording ? Host.MicrophoneLevel : 0);
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1;

		/// <summary>
		/// Writes the clip's name to standard output, unless this source is disabled or hidden.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled && gameObject.activeInHierarchy)
			{
				Console.WriteLine("sound: " + clip.name);
			}
		}
	}

	/// <summary>
	/// One device, or none when the host has none. Start returns a looping clip whose write position
	/// advances with frame time.
	/// </summary>
	public static class Microphone
	{
		private static AudioClip clip;
		private static int clipFrequency;
		private static int clipSamples;
		private static double recordedSeconds;

		public static string[] devices { get { return Host.MicrophoneConnected ? new[] { "Microphone" } : new string[0]; } }

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			if (!Host.MicrophoneConnected)
			{
				return null;
			}
			clip = new AudioClip { name = deviceName, recording = true };
			clipFrequency = frequency;
			clipSamples = lengthSec * frequency;
			recordedSeconds = 0;
			return clip;
		}

		public static void End(string deviceName)
		{
			clip = null;
		}

		public static int GetPosition(string deviceName)
		{
			return clip == null ? 0 : (int)((long)(recordedSeconds * clipFrequency) % clipSamples);
		}

		internal static void Advance(float seconds)
		{
			recordedSeconds += seconds;
		}
	}

	public class Sprite : Object
	{
	}

	/// <summary>
	/// No renderer computes bounds here: whoever builds the scene sets them.
	/// </summary>
	public class SpriteRenderer : Component
	{
		public Bounds bounds { get; set; }
	}

	public static class GUI
	{
		/// <summary>
		/// True in the frame in which the host pressed the button with this label.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			if (text != Host.guiButton)
			{
				return false;
			}
			Host.PressedGuiButton();
			return true;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads the file of that name, any extension, from the Resources folder beside the build.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.GetFiles(folder, path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	/// <summary>
	/// Downloads a file:// or http(s):// address.
	/// </summary>
	public class WWW
	{
		private readonly Task<string> download;

		public WWW(string url)
		{
			download = Fetch(url);
		}

		private static async Task<string> Fetch(string url)
		{
			var address = new Uri(url);
			if (address.IsFile)
			{
				return File.ReadAllText(address.LocalPath);
			}
			using (var client = new HttpClient())
			{
				return await client.GetStringAsync(address);
			}
		}

		public bool isDone { get { return download.IsCompleted; } }

		public float progress { get { return isDone ? 1 : 0; } }

		public string text { get { return download.IsCompletedSuccessfully ? download.Result : ""; } }

		public string error { get { return download.IsFaulted ? download.Exception.InnerException.Message : null; } }
	}

	/// <summary>
	/// Kept in a JSON file that the host names, so that the next start sees them; in memory when
	/// none is named.
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();
		private static string file;

		internal static void Open(string path)
		{
			file = path;
			values = new Dictionary<string, object>();
			if (path != null && File.Exists(path))
			{
				foreach (var item in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
				{
					values[item.Key] = item.Value.ValueKind == JsonValueKind.Number ? item.Value.GetInt32() : item.Value.GetString();
				}
			}
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		public static void Save()
		{
			if (file != null)
			{
				File.WriteAllText(file, JsonSerializer.Serialize(values));
			}
		}
	}
}
