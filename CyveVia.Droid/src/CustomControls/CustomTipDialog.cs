using Android.App;
using Android.OS;
using Android.Widget;
using LanlaRia.Core.Enums;

namespace CyveVia.Droid.CustomControls
{
    /// <summary>
    /// A tip shown over the screen: title, name and description, closed by its one button.
    /// </summary>
    public class CustomTipDialog : Dialog
    {
        private readonly string _title;
        private readonly string _name;
        private readonly string _description;
        private readonly string _closeText;

        public CustomTipDialog(Activity activity, string title, string name, string description, string closeText, TipImageEnum tipImage)
            : base(activity)
        {
            _title = title;
            _name = name;
            _description = description;
            _closeText = closeText;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.custom_tip_layout);
            FindViewById<TextView>(Resource.Id.hk_tip_title).Text = _title;
            FindViewById<TextView>(Resource.Id.tip_name).Text = _name;
            FindViewById<TextView>(Resource.Id.tip_description).Text = _description;
            var closeButton = FindViewById<Button>(Resource.Id.tip_close);
            closeButton.Text = _closeText;
            closeButton.Click += (sender, e) => Dismiss();
        }
    }
}
