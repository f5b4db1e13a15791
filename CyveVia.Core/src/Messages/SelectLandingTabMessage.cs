/*
 * A messenger message that carries its sender and a Type telling subscribers which tab type to
 * select.
 */
using CyveVia.Core.ViewModels;
using MvvmCross.Plugin.Messenger;
using System;

namespace CyveVia.Core.Messages
{
    public class SelectLandingTabMessage : MvxMessage
    {
        public Type SelectedTabType { get; }

        public SelectLandingTabMessage(object sender, Type selectedTabType) : base(sender)
        {
            SelectedTabType = selectedTabType;
        }
    }
}
