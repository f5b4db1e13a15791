/*
 * Contract with one asynchronous CloseAll operation whose flag says whether landing is included.
 */
using MvvmCross.ViewModels;
using CyveVia.Core.ViewModels.Base;
using System.Threading.Tasks;

namespace CyveVia.Core
{
    public interface IHKViewPresenter
	{
		Task CloseAll(bool includeLanding);
	}
}
