/*
 * Base view model for screens that take no navigation parameter. It holds the same validation
 * helper, optional paging and chat helpers, busy and navigation flags, and one-time close as the
 * generic versions, and adds an observable list of image byte arrays. Helper is built in both
 * constructors, but the image list is created only by the parameterless one.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Resources;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Resources;
using LanlaRia.Core.Models;

namespace CyveVia.Core.ViewModels.Base
{
    public abstract class BaseViewModel : MvxViewModel, IBaseViewModel
    {
        public BaseViewModelCommon Helper { get; private set; }

        public BaseViewModelPaging Paging { get; private set; }

        public BaseViewModelChatHelper ChatHelper { get; private set; }

        public string GetFormattedErrors(ResourceManager manager, List<string> errors)
        {
            return Helper.GetFormattedErrors(manager, errors);
        }

        #region Properties
        protected IMemoryCacheService _cacheService;

        /// <summary>
        /// Binding views see a change notification when the whole collection is replaced, not when
        /// items inside it change.
        /// </summary>
        MvxObservableCollection<ImageByteArray> _taskImagebytesList;
        public MvxObservableCollection<ImageByteArray> TaskImageBytesList
        {
            get { return _taskImagebytesList; }
            set
            {
                _taskImagebytesList = value;
                RaisePropertyChanged(() => TaskImageBytesList);
            }
        }

        /// <summary>
        /// Never assigned, so it always reads false; views should react to its change notification
        /// and ignore its value.
        /// </summary>
        public bool NotifyHideKeyboard { get; }

        protected bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        protected bool _isNavigating;

        public bool IsNavigating
        {
            get { return _isNavigating; }
            set
            {
                _isNavigating = value;
                RaisePropertyChanged(() => IsNavigating);
            }
        }

        protected string _isBusyText = UiStrings.LoadingDots;
        public string IsBusyText
        {
            get { return _isBusyText; }
            set
            {
                _isBusyText = value;
                RaisePropertyChanged(() => IsBusyText);
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Only this constructor creates the image list; a view model built with a cache service
        /// starts with TaskImageBytesList null.
        /// </summary>
        protected BaseViewModel()
        {
            this.Helper = new BaseViewModelCommon();

            if (TaskImageBytesList == null)
            {
                this.TaskImageBytesList = new MvxObservableCollection<ImageByteArray>();
            }

        }

        /// <summary>
        /// FetchSize stays 50 unless fetchSize is above zero.
        /// </summary>
        protected void EnablePaging(Pager pager, int fetchSize = 0)
        {
            this.Paging = new BaseViewModelPaging(pager);
            if (fetchSize > 0)
            {
                Paging.PagingInfo.FetchSize = fetchSize;
            }

        }

        protected void EnableChat(IUserService userService)
        {
            this.ChatHelper = new BaseViewModelChatHelper(userService);
        }
        protected void HideKeyboard()
        {
            RaisePropertyChanged(() => NotifyHideKeyboard);
        }

        /// <summary>
        /// Because the flag is set before awaiting, a repeated call returns at once and no second
        /// close request is sent.
        /// </summary>
        private bool _alreadyClosed = false;
        public async Task Close()
        {
            if (_alreadyClosed)
                return;
            _alreadyClosed = true;
            // Uses the IoCProvider form of container resolution, unlike the generic base classes.
            await Mvx.IoCProvider.Resolve <IMvxNavigationService>().Close(this);
        }

        protected BaseViewModel(IMemoryCacheService cacheService)
        {
            this.Helper = new BaseViewModelCommon();
            this._cacheService = cacheService;
        }

        /// <summary>
        /// IsNavigating becomes false on every appearance, before the base method runs.
        /// </summary>
        public override void ViewAppeared()
        {
            IsNavigating = false;
            base.ViewAppeared();
        }

        #endregion

    }
}
