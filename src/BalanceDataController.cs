/// <summary>
/// Holds the rows of the Balance sheet as BalanceData.
/// </summary>
public class BalanceDataController : SheetDataController<BalanceData>
{
	public override string SheetName { get { return "Balance"; } }
}
