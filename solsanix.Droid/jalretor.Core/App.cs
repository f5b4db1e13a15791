using MvvmCross;
using sollalix;
using jalretor.Core.Services;

namespace jalretor.Core
{
    public static class App
    {
        /// <summary>
        /// Registers the chat API client; it is built on first use, from the API url that
        /// ChatContext.Initialize cached.
        /// </summary>
        public static void StaticInitialize()
        {
            Mvx.IoCProvider.RegisterSingleton<SollaLixService>(() => new SollaLixService(LocalCache.Instance.GetValue(CacheKey.ApiUrl)));
        }
    }
}
