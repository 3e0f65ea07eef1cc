using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's scene with its own PlayerPrefs file and a folder for sheets.
/// </summary>
public abstract class AppTest : IDisposable
{
	protected readonly string Folder = Directory.CreateTempSubdirectory("app").FullName;
	protected readonly StringWriter Output = new StringWriter();
	protected readonly StringWriter Errors = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private readonly TextWriter consoleErrors = Console.Error;

	protected AppTest()
	{
		Console.SetOut(Output);
		Console.SetError(Errors);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Console.SetError(consoleErrors);
		Directory.Delete(Folder, true);
	}

	protected void Start(RuntimePlatform platform = RuntimePlatform.Android)
	{
		AppScene.Start(platform, Path.Combine(Folder, "prefs.json"), "file://" + Folder + "/{0}.csv");
	}

	/// <summary>
	/// Typed commands, as the example takes them; fails on a command that cannot be done.
	/// </summary>
	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			string output = Program.Run(command);
			Assert.False(output.StartsWith("cannot") || output.StartsWith("no "), output);
		}
	}

	protected static T Get<T>(string path)
	{
		GameObject found = AppScene.Find(path);
		Assert.True(found != null, path);
		return found.GetComponent<T>();
	}

	protected static string Text(string path)
	{
		return Get<Text>(path).text;
	}

	protected static bool Shown(string path)
	{
		GameObject found = AppScene.Find(path);
		return found != null && found.activeInHierarchy;
	}

	protected static string Popup()
	{
		return Shown("Canvas/Popup") ? Text("Canvas/Popup/Text") : null;
	}

	/// <summary>
	/// Writes the shipped sheets into the test's folder with a Version and a text replaced.
	/// </summary>
	protected void WriteSheets(int version, string oldText, string newText)
	{
		string shipped = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(shipped))
		{
			string text = File.ReadAllText(file).Replace("Version,1", "Version," + version).Replace(oldText, newText);
			File.WriteAllText(Path.Combine(Folder, Path.GetFileName(file)), text);
		}
	}

	protected static string[] Links()
	{
		return Get<ScriptTabController>("Canvas/ScriptTab").Root.GetComponentsInChildren<Button>().Select(button => button.GetComponentInChildren<Text>().text.Trim()).ToArray();
	}
}
