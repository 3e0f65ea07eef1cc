/*
 * Chooses the interface language and pushes translated strings from TextsDataController into every
 * LanguageItem under UIController. Awake restores the saved choice from PlayerPrefs, falls back to
 * English when BalanceController marks that language unavailable, and then fills all items.
 * SetLanguage updates the items, saves the choice and, on the script screen, refreshes the script
 * tab. Awake depends on the UIController, BalanceController and GoogleSheetsManager instances
 * already being set.
 */
using System;
using UnityEngine;

public class LanguageManager : MonoBehaviour {

	public static LanguageManager Instance;
	/// <summary>
	/// Collected once in Awake, inactive objects included; LanguageItems created later are filled
	/// only through RefreshLanguageItem.
	/// </summary>
	private LanguageItem[] texts;
	private TextsDataController tdc;
	private LANGUAGE currentLanguage;
	private string languageKey = "Language";

	/// <summary>
	/// Setting this calls SetLanguage, which also saves to PlayerPrefs; assigning currentLanguage
	/// directly does neither.
	/// </summary>
	public LANGUAGE CurrentLanguage{
		get {
			return currentLanguage;
		}
		set{
			currentLanguage = value;
			SetLanguage(currentLanguage);
		}
	}

	public enum LANGUAGE{
		English = 0,
		Polish = 1,
		French = 2,
		Italian = 3,
		German = 4,
		Spanish = 5,
		Russian = 6,
		Czech = 7
	}

	private void Awake(){
		Instance = this;
		texts = UIController.Instance.transform.GetComponentsInChildren<LanguageItem>(true);
		if(PlayerPrefs.HasKey(languageKey)){
			currentLanguage = (LANGUAGE)PlayerPrefs.GetInt(languageKey);
			// A stored number outside the enum, such as 9, matches no case in IsLanguageAvaliable
			// and so also falls back to English.
			if(!IsLanguageAvaliable(currentLanguage)){
				currentLanguage = LANGUAGE.English;
				PlayerPrefs.SetInt(languageKey, (int)currentLanguage);
			}
		}	
		else{
			currentLanguage = LANGUAGE.English;
			PlayerPrefs.SetInt(languageKey, (int)currentLanguage);
		}
		UpdateLanguageData();
	}

	/// <summary>
	/// Matches rows to items by Id with a nested loop; if two rows share an Id, the later row wins.
	/// '&lt;t&gt;' becomes a tab, and any null translation other than English becomes "Missing
	/// text!".
	/// </summary>
	public void UpdateLanguageData(){
		if(!tdc){
			tdc = GoogleSheetsManager.Instance.transform.GetComponentInChildren<TextsDataController>();
		}

		for(int i=0; i<tdc.DataArray.Length; i++){
			for(int j=0; j<texts.Length; j++){
				if(tdc.DataArray[i].Id == texts[j].TextId){
					texts[j].EnglishText = tdc.DataArray[i].English.Replace("<t>", "\t");
					texts[j].PolishText = tdc.DataArray[i].Polish != null ? tdc.DataArray[i].Polish.Replace("<t>", "\t") : "Missing text!";
					texts[j].FrenchText = tdc.DataArray[i].French != null ? tdc.DataArray[i].French.Replace("<t>", "\t") : "Missing text!";
					texts[j].ItalianText = tdc.DataArray[i].Italian != null ? tdc.DataArray[i].Italian.Replace("<t>", "\t") : "Missing text!";
					texts[j].GermanText = tdc.DataArray[i].German != null ? tdc.DataArray[i].German.Replace("<t>", "\t") : "Missing text!";
					texts[j].SpanishText = tdc.DataArray[i].Spanish != null ? tdc.DataArray[i].Spanish.Replace("<t>", "\t") : "Missing text!";
					texts[j].RussianText = tdc.DataArray[i].Russian != null ? tdc.DataArray[i].Russian.Replace("<t>", "\t") : "Missing text!";
					texts[j].CzechText = tdc.DataArray[i].Czech != null ? tdc.DataArray[i].Czech.Replace("<t>", "\t") : "Missing text!";
				}
			}
		}
			SetLanguage(currentLanguage);
	}

	/// <summary>
	/// Needs tdc, which UpdateLanguageData sets during Awake; an Id with no matching row leaves the
	/// item unchanged.
	/// </summary>
	public void RefreshLanguageItem(LanguageItem li){
		for(int j=0; j<tdc.DataArray.Length; j++){
			if(tdc.DataArray[j].Id == li.TextId){
				li.EnglishText = tdc.DataArray[j].English.Replace("<t>", "\t");
				li.PolishText = tdc.DataArray[j].Polish != null ? tdc.DataArray[j].Polish.Replace("<t>", "\t") : "Missing text!";
				li.FrenchText = tdc.DataArray[j].French != null ? tdc.DataArray[j].French.Replace("<t>", "\t") : "Missing text!";
				li.ItalianText = tdc.DataArray[j].Italian != null ? tdc.DataArray[j].Italian.Replace("<t>", "\t") : "Missing text!";
				li.GermanText = tdc.DataArray[j].German != null ? tdc.DataArray[j].German.Replace("<t>", "\t") : "Missing text!";
				li.SpanishText = tdc.DataArray[j].Spanish != null ? tdc.DataArray[j].Spanish.Replace("<t>", "\t") : "Missing text!";
				li.RussianText = tdc.DataArray[j].Russian != null ? tdc.DataArray[j].Russian.Replace("<t>", "\t") : "Missing text!";
				li.CzechText = tdc.DataArray[j].Czech != null ? tdc.DataArray[j].Czech.Replace("<t>", "\t") : "Missing text!";
				li.SetLanguage(currentLanguage);
			}
		}
	}

	public void SetLanguage(LANGUAGE language){
		for(int i=0; i<texts.Length; i++){
			texts[i].SetLanguage(language);
		}
		currentLanguage = language;
		PlayerPrefs.SetInt(languageKey, (int)currentLanguage);

		// The script tab content is refreshed only while that screen is showing.
		if(UIController.Instance.GetMenuState() == UIController.MENU_STATE.Script){
			ScriptsController.Instance.ScriptTabController.ChangeLanguage();
		}
	}

	public bool IsLanguageAvaliable(LANGUAGE language){
		switch(language){
		case LANGUAGE.English:
			return BalanceController.Instance.EnglishAvaliable;
		case LANGUAGE.Polish:
			return BalanceController.Instance.PolishAvaliable;
		case LANGUAGE.French:
			return BalanceController.Instance.FrenchAvaliable;
		case LANGUAGE.Italian:
			return BalanceController.Instance.ItalianAvaliable;
		case LANGUAGE.German:
			return BalanceController.Instance.GermanAvaliable;
		case LANGUAGE.Spanish:
			return BalanceController.Instance.SpanishAvaliable;
		case LANGUAGE.Russian:
			return BalanceController.Instance.RussianAvaliable;
		case LANGUAGE.Czech:
			return BalanceController.Instance.CzechAvaliable;
		}
		return false;
	}
}
