/*
 * Exposes an image's URL and title as read-only, plus a settable signed-cookie URL.
 */
using MvvmCross.Base;
using MvvmCross.ViewModels;
using LanlaRia.Core.Models;

namespace CyveVia.Core.Interfaces
{
	public interface IImageContainer
	{
		string ImageUrl { get; }
		SignedCookieUrl SignedImageUrl { get; set; }
		string ImageTitle { get; }
	}
}
