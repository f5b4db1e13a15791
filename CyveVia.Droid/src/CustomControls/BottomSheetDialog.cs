/*
 * A bottom sheet fragment whose content is the bottom_sheet_layout resource, inflated with
 * attachToRoot false so that the fragment framework adds the view to the container itself.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace CyveVia.Droid.CustomControls
{
    public class BottomSheetDialog : BottomSheetDialogFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
    Bundle savedInstanceState)
        {

            var view = inflater.Inflate(Resource.Layout.bottom_sheet_layout, container, false);


            return view;
        }
    }
}
