using UnityEngine;
using UnityGoogleSheets;

/// <summary>
/// Holds the rows of one sheet: the last downloaded copy, else the file shipped in Resources.
/// </summary>
public abstract class SheetDataController<T> : MonoBehaviour where T : new()
{
	public T[] DataArray;

	/// <summary>
	/// The sheet's name, which is also the name of its shipped file.
	/// </summary>
	public abstract string SheetName { get; }

	private void Awake()
	{
		string key = GoogleSheetsManager.SavedSheetKey + SheetName;
		DataArray = CsvReader.Read<T>(PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : Resources.Load<TextAsset>(SheetName).text);
	}
}
