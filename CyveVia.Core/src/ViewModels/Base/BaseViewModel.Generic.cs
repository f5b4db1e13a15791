/*
 * Base view models for screens that take a navigation parameter, and for screens that take one and
 * also return a result. Both classes hold the same members: a validation helper, optional paging
 * and chat helpers, busy and navigation flags that raise change notifications, and a close method
 * that runs only once. Helper is built in every constructor, while Paging and ChatHelper stay null
 * until EnablePaging or EnableChat is called.
 */
using System;
using System.Threading.Tasks;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Resources;
using ElsaRiaConsumer.Core.Utils;
using MvvmCross;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Resources;
using MvvmCross.Navigation;

namespace CyveVia.Core.ViewModels.Base
{
    /// <summary>
    /// TParameter must be a reference type, as MvvmCross requires for navigation parameters.
    /// </summary>
    public abstract class BaseViewModel<TParameter> : MvxViewModel<TParameter>, IBaseViewModel where TParameter : class
    {

        public BaseViewModelCommon Helper { get; private set; }

        public BaseViewModelPaging Paging { get; private set; }

        public BaseViewModelChatHelper ChatHelper { get; private set; }

        protected IMemoryCacheService _cacheService;
        /// <summary>
        /// Hands the work to Helper, which looks up each error key in the resource manager and
        /// joins the results with newlines.
        /// </summary>
        public string GetFormattedErrors(ResourceManager manager, List<string> errors)
        {
            return Helper.GetFormattedErrors(manager, errors);
        }

        /// <summary>
        /// Each set raises a change notification, even when the value does not change.
        /// </summary>
        public bool IsBusy {
            get { return _isBusy; }
            set {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
                
            } 
        }

        public string IsBusyText
        {
            get { return _isBusyText; }
            set
            {
                _isBusyText = value;
                RaisePropertyChanged(() => IsBusyText);

            }
        }

        protected bool _isBusy;
        protected bool _isNavigating;
        /// <summary>
        /// The busy text starts as the localized loading string until a subclass sets its own.
        /// </summary>
        protected string _isBusyText = UiStrings.LoadingDots;

        public bool IsNavigating
        {
           get { return _isNavigating; }
           set {
             _isNavigating = value;
             RaisePropertyChanged(() => IsNavigating);
           }
        }

        /// <summary>
        /// This get-only property is never assigned, so it always reads false; the change
        /// notification raised by HideKeyboard is the only signal views receive.
        /// </summary>
        public bool NotifyHideKeyboard { get; }


        protected BaseViewModel()
        {
            this.Helper = new BaseViewModelCommon();
         
        }

        /// <summary>
        /// This constructor keeps the cache service for subclasses; the parameterless one leaves
        /// _cacheService null.
        /// </summary>
        protected BaseViewModel(IMemoryCacheService cacheService)
        {
            this.Helper = new BaseViewModelCommon();
            this._cacheService = cacheService;
        }

        /// <summary>
        /// Paging starts with a fetch size of 50, which is replaced only when fetchSize is
        /// positive: EnablePaging(pager, 20) gives 20, while EnablePaging(pager) or a value of 0
        /// keeps 50.
        /// </summary>
        protected void EnablePaging(Pager pager, int fetchSize = 0)
        {
            this.Paging = new BaseViewModelPaging(pager);
            if (fetchSize > 0)
            {
                Paging.PagingInfo.FetchSize = fetchSize;
            }

        }

        protected void HideKeyboard()
        {
            RaisePropertyChanged(() => NotifyHideKeyboard);
        }

        /// <summary>
        /// ChatHelper stays null until this is called.
        /// </summary>
        protected void EnableChat(IUserService userService)
        {
            this.ChatHelper = new BaseViewModelChatHelper(userService);
        }

        /// <summary>
        /// Set before the await, so a second Close call made while the first is still running
        /// returns without asking navigation to close the view model again.
        /// </summary>
        private bool _alreadyClosed = false;
        public async Task Close()
        {
            if (_alreadyClosed)
                return;
            _alreadyClosed = true;
            // Resolves the navigation service from the MvvmCross container on every call.
            await Mvx.Resolve<IMvxNavigationService>().Close(this);
        }

        /// <summary>
        /// Clears IsNavigating each time the view appears, then runs the base behaviour.
        /// </summary>
        public override void ViewAppeared()
        {
            IsNavigating = false;
            base.ViewAppeared();
        }
    }

    /// <summary>
    /// Same members as the one-parameter class, with the added requirement that TResult is also a
    /// reference type.
    /// </summary>
    public abstract class BaseViewModel<TParameter, TResult> : MvxViewModel<TParameter, TResult>, IBaseViewModel where TParameter : class where TResult : class
    {

        public BaseViewModelCommon Helper { get; private set; }

        public BaseViewModelPaging Paging { get; private set; }

        public BaseViewModelChatHelper ChatHelper { get; private set; }

        protected IMemoryCacheService _cacheService;
        public string GetFormattedErrors(ResourceManager manager, List<string> errors)
        {
            return Helper.GetFormattedErrors(manager, errors);
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public string IsBusyText
        {
            get { return _isBusyText; }
            set
            {
                _isBusyText = value;
                RaisePropertyChanged(() => IsBusyText);

            }
        }

        protected bool _isBusy;

        protected bool _isNavigating;
        protected string _isBusyText = UiStrings.LoadingDots;
        public bool IsNavigating
        {
            get { return _isNavigating; }
            set
            {
                _isNavigating = value;
                RaisePropertyChanged(() => IsNavigating);
            }
        }

        public bool NotifyHideKeyboard { get; }
        /// <summary>
        /// Without a cache service, _cacheService stays null in this class too.
        /// </summary>
        protected BaseViewModel()
        {
            this.Helper = new BaseViewModelCommon();

        }

        protected BaseViewModel(IMemoryCacheService cacheService)
        {
            this.Helper = new BaseViewModelCommon();
            this._cacheService = cacheService;
        }

        /// <summary>
        /// The fetch size is replaced only when it is positive; otherwise the default of 50 stays.
        /// </summary>
        protected void EnablePaging(Pager pager, int fetchSize = 0)
        {
            this.Paging = new BaseViewModelPaging(pager);
            if (fetchSize > 0)
            {
                Paging.PagingInfo.FetchSize = fetchSize;
            }

        }

        protected void HideKeyboard()
        {
            RaisePropertyChanged(() => NotifyHideKeyboard);
        }
        protected void EnableChat(IUserService userService)
        {
            this.ChatHelper = new BaseViewModelChatHelper(userService);
        }

        /// <summary>
        /// Once set, this flag is never cleared, so this instance can close only once.
        /// </summary>
        private bool _alreadyClosed = false;
        public  async Task Close()
        {
            if (_alreadyClosed)
                return;
            _alreadyClosed = true;
            await Mvx.Resolve<IMvxNavigationService>().Close(this);
        }
        public override void ViewAppeared()
        {
            IsNavigating = false;
            base.ViewAppeared();
        }
    }
}
