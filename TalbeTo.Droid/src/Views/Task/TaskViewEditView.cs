/*
 * Shows a task for editing, with name and description fields and camera, video and gallery icons.
 * A horizontal media list uses an adapter that forwards view and delete taps to OpenMediaCommand
 * and RemoveMediaCommand. PerformScroll is bound to ScrollToNewItem, whose setter refreshes the
 * list and scrolls to the last item, bringing new media into view. The cancel and save buttons use
 * the activity as their touch listener, so the keyboard is hidden before they click. A chat area
 * opens a chat with the task's resolved user only while the view model allows it, and back is
 * passed to the view model.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using LanlaRia.Core.Models.Tasks;
using TalbeTo.Core.ViewModels.Tasks;
using CyveVia.Core;
using CyveVia.Core.Constants;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using ralveza.Android.Views;

namespace TalbeTo.Droid.Views.Task
{
    /// <summary>
    /// With SingleTop, a launch while this activity is already on top reuses that instance instead
    /// of stacking a new one.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "Task View Edit Complete",LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    internal class TaskViewEditView : BaseTaskMaintainActivity<TaskEditViewModel>, View.IOnTouchListener
    {
        private EditText _editTaskName;
        private EditText _editTaskDescription;
        private ImageView _selectImage;
        private ImageView _cameraImage;
        private ImageView _addVideo;
        private Button _cancelTaskEdit;
        private Button _saveTaskEdit;
        private MvxRecyclerView _taskMediaRecyclerViewEdit;
        private TaskEditRecyclerViewAdapter _adapterEdit;
        private LinearLayoutManager _layoutManagerEdit;
        private bool _scrollToNewItem;

        protected override int LayoutResource => Resource.Layout.TaskViewEdit;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.InitControls();
            this.InitFonts();
            this.ChatInit();
        }

        private void InitControls()
        {
            this._editTaskName = this.FindViewById<EditText>(Resource.Id.edit_task_name);
            this._editTaskDescription = this.FindViewById<EditText>(Resource.Id.edit_task_description);
            this._editTaskName.Hint = this.ViewModel.StringTaskName;
            this._editTaskDescription.Hint = this.ViewModel.StringTaskDescription;
            this._addVideo = this.FindViewById<ImageView>(Resource.Id.icon_add_video);
            this._selectImage = this.FindViewById<ImageView>(Resource.Id.icon_select_image);
            this._cameraImage = this.FindViewById<ImageView>(Resource.Id.icon_camera);
            this._cancelTaskEdit = this.FindViewById<Button>(Resource.Id.cancel_button);
            this._saveTaskEdit = this.FindViewById<Button>(Resource.Id.save_button);

            // These buttons are clicked from OnTouch, which hides the keyboard first.
            this._cancelTaskEdit.SetOnTouchListener(this);
            this._saveTaskEdit.SetOnTouchListener(this);

            this._cameraImage.Click += (e, f) => { this.TakePicture(); };

            this._addVideo.Click += (e, f) => { this.TakeVideo(); };

            this._selectImage.Click += (e, f) => { this.PickMedia(); };

            // The task_media_recyclerview list gets a horizontal, non-reversed layout; unlike the
            // edit list, it gets no adapter or handlers in this class.
            LinearLayoutManager taskMediaLayoutManager = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            MvxRecyclerView taskMediaRecyclerview = this.FindViewById<MvxRecyclerView>(Resource.Id.task_media_recyclerview);
            taskMediaRecyclerview.SetLayoutManager(taskMediaLayoutManager);

            this._layoutManagerEdit = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);
            this._taskMediaRecyclerViewEdit = this.FindViewById<MvxRecyclerView>(Resource.Id.task_media_recyclerview_edit);
            this._taskMediaRecyclerViewEdit.SetLayoutManager(this._layoutManagerEdit);
            // The adapter is built with the activity's binding context cast to
            // IMvxAndroidBindingContext; the cast throws if BindingContext is any other kind.
            this._adapterEdit = new TaskEditRecyclerViewAdapter((IMvxAndroidBindingContext)this.BindingContext, this._taskMediaRecyclerViewEdit);
            // Each event argument is passed unchanged as the command parameter, so the view model
            // decides which item to open or remove.
            this._adapterEdit.OnViewItem += (sender, e) => ViewModel.OpenMediaCommand.Execute(e);
            this._adapterEdit.OnDeleteItem += (sender, e) => ViewModel.RemoveMediaCommand.Execute(e);
            this._taskMediaRecyclerViewEdit.Adapter = this._adapterEdit;

            // The binding is applied after _adapterEdit is assigned, because the ScrollToNewItem
            // setter uses the adapter as soon as a value is pushed.
            var set = this.CreateBindingSet<TaskViewEditView, TaskEditViewModel>();
            set.Bind(this).For(v => v.ScrollToNewItem).To(vm => vm.PerformScroll);
            set.Apply();
        }

        private void InitFonts()
        {
            this.SetMessageFonts(ViewConstants.Fonts.Demi, new[] { Resource.Id.edit_task_name_label, Resource.Id.edit_task_description_label });
            this.SetMessageFonts(ViewConstants.Fonts.Gabriola, new[] { Resource.Id.task_edit, Resource.Id.edit_task_name, Resource.Id.edit_task_description });
            this.SetMessageFonts(ViewConstants.Fonts.Bold, new[] { Resource.Id.save_button_label, Resource.Id.cancel_button_label, Resource.Id.task_summary_description_label, Resource.Id.date_task_created_label, Resource.Id.date_task_requested_label, Resource.Id.task_view_chat, Resource.Id.save_button });
        }

        private void ChatInit()
        {
            LinearLayout chatHolder = this.FindViewById<LinearLayout>(Resource.Id.chat_start);
            chatHolder.Click += (e, f) => this.StartChattingEvent();
        }

        private void StartChattingEvent()
        {
            // The flag is cleared after every tap, whether or not a chat started. Only a tap made
            // while it is true opens a chat, and later taps do nothing until the view model sets
            // it again.
            if (this.ViewModel.ChatHelper.CanClickChatButton)
            {
                SendBirdViewSupport.Instance.StartNewChat(this.ViewModel.ChatHelper.ResolvedUserId);
            }
            this.ViewModel.ChatHelper.CanClickChatButton = false;
        }

        public override void OnBackPressed()
        {
            // Back goes to the view model's BackPressed instead of finishing the activity
            // directly.
            this.ViewModel.BackPressed();
        }

        public bool ScrollToNewItem
        {
            get => _scrollToNewItem;
            set
            {
                // The setter ignores the incoming value: each push refreshes the whole adapter
                // and, when items exist, smooth-scrolls to the last one. With 4 items it scrolls
                // to position 3; with 0 items it only refreshes.
                this._adapterEdit.NotifyDataSetChanged();
                if (this._adapterEdit.ItemCount > 0)
                    this._taskMediaRecyclerViewEdit.SmoothScrollToPosition (this._adapterEdit.ItemCount - 1);
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                // Only touch-down is acted on, and returning true consumes every touch, so the
                // button's click comes only from PerformClick here.
                case MotionEventActions.Down:
                    try
                    {
                        InputMethodManager imm = (InputMethodManager)this.GetSystemService(Context.InputMethodService);
                        // CurrentFocus is null when no view has focus; the keyboard is then left
                        // alone and the click still runs.
                        if (this.CurrentFocus != null)
                        {
                            imm.HideSoftInputFromWindow(this.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
                        }
                        v.PerformClick();
                    }
                    catch (Exception ex)
                    {
                        // A failure while hiding the keyboard or clicking is only written to the
                        // console; the touch is still consumed.
                        System.Console.WriteLine(ex.StackTrace);
                    }
                    break;
            }
            return true;
        }
    }
}
