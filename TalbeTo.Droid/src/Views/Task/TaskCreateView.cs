/*
 * Builds a form for creating a task. It has name and description fields, buttons to take a photo,
 * record a video or pick media, and a horizontal list of the attached media. The view model's
 * PerformScroll property is bound to a setter that refreshes the media list and scrolls to its
 * end. Focus changes on the description field write a counter colour back to the view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TalbeTo.Core.ViewModels.Tasks;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using CyveVia.Droid.CustomControls;
using CyveVia.Droid.Views;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Runtime;
using CyveVia.Core.Constants;
using static CyveVia.Core.Constants.ViewConstants;
using CyveVia.Droid.Utils;

namespace TalbeTo.Droid.Views.Task
{
    [MvxActivityPresentation]
    [Activity(Label = "Task Create", LaunchMode = LaunchMode.SingleTop)]
    class TaskCreateView : BaseTaskMaintainActivity<TaskCreateViewModel>
	{
		private ClearableTextEditView _taskName;
		private ClearableTextEditView _taskDescription;
		private ImageView _selectImage;
		private ImageView _cameraImage;
		private ImageView _addVideo;
		private CustomMvxRecyclerView _taskMediaRecyclerView;
		private CustomRecyclerViewAdapter _adapter;
		private LinearLayoutManager _layoutManager;
		private TextInputLayout _taskNameLayout;
		private TextInputLayout _taskDescriptionLayout;
		private LinearLayout _focusLinearLayout;
		private ScrollView _scrollView;
		/// <summary>
		/// Only the getter reads this field. The setter never assigns it, so it stays false.
		/// </summary>
		private bool _scrollToNewItem = false;

		protected override int LayoutResource
		{
			get { return Resource.Layout.view_task_create; }
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Installs a VM policy built with no detections, replacing any VM policy set earlier
			// in the process. This happens before base.OnCreate.
			StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
			StrictMode.SetVmPolicy(builder.Build());

			base.OnCreate(savedInstanceState);
			InitControls();
			InitFonts();
		}

		private void InitControls()
		{
			_taskName = FindViewById<ClearableTextEditView>(Resource.Id.task_create_task_name);
			_taskDescription = FindViewById<ClearableTextEditView>(Resource.Id.task_create_task_description);
			_addVideo = FindViewById<ImageView>(Resource.Id.add_video_button);
			_selectImage = FindViewById<ImageView>(Resource.Id.select_image_button);
			_cameraImage = FindViewById<ImageView>(Resource.Id.camera_image_button);

			// Each media button just forwards to the matching base-class action. No media is
			// handled here.
			_cameraImage.Click += (e, f) =>
			{
				TakePicture();
			};

			_addVideo.Click += (e, f) =>
			{
				TakeVideo();
			};

			_selectImage.Click += (e, f) =>
			{
				PickMedia();
			};

			//init hint string
			_taskName.Hint = ViewModel.StringTaskName;
			_taskDescription.Hint = ViewModel.StringTaskDescription;

			_focusLinearLayout = (LinearLayout)this.FindViewById(Resource.Id.task_create_layout);
			_scrollView = (ScrollView)this.FindViewById(Resource.Id.task_create_scrollview);
			_taskNameLayout = (TextInputLayout)this.FindViewById(Resource.Id.task_name_layout);
			_taskDescriptionLayout = (TextInputLayout)this.FindViewById(Resource.Id.task_description_layout);

			// Both fields get the same helper, each paired with its own TextInputLayout and
			// sharing the focus layout and scroll view.
			AndroidViewUtils.AddScrollToErrorOnEditTextInit(_taskName, _focusLinearLayout, _taskNameLayout, null, _scrollView);
			AndroidViewUtils.AddScrollToErrorOnEditTextInit(_taskDescription, _focusLinearLayout, _taskDescriptionLayout, null, _scrollView);
			// Recycler view setup
			_layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Horizontal, false);

			_taskMediaRecyclerView = FindViewById<CustomMvxRecyclerView>(Resource.Id.task_create_images);
			_taskMediaRecyclerView.SetLayoutManager(_layoutManager);
			// The adapter uses a single row layout whose image view is
			// row_task_media_create_image.
			_adapter = new CustomRecyclerViewAdapter((IMvxAndroidBindingContext)BindingContext, new int[] { Resource.Layout.row_task_media_create }, new int[] { Resource.Id.row_task_media_create_image }, _taskMediaRecyclerView);
			_taskMediaRecyclerView.Adapter = _adapter;

			var set = this.CreateBindingSet<TaskCreateView, TaskCreateViewModel>();

			set.Bind(this).For(v => v.ScrollToNewItem).To((TaskCreateViewModel vm) => vm.PerformScroll);

			set.Apply();

			_taskDescription.FocusChange += (object sender, View.FocusChangeEventArgs e) =>
			{
				// The colour is Carnation while the description has focus and Silver2 otherwise.
				// It is stored on the view model rather than set on a view here.
				ViewModel.TaskDescriptionCounterColor = _taskDescription.HasFocus ? ViewConstants.ColorCarnation : ViewConstants.ColorSilver2;
			};
		}

		private void InitFonts()
		{
			// Fontawesome is applied to the two input fields, and Futura to the character counter
			// and create label.
			SetMessageFonts(Fonts.Fontawesome, new[] { Resource.Id.task_create_task_name, Resource.Id.task_create_task_description });
			SetMessageFonts(Fonts.Futura, new[] { Resource.Id.task_create_characters_counter, Resource.Id.task_create_create_label });
		}

		public bool ScrollToNewItem
		{
			get
			{
				return _scrollToNewItem;
			}
			set
			{
				// The setter ignores the value; any change to PerformScroll refreshes the whole
				// media list and scrolls to the last item. With an empty list no scroll is made.
				_adapter.NotifyDataSetChanged();
				// With three items it scrolls to position 2.
				if (_adapter.ItemCount > 0)
					_taskMediaRecyclerView.SmoothScrollToPosition(_adapter.ItemCount - 1);
			}
		}
	}
}
