/*
 * Contract for a named database: create or fetch typed tables, or delete it.
 */
using Google.GData.Client;
using Google.GData.Documents;
using Google.GData.Spreadsheets;


namespace GDataDB
{
	public interface IDatabase
	{
		ITable<T> CreateTable<T>(string name);
		ITable<T> GetTable<T>(string name);
		void Delete();
	}
}
