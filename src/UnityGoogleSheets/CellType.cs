/*
 * Value types a cell can be read as; Undefined is the zero default.
 */
namespace UnityGoogleSheets
{
	public enum CellType
	{
		Undefined = 0,
		String = 1,
		Int = 2,
		Long = 3,
		Float = 4,
		Double = 5,
		Enum = 6,
		Bool = 7,
	}
}
