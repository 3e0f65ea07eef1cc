/*
 * Contract for one row: its typed Element, plus Update and Delete operations.
 */
using UnityEngine;
using Google.GData.Client;
using Google.GData.Documents;
using Google.GData.Extensions.MediaRss;
using Google.GData.Spreadsheets;

namespace GDataDB
{
	public interface IRow<T>
	{
		T Element { get; set; }

		void Update();
		void Delete();
	}
}
