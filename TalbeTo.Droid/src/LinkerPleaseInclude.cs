/*
 * References Android widget events and properties, several MvvmCross types and Console members so
 * the Xamarin linker keeps them in the build even though nothing calls them directly. Each Include
 * method touches the members it wants kept, typically by subscribing to an event and reading and
 * writing the property it changes.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using MvvmCross;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Navigation;
using MvvmCross.Plugin;
using MvvmCross.ViewModels;
using MvvmCross.IoC;

namespace TalbeTo.Droid
{
    // This class is never actually executed, but when Xamarin linking is enabled it ensures types and properties
    // are preserved in the deployed app
    [Android.Runtime.Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        public void Include(Android.Widget.Button button)
        {
            // Keeps Button.Click and the Text getter and setter.
            button.Click += (s, e) => button.Text = button.Text + "";
        }

        public void Include(Android.Widget.CheckBox checkBox)
        {
            // The CheckedChange event and the Checked property, read and written.
            checkBox.CheckedChange += (sender, args) =>
                checkBox.Checked = !checkBox.Checked;
        }

        public void Include(Android.Widget.Switch @switch)
        {
            @switch.CheckedChange += (sender, args) =>
                @switch.Checked = !@switch.Checked;
        }

        public void Include(Android.Views.View view)
        {
            // Click and ContentDescription on the base View.
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription + "";
        }

        public void Include(Android.Widget.TextView text)
        {
            // AfterTextChanged plus Text; the next line keeps Hint.
            text.AfterTextChanged += (sender, args) =>
                text.Text = text.Text + "";
            text.Hint = text.Hint + "";
        }

        public void Include(Android.Widget.CheckedTextView text)
        {
            text.AfterTextChanged += (sender, args) =>
                text.Text = text.Text + "";
            text.Hint = text.Hint + "";
        }

        public void Include(Android.Widget.CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) =>
                cb.Checked = !cb.Checked;
        }

        public void Include(Android.Widget.SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) =>
                sb.Progress = sb.Progress + 1;
        }

        public void Include(Android.Widget.RadioGroup radioGroup)
        {
            // Keeps RadioGroup.Check and CheckedId on the event args.
            radioGroup.CheckedChange += (sender, args) =>
                radioGroup.Check(args.CheckedId);
        }

        public void Include(Android.Widget.RadioButton radioButton)
        {
            // IsChecked on the args and the Checked setter.
            radioButton.CheckedChange += (sender, args) =>
                radioButton.Checked = args.IsChecked;
        }

        public void Include(Android.Widget.RatingBar ratingBar)
        {
            // RatingBarChange and Rating.
            ratingBar.RatingBarChange += (sender, args) =>
                ratingBar.Rating = 0 + ratingBar.Rating;
        }

        public void Include(Android.App.Activity act)
        {
            // Activity.Title getter and setter.
            act.Title = act.Title + "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // Reads the action, item lists and start indexes of the args so they are kept.
                var test = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged += (s, e) =>
            {
                // CanExecuteChanged, CanExecute and Execute of ICommand.
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Keeps the parameterless constructor of MvxPropertyInjector.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                // PropertyName on the change args.
                var test = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context)
        {
            // Dispose and the parameterless constructor of MvxTaskBasedBindingContext.
            context.Dispose();
            var ctx = new MvxTaskBasedBindingContext();
            ctx.Dispose();
        }

        public void Include(MvxNavigationService service, IMvxViewModelLoader loader)
        {
            // Keeps the MvxNavigationService constructor that takes a view-model loader.
            service = new MvxNavigationService(null, loader);
        }

        public void Include(ConsoleColor color)
        {
            // Write, WriteLine, the ForegroundColor getter and setter, and several ConsoleColor
            // values.
            Console.Write("");
            Console.WriteLine("");
            color = Console.ForegroundColor;
            Console.ForegroundColor = System.ConsoleColor.Red;
            Console.ForegroundColor = System.ConsoleColor.Yellow;
            Console.ForegroundColor = System.ConsoleColor.Magenta;
            Console.ForegroundColor = System.ConsoleColor.White;
            Console.ForegroundColor = System.ConsoleColor.Gray;
            Console.ForegroundColor = System.ConsoleColor.DarkGray;
        }
    }
}
