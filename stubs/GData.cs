// Stand-in for Google's GData .NET client, which no package registry serves: only the types that
// GDataDB's interfaces name, and one type in each namespace their files use. Nothing implements them.
namespace Google.GData.Client
{
	public interface IService
	{
	}

	public class Query
	{
	}
}

namespace Google.GData.Documents
{
	public class DocumentsService : Google.GData.Client.IService
	{
	}
}

namespace Google.GData.Spreadsheets
{
	public class SpreadsheetsService : Google.GData.Client.IService
	{
	}
}

namespace Google.GData.Extensions.MediaRss
{
	public class MediaGroup
	{
	}
}
