using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using CyveVia.Core;
using LanlaRia.Core.Services.Interfaces;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using TalbeTo.Core;
using TalbeTo.Core.ViewModels;
using Xunit;

namespace App.Tests
{
    public class AppStartTests
    {
        [Fact]
        public async Task FirstStartWithEmptyStoreShowsWalkthrough()
        {
            System.Environment.SetEnvironmentVariable("TALBETO_DATA_DIR", Directory.CreateTempSubdirectory().FullName);
            var presenter = new TestPresenter();

            new TestSetup(presenter).Initialize();
            await Mvx.IoCProvider.Resolve<IMvxAppStart>().StartAsync();

            Assert.IsType<WalkthroughParentViewModel>(Assert.Single(presenter.Shown));
        }

        class TestSetup : MvxSetup<TalbeTo.Core.App>
        {
            readonly TestPresenter _presenter;

            public TestSetup(TestPresenter presenter)
            {
                _presenter = presenter;
            }

            protected override void InitializeFirstChance()
            {
                Mvx.IoCProvider.RegisterSingleton<IHKViewPresenter>(_presenter);
                Mvx.IoCProvider.RegisterSingleton(DispatchProxy.Create<IDialogService, SilentDialogs>());
            }

            protected override IMvxViewPresenter CreateViewPresenter() => _presenter;
        }

        class TestPresenter : IMvxViewPresenter, IHKViewPresenter
        {
            public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();

            public Task<bool> Show(MvxViewModelRequest request)
            {
                Shown.Add(((MvxViewModelInstanceRequest)request).ViewModelInstance);
                return Task.FromResult(true);
            }

            public Task<bool> Close(IMvxViewModel viewModel) => Task.FromResult(Shown.Remove(viewModel));

            public Task CloseAll(bool includeLanding) => Task.CompletedTask;
        }

        public class SilentDialogs : DispatchProxy
        {
            protected override object Invoke(MethodInfo targetMethod, object[] args) => null;
        }
    }
}
