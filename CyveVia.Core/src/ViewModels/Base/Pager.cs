/*
 * Paging contract: both setters take and return an MvxNotifyTask, and GetLoadMethod returns a
 * Task.
 */
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace CyveVia.Core.ViewModels.Base
{
	public interface Pager
	{
		MvxNotifyTask SetRefreshNotifier(MvxNotifyTask task);
		MvxNotifyTask SetNextPageNotifier(MvxNotifyTask task);
		Task GetLoadMethod();
    }
}
