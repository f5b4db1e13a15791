/*
 * Presents SheetViewModel as a dialog fragment through the shared sheet base class. The Register
 * attribute fixes its Java-side name, and the IntPtr constructor lets the Xamarin runtime wrap an
 * existing Java instance.
 */
using TalbeTo.Core.ViewModels;
using CyveVia.Droid.Views;
using CyveVia.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Runtime;
using System;

namespace TalbeTo.Droid.Views
{
    [MvxDialogFragmentPresentation]
	[Register("SheetView")]
	public class SheetView : BaseSheetView<SheetViewModel>
    {
        public SheetView()
       {   
        }

        protected SheetView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
