/*
 * Stores the translations for one UI text, filled in by LanguageManager, and writes the one for
 * the chosen language into the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour {
	public string TextId;
	public string EnglishText;
	public string PolishText;
	public string FrenchText;
	public string ItalianText;
	public string GermanText;
	public string SpanishText;
	public string RussianText;
	public string CzechText;

	/// <summary>
	/// A value outside the eight cases leaves the displayed text unchanged. GetComponent runs again
	/// on every call.
	/// </summary>
	public void SetLanguage(LanguageManager.LANGUAGE language){
		switch(language){
		case LanguageManager.LANGUAGE.English:
			GetComponent<Text>().text = EnglishText;
			break;
		case LanguageManager.LANGUAGE.Polish:
			GetComponent<Text>().text = PolishText;
			break;
		case LanguageManager.LANGUAGE.French:
			GetComponent<Text>().text = FrenchText;
			break;
		case LanguageManager.LANGUAGE.Italian:
			GetComponent<Text>().text = ItalianText;
			break;
		case LanguageManager.LANGUAGE.German:
			GetComponent<Text>().text = GermanText;
			break;
		case LanguageManager.LANGUAGE.Spanish:
			GetComponent<Text>().text = SpanishText;
			break;
		case LanguageManager.LANGUAGE.Russian:
			GetComponent<Text>().text = RussianText;
			break;
		case LanguageManager.LANGUAGE.Czech:
			GetComponent<Text>().text = CzechText;
			break;
		}
	}
}
