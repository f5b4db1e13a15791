/*
 * Base for professional-facing view models with typed parameter and result. It derives free and
 * paid status from the profile type held in the memory cache.
 */
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Resources;
using CyveVia.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels.Base
{
    public abstract class ProBaseViewModel<TParameter, TResult> : BaseViewModel<TParameter, TResult>, IBaseViewModel
        where TParameter : class
        where TResult : class
    {
        protected ProBaseViewModel(IMemoryCacheService cacheService) : base(cacheService)
        {
        }

        public bool IsFreemium => _cacheService.Get<string>(Keys.ProfileType) == "FREEMIUM";
        /// <summary>
        /// This is the exact negation of IsFreemium, so a missing or differently spelled profile
        /// type counts as premium.
        /// </summary>
        public bool IsPremium => _cacheService.Get<string>(Keys.ProfileType) != "FREEMIUM";
    }
}
