/*
 * Contract for fetching a file from a URL, with a token argument that defaults to null.
 */
using System.Threading.Tasks;
using LanlaRia.Core.Models.Downloads;

namespace LanlaRia.Core.Services.Interfaces
{
	public interface IDownloadService
	{
		Task<GetFileFromUrlData> GetFileFromUrlAsync(string url, string token = null);
	}
}
