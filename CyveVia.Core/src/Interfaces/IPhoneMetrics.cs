/*
 * Exposes a single read-only flag, IsSmallPhone, for implementers to report.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.UI;

namespace CyveVia.Core.Interfaces
{
	public interface IPhoneMetrics
	{
		bool IsSmallPhone { get; }
	}
}
