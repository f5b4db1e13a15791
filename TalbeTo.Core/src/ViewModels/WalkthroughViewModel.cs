/*
 * View model for a walkthrough page that adds nothing to its base class.
 */
using CyveVia.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels
{
	public class WalkthroughViewModel : BaseViewModel
	{

		public WalkthroughViewModel()
		{

		}
	}
}
