/*
 * Holds the game's tuning values, read once in Awake from the key/value rows of
 * BalanceDataController and exposed through the static Instance. Flap, LockpickingGame and
 * LanguageManager read these fields, so BalanceController.Awake must have run before they use
 * Instance. The microphone sensitivity is the only value taken from PlayerPrefs rather than from
 * the sheet.
 */
using System;
using System.Globalization;
using UnityEngine;
using Google.GData.Client;
using UnityEngine.UI;

public class BalanceController : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the last BalanceController to wake overwrites it.
	/// </summary>
	public static BalanceController Instance;

	/// <summary>
	/// PlayerPrefs key for the saved sensitivity; a missing entry yields 0.
	/// </summary>
	public string SensitivityKey = "MicrophoneSensitivity";
	/// <summary>
	/// Loaded from PlayerPrefs in Awake; nothing in this class writes it back.
	/// </summary>
	public int MicrophoneSensitivity;
	[HideInInspector]
	public int Version;

	[HideInInspector]
	public float MicrophoneVolumeScale;
	[HideInInspector]
	public int MaxStat;
	[HideInInspector]
	public int MaxStorage;
	[HideInInspector]
	public string[] Characters;
	[HideInInspector]
	public string[] Locations;

	[HideInInspector]
	public float GameWinOffset;
	[HideInInspector]
	public float GameMaxFillPercent;
	[HideInInspector]
	public float GameMinFillPercent;
	[HideInInspector]
	public float GameMaxSpeed;
	[HideInInspector]
	public float GameMinSpeed;
	[HideInInspector]
	public float GameDistanceBetweenParts;
	[HideInInspector]
	public int GameMaxFail;

	[HideInInspector]
	public float VolumeInitialCooldown;
	[HideInInspector]
	public float VolumeCooldown;
	[HideInInspector]
	public float VolumeMultiplier;
	[HideInInspector]
	public float TimerSeconds;

	[HideInInspector]
	public bool EnglishAvaliable;
	[HideInInspector]
	public bool PolishAvaliable;
	[HideInInspector]
	public bool FrenchAvaliable;
	[HideInInspector]
	public bool ItalianAvaliable;
	[HideInInspector]
	public bool GermanAvaliable;
	[HideInInspector]
	public bool SpanishAvaliable;
	[HideInInspector]
	public bool RussianAvaliable;
	[HideInInspector]
	public bool CzechAvaliable;

	void Awake(){
		Instance = this;

		MicrophoneSensitivity = PlayerPrefs.GetInt(SensitivityKey, 0);

		ParseBalanceData();
	}

	/// <summary>
	/// Each row's Key selects one field. Unknown keys are ignored, a key given twice keeps its last
	/// value, and a key never given leaves its field at the C# default (0, false or null), which
	/// callers then read as is.
	/// </summary>
	public void ParseBalanceData(){
		BalanceDataController bdc = GoogleSheetsManager.Instance.transform.GetComponentInChildren<BalanceDataController>();
		for(int i=0; i<bdc.DataArray.Length; i++){
			BalanceData data = bdc.DataArray[i];

			switch(data.Key){
			case "MicrophoneVolumeScale":
				// float.Parse uses the invariant culture and int.Parse the current culture; both
				// throw on empty or malformed cells, which stops the rest of the parse.
				MicrophoneVolumeScale = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "MaxStat":
				MaxStat = int.Parse(data.Val);
				break;
			case "MaxStorage":
				MaxStorage = int.Parse(data.Val);
				break;
			case "Characters":
				// Split keeps surrounding spaces and empty pieces: "A, B," gives "A", " B" and "".
				Characters = data.Val.Split(new char[]{','});
				break;
			case "Locations":
				Locations = data.Val.Split(new char[]{','});
				break;
			case "GameWinOffset":
				GameWinOffset = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "GameMaxFillPercent":
				GameMaxFillPercent = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "GameMinFillPercent":
				GameMinFillPercent = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "GameMaxSpeed":
				GameMaxSpeed = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "GameMinSpeed":
				GameMinSpeed = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "GameDistanceBetweenParts":
				GameDistanceBetweenParts = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "Version":
				Version = int.Parse(data.Val);
				Debug.LogError("Version: "+Version);
				break;
			case "GameMaxFail":
				GameMaxFail = int.Parse(data.Val);
				break;
			case "VolumeInitialCooldown":
				VolumeInitialCooldown = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "VolumeCooldown":
				VolumeCooldown = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "VolumeMultiplier":
				VolumeMultiplier = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "TimerSeconds":
				TimerSeconds = float.Parse(data.Val, CultureInfo.InvariantCulture);
				break;
			case "English_Avaliable":
				// Any integer above zero enables the language: "1" or "2" gives true, "0" or "-1"
				// gives false. LanguageManager.IsLanguageAvaliable reads these flags when
				// restoring the saved language.
				EnglishAvaliable = int.Parse(data.Val) > 0;
				break;
			case "Polish_Avaliable":
				PolishAvaliable = int.Parse(data.Val) > 0;
				break;
			case "French_Avaliable":
				FrenchAvaliable = int.Parse(data.Val) > 0;
				break;
			case "Italian_Avaliable":
				ItalianAvaliable = int.Parse(data.Val) > 0;
				break;
			case "German_Avaliable":
				GermanAvaliable = int.Parse(data.Val) > 0;
				break;
			case "Spanish_Avaliable":
				SpanishAvaliable = int.Parse(data.Val) > 0;
				break;
			case "Russian_Avaliable":
				RussianAvaliable = int.Parse(data.Val) > 0;
				break;
			case "Czech_Avaliable":
				CzechAvaliable = int.Parse(data.Val) > 0;
				break;
			}
		}
	}
}
