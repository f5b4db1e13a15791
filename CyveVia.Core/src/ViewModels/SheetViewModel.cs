/*
 * Lets the user take a photo or pick one from the library through the picture chooser. The chosen
 * image's bytes are stored in Bytes and also appended to TaskImageBytesList. Both commands are
 * created on first read and then reused, and cancelling either chooser does nothing.
 */
using LanlaRia.Core.Models;
using CyveVia.Core.ViewModels.Base;
using CyveVia.Core.ViewModels.Tasks;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.PictureChooser;
using System;
using System.IO;
using System.Windows.Input;

namespace CyveVia.Core.ViewModels
{
    public class SheetViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IMvxPictureChooserTask _pictureChooserTask;
        private MvxCommand _takePictureCommand;
        private MvxCommand _choosePictureCommand;
        private byte[] _bytes;

        public SheetViewModel(IMvxNavigationService navigationService, IMvxPictureChooserTask pictureChooserTask)
        {
            _navigationService = navigationService;
            _pictureChooserTask = pictureChooserTask;
        }

        public ICommand TakePictureCommand
        {
            get
            {
                // Created on first access and cached, so every binding receives the same command
                // instance.
                _takePictureCommand = _takePictureCommand ?? new MvxCommand(DoTakePicture);
                return _takePictureCommand;
            }
        }

        private void DoTakePicture()
        {
            // Asks for a picture no larger than 400 pixels in its larger dimension at quality 95,
            // and OnPicture receives the resulting stream.
            _pictureChooserTask.TakePicture(400, 95, OnPicture, () => { /* Canceled */});

        }

        public ICommand ChoosePictureCommand
        {
            get
            {
                _choosePictureCommand = _choosePictureCommand ?? new MvxCommand(DoChoosePicture);
                return _choosePictureCommand;
            }
        }

        public byte[] Bytes
        {
            get => _bytes;
            set
            {
                _bytes = value;
                RaisePropertyChanged(() => Bytes);
            }   
        }
        private void DoChoosePicture()
        {
            // Uses the same size, quality and callback as the camera path, so both sources end in
            // OnPicture.
            _pictureChooserTask.ChoosePictureFromLibrary(400, 95, OnPicture, () => { /* Canceled */});
        }
        private void OnPicture(Stream pictureStream)
        {
            // The whole stream is copied into memory, so the bytes stay available after the
            // chooser's stream is gone.
            MemoryStream memoryStream = new MemoryStream();
            pictureStream.CopyTo(memoryStream);
            Bytes = memoryStream.ToArray();
            // Each picture adds a new entry, so repeated picks accumulate rather than replace
            // earlier ones.
            var imageByteArray = new ImageByteArray() { Name = Bytes };
            TaskImageBytesList.Add(imageByteArray);
        }
    }
}
