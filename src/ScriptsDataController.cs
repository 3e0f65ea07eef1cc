/// <summary>
/// Holds the rows of the Scripts sheet as ScriptsData.
/// </summary>
public class ScriptsDataController : SheetDataController<ScriptsData>
{
	public override string SheetName { get { return "Scripts"; } }
}
