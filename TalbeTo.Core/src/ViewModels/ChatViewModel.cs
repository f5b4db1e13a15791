/*
 * Chat tab page that fills the navigation-bar members with the chat title and no image, badge or
 * right text. It offers CloseCommand, which closes this page through the navigation service.
 */
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.Professional;
using LanlaRia.Core.Rest;
using System;
using MvvmCross.Logging;
using System.Windows.Input;
using MvvmCross.Navigation;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Windows;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.Utils;
using CyveVia.Core.Resources;
using CyveVia.Core.ViewModels.Base;

namespace TalbeTo.Core.ViewModels
{
    public class ChatViewModel : BaseViewModel, INavigationBarViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        
        public IMvxViewModel ParentViewModel { get; set; }
        public IMvxAsyncCommand NavBarRightActionCommand { get; set; }
        public string TabTitle => UiStrings.chat;
        public ICommand CloseCommand { get; private set; }

        public string ImageFileName => null;
        public string BadgeCounter => null;
        public string NavBarRightText { get; set; } = null;
        
        public ChatViewModel(IMvxNavigationService navigationService)  
        {
            _navigationService = navigationService;
            // CloseCommand is the only command created here; NavBarRightActionCommand stays null
            // unless a caller assigns it.
            CloseCommand = new MvxAsyncCommand(DoCloseCommand);
        }

        private async Task DoCloseCommand()
        {
            await _navigationService.Close(this);
        }
    }

 
}
