/*
 * Lets the user pick a payment plan from a horizontally paged list, with one fragment per plan
 * sub-view-model. PaymentPlans is bound to the PaymenPlansLoaded property, so the setter rebuilds
 * the pager adapter each time the plan collection is set. Each page takes 70% of the pager width,
 * so the neighbouring plans show at the edges. Tapping a page or its list moves the pager to that
 * plan. Back is sent to the view model's cancel command.
 */
using Android.App;
using Android.Content;
using Android.OS;

using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels;
using TalbeTo.Core.ViewModels.SignUp;
using CyveVia.Core.Constants;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using System.Collections.Generic;

namespace TalbeTo.Droid.Views.SignUp
{
    [Activity(Label = "ChoosePlanView")]
    public class ChoosePlanView : BaseActivity<ChoosePlanViewModel>
    {
        private ChoosePlanPagerAdapter _pagerAdapter;

        protected override int LayoutResource => Resource.Layout.ChoosePlan;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var set = this.CreateBindingSet<ChoosePlanView, ChoosePlanViewModel>();
            // The setter reads ViewModel.PaymentPlans directly, so this binding serves only as a
            // trigger that fires when the plans change; the bool value itself is not used.
            set.Bind(this).For(v => v.PaymenPlansLoaded).To(vm => vm.PaymentPlans);
            set.Apply();
        }

        public bool PaymenPlansLoaded
        {
            get => _paymenPlansLoaded;
            set
            {
                _paymenPlansLoaded = value;
                // A null or empty plan list leaves the current adapter as it is; with 3 plans, the
                // pager is rebuilt with 3 pages.
                if (this.ViewModel.PaymentPlans != null && this.ViewModel.PaymentPlans.Count > 0)
                {
                    this.SetPaymentPlansAdapter();
                }
            }
        }
        private bool _paymenPlansLoaded;

        private void SetPaymentPlansAdapter()
        {
            var pager = (ViewPager)this.FindViewById(Resource.Id.pager);
            List<MvxViewPagerFragmentInfo> list = new List<MvxViewPagerFragmentInfo>();
            foreach (PaymentPlanSubViewModel subVM in this.ViewModel.PaymentPlans)
            {
                // Each page hosts a PaymentPlanFragment whose view model is that plan's
                // sub-view-model; the titles are empty strings.
                MvxViewPagerFragmentInfo mvxViewPagerFragmentInfo = new MvxViewPagerFragmentInfo(string.Empty, string.Empty, typeof(PaymentPlanFragment), subVM, null);
                list.Add(mvxViewPagerFragmentInfo);
            }
            this._pagerAdapter = new ChoosePlanPagerAdapter(this, SupportFragmentManager, list);
            // Setting the limit to the plan count keeps every plan fragment alive while swiping;
            // with 3 plans the limit is 3.
            pager.OffscreenPageLimit = this.ViewModel.PaymentPlans.Count;
            pager.Adapter = _pagerAdapter;
        }

        public override void OnBackPressed()
        {
            // Back does not finish the activity here; the cancel command decides what happens
            // next.
            this.ViewModel.CancelButtonCommand.Execute(null);
        }

        public class PaymentPlanFragment : BaseFragment
        {
            protected override int FragmentId => Resource.Layout.PlanCardItem;

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                Bundle savedInstanceState)
            {
                var view = base.OnCreateView(inflater, container, savedInstanceState);
                var paymentPlanSubViewModel = this.ViewModel as PaymentPlanSubViewModel;
                // PlanNumber is used as the pager index, so it must match the plan's position in
                // PaymentPlans for a tap to select the right page.
                int position = paymentPlanSubViewModel.PlanNumber;
                var planList = view.FindViewById<MvxRecyclerView>(Resource.Id.repeater_friends);

                // The cast assumes the fragment's container is the ViewPager itself, which is the
                // case when the pager adapter hosts the fragment.
                var viewPager = (ViewPager)container;
                // A tap on a list item and a tap on the page root both move the pager to this
                // plan's page.
                planList.ItemClick = new MvxCommand(() =>
                {
                    viewPager.CurrentItem = position;
                });

                view.RootView.Click += (sender, args) =>
                {
                    viewPager.CurrentItem = position;
                };

                return view;
            }
        }

        private class ChoosePlanPagerAdapter : MvxCachingFragmentStatePagerAdapter
        {
            private readonly List<MvxViewPagerFragmentInfo> _fragments;
            /// <summary>
            /// Count comes from the list passed at construction, so a new adapter is needed
            /// whenever the plans change, which is what SetPaymentPlansAdapter does.
            /// </summary>
            public override int Count => _fragments.Count;
            public ChoosePlanPagerAdapter(Context context, Android.Support.V4.App.FragmentManager fragmentManager, List<MvxViewPagerFragmentInfo> fragments)
                : base(context, fragmentManager, fragments)
            {
                this._fragments = fragments;
            }

            public override float GetPageWidth(int position)
            {
                // Every page fills 70% of the pager width, which leaves part of the next page in
                // view.
                return 0.7f;
            }
        }
    }
}
