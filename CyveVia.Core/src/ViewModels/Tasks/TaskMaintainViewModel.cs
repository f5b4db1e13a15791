/*
 * Base for screens that edit a task. It validates the name and description as they change and
 * enables the create button only when no validation error remains. It keeps the visible media list
 * and the task's own media list in step, and uploads camera images, library images and videos. An
 * upload first requests a signed URL, then adds a local CREATE entry to both lists and sends the
 * bytes to that URL without awaiting the send. Validation rules are registered first in the
 * constructor, and _task must be set before any media method runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FFImageLoading.Work;
using LanlaRia.Core.Models;
using LanlaRia.Core.Models.MediaStorage;
using LanlaRia.Core.Models.Tasks;
using LanlaRia.Core.Services.Interfaces;
using CyveVia.Core.ViewModels.Base;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;
using MvvmCross.UI;
using MvvmValidation;
using static CyveVia.Core.Constants.ViewConstants;
using static CyveVia.Core.Extensions.ValidationResultExtension;
using static CyveVia.Core.Resources.UiStrings;

namespace CyveVia.Core.ViewModels.Tasks
{
    /// <summary>
    /// The task being edited is held in _task, which this class reads but never assigns.
    /// </summary>
    public abstract class TaskMaintainViewModel<TParameter> : BaseViewModel<TParameter>
        where TParameter : BaseHkTask
    {
        /// <summary>
        /// Starts hidden, and each change to the media list sets it to whether the list is empty.
        /// </summary>
        private bool _HideMediaSection = true;
        private MvxObservableCollection<MediaData> _media = new MvxObservableCollection<MediaData>();
        private bool _isBusyRemovingMedia;
        protected IMvxNavigationService _navigationService;
        public readonly IDialogService _dialogService;
        public readonly ITaskService _taskService;
        public readonly IInvoiceService _invoiceService;
        public readonly IMemoryCacheService _cacheService;
        public readonly IUploadService _uploadService;
        public readonly IMvxMessenger _messenger;
        private bool _performScroll;
        private List<ITransformation> _circleTransform = new List<ITransformation> { new FFImageLoading.Transformations.CircleTransformation() };
        private string _avatarUrl = "https://dummyimage.com/600x400/000/fff&text=TP";
        private string _taskAssignee = "Jordan Vale";
        public readonly string StringTaskName = task_name;
        public readonly string StringTaskDescription = task_description;
        private string _taskName = string.Empty;
        private string _taskDescriptionCounter = string.Empty;
        private MvxColor _taskDescriptionCounterColor = ColorLightGrey;
        private string _taskDescription = string.Empty;
        private bool _createButton;
        private MvxColor _createButtonColor = ColorCarnationDisabled;
        public IMvxCommand<MediaData> RemoveMediaCommand { get; }
        public IMvxCommand<MediaData> OpenMediaCommand { get; }

        public BaseHkTask _task { get; set; }
        protected readonly List<TaskMediaData> originalMedia = new List<TaskMediaData>();


        public TaskMaintainViewModel(IMvxMessenger messenger, IMvxNavigationService navigationService, IDialogService dialogService,
           ITaskService taskService, IInvoiceService invoiceService, IMemoryCacheService cacheService, IUploadService uploadService)
        {
            AddValidationRules();
            _navigationService = navigationService;
            _dialogService = dialogService;
            _taskService = taskService;
            _cacheService = cacheService;
            _uploadService = uploadService;
            _messenger = messenger;
            _invoiceService = invoiceService;
            RemoveMediaCommand = new MvxCommand<MediaData>(RemoveMedia);
            OpenMediaCommand = new MvxAsyncCommand<MediaData>(OpenMedia);
            // Sets the starting counter for an empty description against the 2000-character limit;
            // Helper.SetTextCount chooses the text format.
            TaskDescriptionCounter = Helper.SetTextCount(2000, TaskDescription == null ? 0 : TaskDescription.Length);
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }
        private void RemoveMedia(MediaData item)
        {
            if (_isBusyRemovingMedia)
            {
                return;
            }

            _isBusyRemovingMedia = true;
            // Single throws if the task's media holds no entry, or more than one, with this
            // ExternalId, so both lists must stay in step.
            var media = _task.Task.RelatedInfo.TaskMedia.Single(r => r.ExternalId == item.ExternalId);
            _task.Task.RelatedInfo.TaskMedia.Remove(media);
            // The item leaves both the task and the visible list, matching how LoadMedia and
            // AddMediaPlaceHolder add items to both.
            Media.Remove(item);

            // The busy flag is cleared only after both removals succeed, so an exception from
            // Single leaves it set.
            HideMediaSection = Media.Count.Equals(0);
            _isBusyRemovingMedia = false;
        }

        public bool PerformScroll
        {
            get => _performScroll;
            set
            {
                _performScroll = value;
                RaisePropertyChanged(() => PerformScroll);
            }
        }

        private async Task OpenMedia(MediaData item)
        {
            // IsNavigating is set before navigating and is not cleared here.
            IsNavigating = true;
            await _navigationService.Navigate<LargeMediaViewModel, MediaData>(item);
        }

        public bool HideMediaSection
        {
            get => _HideMediaSection;
            set
            {
                _HideMediaSection = value;
                RaisePropertyChanged(() => HideMediaSection);
            }
        }

        public MvxObservableCollection<MediaData> Media
        {
            get => _media;
            set
            {
                _media = value;
                RaisePropertyChanged(() => Media);
            }
        }
        public virtual void LoadMedia(List<TaskMediaData> media)
        {
            // Both lists are replaced with the same items, so RemoveMedia can later find each
            // visible item in the task by its ExternalId.
            Media.Clear();
            Media.AddRange(media);
            _task.Task.RelatedInfo.TaskMedia.Clear();
            _task.Task.RelatedInfo.TaskMedia.AddRange(media);
            HideMediaSection = Media.Count.Equals(0);
        }
        public List<ITransformation> CircleTransform
        {
            get => _circleTransform;
            set
            {
                _circleTransform = value;
                RaisePropertyChanged(() => CircleTransform);
            }
        }
        public string AvatarUrl
        {
            get => _avatarUrl;
            set
            {
                _avatarUrl = value;
                RaisePropertyChanged(() => AvatarUrl);
            }
        }
        public string TaskAssignee
        {
            get => _taskAssignee;
            set
            {
                _taskAssignee = value;
                RaisePropertyChanged(() => TaskAssignee);
            }
        }
        public string TaskName
        {
            get => _taskName;
            set
            {
                SetProperty(ref _taskName, value);
                // Validates only TaskName, stores that result under its key in Helper.Errors, and
                // then recomputes the button state.
                var result = Helper.Validator.Validate(() => TaskName);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(TaskName));
                EnableCreateButton();
            }
        }
        public string TaskDescriptionCounter
        {
            get => _taskDescriptionCounter;
            set
            {
                _taskDescriptionCounter = value;
                RaisePropertyChanged(() => TaskDescriptionCounter);
            }
        }
        public MvxColor TaskDescriptionCounterColor
        {
            get => _taskDescriptionCounterColor;
            set
            {
                SetProperty(ref _taskDescriptionCounterColor, value);
                RaisePropertyChanged(() => TaskDescriptionCounterColor);
            }
        }
        public string TaskDescription
        {
            get => _taskDescription;
            set
            {
                SetProperty(ref _taskDescription, value);
                var result = Helper.Validator.Validate(() => TaskDescription);
                Helper.Errors = result.AddToObservableDictionary(Helper.Errors, nameof(TaskDescription));
                EnableCreateButton();
                // Example: a 150-character description passes 2000 and 150 to SetTextCount, and a
                // null description passes 0.
                TaskDescriptionCounter = Helper.SetTextCount(2000, TaskDescription == null ? 0 : TaskDescription.Length);
            }
        }
        public bool CreateButton
        {
            get => _createButton;
            set
            {
                SetProperty(ref _createButton, value);
                RaisePropertyChanged(() => CreateButton);
            }
        }
        public MvxColor CreateButtonColor
        {
            get => _createButtonColor;
            set
            {
                SetProperty(ref _createButtonColor, value);
                RaisePropertyChanged(() => CreateButtonColor);
            }
        }
        private void AddValidationRules()
        {
            Helper.Validator.AddRequiredRule(() => TaskName, task_name_empty);
            Helper.Validator.AddRequiredRule(() => TaskDescription, task_description_empty);
            Helper.Validator.AddRule("TaskName", () =>
            {
                // Trailing carriage returns, newlines and spaces are trimmed before the test.
                // Example: " \n" trims to empty and is rejected, while "a " passes. TrimEnd
                // assumes the value is not null.
                var trimmedText = TaskName.TrimEnd(new[] { '\r', '\n', ' ' });
                return RuleResult.Assert(!string.IsNullOrWhiteSpace(trimmedText) || !string.IsNullOrEmpty(trimmedText), "Please enter a valid character");
            });
            Helper.Validator.AddRule("TaskDescription", () =>
            {
                // Uses the same trimming test as the name rule, applied to the description.
                var trimmedText = TaskDescription.TrimEnd(new[] { '\r', '\n', ' ' });
                return RuleResult.Assert(!string.IsNullOrWhiteSpace(trimmedText) || !string.IsNullOrEmpty(trimmedText), "Please enter a valid character");
            });
        }
        private void EnableCreateButton()
        {
            // Needs both an empty stored error map and a clean full validation, which also runs
            // the rules for fields not yet edited. Example: after only a name is typed, the
            // required description rule still fails, so the button stays disabled.
            CreateButton = Helper.Errors.Count == 0 && Helper.Validator.ValidateAll().ErrorList.Count == 0;
            // The color follows the flag, so the button's look and its enabled state change
            // together.
            CreateButtonColor = CreateButton ? ColorCarnation : ColorCarnationDisabled;
        }
        /// <summary>
        /// Being async void, it cannot be awaited and callers cannot catch its failures. The signed
        /// URL request completes before UploadMedia runs.
        /// </summary>
        public async void UploadCameraImage(byte[] data)
        {
            string mediaType = "image/jpeg";
            var requestData = _uploadService.GetUniqueUploadUrlRequestDataFor(mediaType);
            var responseResult = await _uploadService.RequestImageUploadURLAsync(requestData);
            UploadMedia(data, responseResult.Message, mediaType);
        }
        public bool IsValidFileSize(long filSize)
        {
            // 52428800 bytes is 50 × 1024 × 1024, the 50 MB limit reported when a file is refused.
            const long maxBytes = 52428800;

            // The check is inclusive, so a file of exactly 52428800 bytes is accepted.
            return filSize <= maxBytes;
        }
        public void UploadSelectedImage(byte[] data)
        {
            // Library images take the same JPEG path as camera images.
            UploadCameraImage(data);
        }
        public async void UploadVideo(byte[] data)
        {
            string mediaType = "video/mp4";
            var requestData = _uploadService.GetUniqueUploadUrlRequestDataFor(mediaType);
            // Videos use their own URL request but the same UploadMedia step.
            var responseResult = await _uploadService.RequestVideUploadURLAsync(requestData);
            UploadMedia(data, responseResult.Message, mediaType);
        }
        public async void UploadMedia(byte[] data, SignedUrlResponseData responseData, string mediaType)
        {

            // The size is checked only after a signed URL has already been requested.
            if (IsValidFileSize(data.Length))
            {
                // The entry appears before the upload starts. DoUploadMedia is not awaited, so its
                // outcome never changes the entry.
                AddMediaPlaceHolder(data, responseData.Media, mediaType);
                DoUploadMedia(data, mediaType, responseData.Media.Url.Url);
                Console.WriteLine($"Uploading {mediaType} with external id... {responseData.Media.ExternalId}");
            }
            else
            {
                _dialogService.Alert(file_size_title, $"{file_size_msg}{file_size_50mb}", Ok);
                Console.WriteLine($"Cannot uploading {mediaType} bigger than 50MB");
            }
        }
        /// <summary>
        /// Adds a CREATE entry holding the local bytes to both the visible list and the task, then
        /// asks the view to scroll to it.
        /// </summary>
        public void AddMediaPlaceHolder(byte[] data, SignedResourceUrl media, string mediaType)
        {
            // The entry carries the local bytes and a bundled loading image, along with the signed
            // resource and its ExternalId.
            var mediaData = new TaskMediaData
            {
                Media = media,
                ExternalId = media.ExternalId,
                MediaType = mediaType,
                MediaMethod = MediaData.MediaDataMethod.CREATE,
                MediaBytes = data,
                PlaceHolder = "res:default_img_load.png",
            };
            Media.Add(mediaData);
            PerformScroll = true;
            _task.Task.RelatedInfo.TaskMedia.Add(mediaData);
            // Media was just added to, so this is always false here.
            HideMediaSection = Media.Count.Equals(0);
        }
        public async void DoUploadMedia(byte[] data, string contentType, string uploadUrl)
        {
            // ToArray passes a fresh copy of the bytes, not the caller's array.
            await _uploadService.PerformUploadAsync(uploadUrl, contentType, data.ToArray());
        }
        protected void ShowTaskSaveFailedAlert(string message)
        {
            // Gives subclasses one alert for a failed save, shown under the task_save_failed title
            // with the caller's message.
            _dialogService.Alert(task_save_failed, message, Ok);
        }
    }
}
