/*
 * Supplies a view pager with one fragment per walkthrough page. WalkthroughData wraps a fixed
 * static array of four WalkthroughStep entries. The adapter reports that array's length as its
 * page count and, for each position, reads the step's title, description and two drawable ids to
 * build a WalkthroughView fragment.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using TalbeTo.Droid.Views;

namespace TalbeTo.Droid.Adapters
{
	public class WalkthroughAdapter : FragmentPagerAdapter
	{

		public WalkthroughData walkthroughs;

		public WalkthroughAdapter(FragmentManager fm, WalkthroughData walkthroughs) : base(fm)
		{
			this.walkthroughs = walkthroughs;
		}

		/// <summary>
		/// Pages run from 0 to NumSteps-1, so with the built-in data GetItem sees positions 0 to 3.
		/// </summary>
		public override int Count => walkthroughs.NumSteps;

		public override Fragment GetItem(int position)
		{
			// The position indexes the step array with no bounds check, so this relies on the
			// pager asking only for positions below Count.
			return WalkthroughView.newInstance(walkthroughs[position].Title, walkthroughs[position].Descrtiption,
				walkthroughs[position].ImageID, walkthroughs[position].ImageBgID);
		}
	}

	public class WalkthroughStep
	{
        public string title;
		public string description;
		public int imageId;
		public int imageBgId;

		public string Title { get => title; }
		public string Descrtiption { get => description; }
		public int ImageID { get => imageId; }
		public int ImageBgID { get => imageBgId; }
	}

	public class WalkthroughData
	{
		/// <summary>
		/// Array order is page order, so the step using Walkthrough3 is shown first.
		/// </summary>
		private static WalkthroughStep[] builtInWalkthroughs = new WalkthroughStep[]
        {
            new WalkthroughStep() {title = "Homeowners Find Top\n Pros on ElsaRia",
										description = "We drive leads, which means more\n business for you",
										imageId = Resource.Drawable.Walkthrough3,
										imageBgId = Resource.Drawable.WalkthroughBkg3},
		    new WalkthroughStep() {title = "View and\n Schedule Tasks",
										description = "View tasks sent by customers. Schedule\n tasks and we notify your customers",
										imageId = Resource.Drawable.Walkthrough1,
										imageBgId = Resource.Drawable.WalkthroughBkg1},
		    new WalkthroughStep() {title = "Create Quotes\n and Invoices",
										description = "Generate quotes and invoices quickly\n and efficiently directly from ElsaRia",
										imageId = Resource.Drawable.Walkthrough2,
										imageBgId = Resource.Drawable.WalkthroughBkg2},
		    new WalkthroughStep() {title = "Work Smarter,\n Not harder",
										description = "Find and communicate with clients\n through the app",
										imageId = Resource.Drawable.Walkthrough4,
										imageBgId = Resource.Drawable.WalkthroughBkg4},
        };

		private WalkthroughStep[] walkthroughs;

		public WalkthroughData()
		{
			// Every instance points at this one static array rather than a copy, so all instances
			// see the same steps.
			walkthroughs = builtInWalkthroughs;
        }

		public WalkthroughStep this[int i] => walkthroughs[i];

		public int NumSteps => walkthroughs.Length;

	}
}
