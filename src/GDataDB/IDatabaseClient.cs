/*
 * Contract that exposes document and spreadsheet services and creates or opens databases by name;
 * GetDatabase can hand back error text through its ref parameter.
 */
using Google.GData.Client;
using Google.GData.Documents;
using Google.GData.Spreadsheets;


namespace GDataDB
{
	public interface IDatabaseClient
	{
		IService DocumentService { get; }
		IService SpreadsheetService { get; }

		IDatabase CreateDatabase(string name);
		IDatabase GetDatabase(string name, ref string error);
	}
}
