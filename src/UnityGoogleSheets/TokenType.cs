/*
 * Three token kinds, comma, quote and value, numbered from zero.
 */
namespace UnityGoogleSheets
{
	public enum TokenType
	{
		Comma = 0,
		Quote = 1,
		Value = 2,
	}
}
