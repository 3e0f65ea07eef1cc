/*
 * Downloads the Balance, Texts and Scripts sheets side by side while showing their average
 * progress. Through the callback given to downloaded, it replaces each sheet controller's rows
 * when the Balance sheet's Version is above BalanceController's. Replaced sheets are also saved
 * raw to PlayerPrefs, where SheetDataController reads them at the next start in place of the
 * shipped files. Instance is set in Awake, and CheckForUpdates starts the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGoogleSheets;

/// <summary>
/// Downloads the published sheets and, when their Version is newer, replaces the data, applies it
/// and keeps it for the next start.
/// </summary>
public class GoogleSheetsManager : MonoBehaviour
{
	/// <summary>
	/// Prefix of each sheet's PlayerPrefs key; SheetDataController builds the same key from its
	/// SheetName.
	/// </summary>
	public const string SavedSheetKey = "Sheet_";

	public static GoogleSheetsManager Instance;

	/// <summary>
	/// Address of a published sheet; {0} stands for the sheet's name.
	/// </summary>
	public string SheetsUrl;
	public LoadingProgress LoadingProgress;

	private void Awake()
	{
		Instance = this;
	}

	public void CheckForUpdates()
	{
		StartCoroutine(DownloadSheets());
	}

	private IEnumerator DownloadSheets()
	{
		string[] sheets = { "Balance", "Texts", "Scripts" };
		var downloads = new Dictionary<string, WWW>();
		var pending = new List<string>(sheets);
		Lock downloaded = new Lock(sheets, delegate
		{
			ApplyIfNewer(downloads);
		});

		LoadingProgress.gameObject.SetActive(true);
		foreach (string sheet in sheets)
		{
			downloads[sheet] = new WWW(string.Format(SheetsUrl, sheet));
		}

		while (pending.Count > 0)
		{
			float progress = 0;
			foreach (WWW download in downloads.Values)
			{
				// Each of the three downloads adds a third of its own progress, so 1, 0.5 and 0
				// give 0.5.
				progress += download.progress / sheets.Length;
			}
			LoadingProgress.SetProgress(progress);
			yield return null;

			// A copy is looped over because finished sheets are removed from pending inside the
			// loop.
			foreach (string sheet in pending.ToArray())
			{
				if (downloads[sheet].isDone)
				{
					pending.Remove(sheet);
					// A failed sheet leaves pending but is never unlocked.
					if (downloads[sheet].error != null)
					{
						Debug.LogError("Download of " + sheet + " failed: " + downloads[sheet].error);
					}
					else
					{
						downloaded.Unlock(sheet);
					}
				}
			}
		}
		LoadingProgress.gameObject.SetActive(false);
	}

	private void ApplyIfNewer(Dictionary<string, WWW> downloads)
	{
		BalanceData[] balanceData = CsvReader.Read<BalanceData>(downloads["Balance"].text);
		BalanceData version = System.Array.Find(balanceData, data => data.Key == "Version");
		// With a current Version of 3, a downloaded 3 changes nothing, while 4 replaces, saves and
		// applies all three sheets.
		if (version == null || int.Parse(version.Val) <= BalanceController.Instance.Version)
		{
			return;
		}

		GetComponentInChildren<BalanceDataController>().DataArray = balanceData;
		GetComponentInChildren<TextsDataController>().DataArray = CsvReader.Read<TextsData>(downloads["Texts"].text);
		GetComponentInChildren<ScriptsDataController>().DataArray = CsvReader.Read<ScriptsData>(downloads["Scripts"].text);
		foreach (KeyValuePair<string, WWW> download in downloads)
		{
			PlayerPrefs.SetString(SavedSheetKey + download.Key, download.Value.text);
		}

		// Parsing and the language update run only after all three arrays have been replaced.
		BalanceController.Instance.ParseBalanceData();
		LanguageManager.Instance.UpdateLanguageData();
	}
}
