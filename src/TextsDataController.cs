/// <summary>
/// Holds the rows of the Texts sheet as TextsData.
/// </summary>
public class TextsDataController : SheetDataController<TextsData>
{
	public override string SheetName { get { return "Texts"; } }
}
