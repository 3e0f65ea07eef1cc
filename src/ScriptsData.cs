/// <summary>
/// One row of the scripts sheet: a page's number and its text in each language.
/// </summary>
public class ScriptsData
{
	public int Id;
	public string English;
	public string Polish;
	public string French;
	public string Italian;
	public string German;
	public string Spanish;
	public string Russian;
	public string Czech;
}
