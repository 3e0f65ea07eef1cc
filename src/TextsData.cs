/// <summary>
/// One row of the texts sheet: the TextId of a LanguageItem and its text in each language.
/// </summary>
public class TextsData
{
	public string Id;
	public string English;
	public string Polish;
	public string French;
	public string Italian;
	public string German;
	public string Spanish;
	public string Russian;
	public string Czech;
}
