/*
 * Contract for a typed table: add rows or fetch one by number, list rows with optional start/count
 * paging, search by text, by structured query or by Query object, delete the table, and get its
 * feed Uri.
 */
using System;
using System.Collections.Generic;
using Google.GData.Client;
using Google.GData.Spreadsheets;
using Google.GData.Documents;

namespace GDataDB
{
    public interface ITable<T>
    {
		void Delete();

		IRow<T> Add(T e);
		IRow<T> Get(int rowNumber);

		IList<IRow<T>> FindAll();
		IList<IRow<T>> FindAll(int start, int count);

		IList<IRow<T>> Find(string query);
		IList<IRow<T>> FindStructured(string query);
		IList<IRow<T>> FindStructured(string query, int start, int count);
		IList<IRow<T>> Find(Query q);

		Uri GetFeedUrl();
    }
}
