using Android.Content;
using Android.Support.V7.Widget;

namespace solsanix.Views
{
    /// <summary>The conversation list's layout manager (ChattingView sets it reversed).</summary>
    public class CustomLinearLayoutManager : LinearLayoutManager
    {
        public CustomLinearLayoutManager(Context context) : base(context)
        {
        }
    }
}
