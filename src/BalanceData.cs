/// <summary>
/// One row of the balance sheet: a setting's key and its value as text.
/// </summary>
public class BalanceData
{
	public string Key;
	public string Val;
}
