/*
 * Split turns the text into rows of cells. Read then uses the first row's names to find public
 * fields of T by reflection and fills one new T for each row that is not empty, converting each
 * cell by its field's type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityGoogleSheets
{
	/// <summary>
	/// Reads a published sheet's comma-separated text into rows. The first row names the fields of
	/// the row class; quoted cells may hold commas, doubled quotes and line breaks; an empty cell
	/// leaves its field at the default.
	/// </summary>
	public static class CsvReader
	{
		public static T[] Read<T>(string csv) where T : new()
		{
			List<List<string>> cells = Split(csv);
			var rows = new List<T>();
			if (cells.Count == 0)
			{
				return rows.ToArray();
			}
			// Header names are trimmed; a name with no matching public field gives null, so that
			// column is ignored.
			var fields = cells[0].ConvertAll(name => typeof(T).GetField(name.Trim()));
			for (int i = 1; i < cells.Count; i++)
			{
				// Rows whose cells are all empty, such as ",,", are skipped.
				if (cells[i].TrueForAll(cell => cell.Length == 0))
				{
					continue;
				}
				T row = new T();
				// Cells past the header's width are dropped, and fields without a cell keep their
				// defaults.
				for (int j = 0; j < cells[i].Count && j < fields.Count; j++)
				{
					if (fields[j] != null && cells[i][j].Length > 0)
					{
						fields[j].SetValue(row, Convert(cells[i][j], fields[j].FieldType));
					}
				}
				rows.Add(row);
			}
			return rows.ToArray();
		}

		private static List<List<string>> Split(string csv)
		{
			var rows = new List<List<string>>();
			var row = new List<string>();
			var cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < csv.Length; i++)
			{
				char c = csv[i];
				TokenType token = c == ',' ? TokenType.Comma : c == '"' ? TokenType.Quote : TokenType.Value;
				// Inside quotes, a doubled quote adds one quote, so "b,""c""" reads as b,"c".
				if (quoted && token == TokenType.Quote && i + 1 < csv.Length && csv[i + 1] == '"')
				{
					cell.Append(c);
					i++;
				}
				else if (token == TokenType.Quote)
				{
					quoted = !quoted;
				}
				else if (quoted || (token == TokenType.Value && c != '\n' && c != '\r'))
				{
					cell.Append(c);
				}
				else if (token == TokenType.Comma || c == '\n')
				{
					row.Add(cell.ToString());
					cell.Clear();
					if (c == '\n')
					{
						rows.Add(row);
						row = new List<string>();
					}
				}
			}
			// The last row needs no final newline, and a final newline adds no empty row.
			if (cell.Length > 0 || row.Count > 0)
			{
				row.Add(cell.ToString());
				rows.Add(row);
			}
			return rows;
		}

		private static object Convert(string cell, Type type)
		{
			switch (GetCellType(type))
			{
				case CellType.String: return cell;
				case CellType.Int: return int.Parse(cell, CultureInfo.InvariantCulture);
				case CellType.Long: return long.Parse(cell, CultureInfo.InvariantCulture);
				case CellType.Float: return float.Parse(cell, CultureInfo.InvariantCulture);
				case CellType.Double: return double.Parse(cell, CultureInfo.InvariantCulture);
				// Numbers parse in invariant culture, enum names are trimmed and case-insensitive,
				// and strings keep their spaces.
				case CellType.Enum: return Enum.Parse(type, cell.Trim(), true);
				case CellType.Bool: return bool.Parse(cell.Trim());
				// Reached only for a non-empty cell whose field has another type, such as
				// DateTime.
				default: throw new FormatException("No cell type for a field of type " + type.Name);
			}
		}

		private static CellType GetCellType(Type type)
		{
			if (type.IsEnum) return CellType.Enum;
			if (type == typeof(string)) return CellType.String;
			if (type == typeof(int)) return CellType.Int;
			if (type == typeof(long)) return CellType.Long;
			if (type == typeof(float)) return CellType.Float;
			if (type == typeof(double)) return CellType.Double;
			if (type == typeof(bool)) return CellType.Bool;
			return CellType.Undefined;
		}
	}
}
