/*
 * Lets the user pick an image file and load its bytes under a name taken from the file name, then
 * store it in the image list when applied. Choosing an entry in the list copies its name and bytes
 * back into the editing fields. Idle polling sets IsDirty from whether those fields hold an image
 * whose name no list entry equals.
 */
using NNViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace CynoRel.Editor.Image
{
    public class ImageEditorViewModel: ElementViewModel
    {
        public ImageEditorViewModel()
        {
            SelectImadeCommand = new Command(SelectImadeCommandExecute);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        protected override void OnIdle(object sender, EventArgs e)
        {
            // Dirty only when bytes are loaded, a name is set, and no entry in ImageList compares
            // equal to that name.
            IsDirty = SelectedImage != null && !string.IsNullOrEmpty(ImageName) && !ImageList.Any(i => i.Equals(ImageName));
            base.OnIdle(sender, e);
        }

        protected override void ApplyExecute(object parameter)
        {
            // An entry matching the name is removed first, so applying replaces it instead of
            // adding a second item with that name.
            var existingItem = ImageList.FirstOrDefault(i => i.Equals(ImageName));
            if(existingItem!=null)ImageList.Remove(existingItem);
            // The new item goes to the end of the list.
            ImageList.Add(new ImageItem(ImageName, SelectedImage));
            base.ApplyExecute(parameter);
        }

        public Command SelectImadeCommand { get; set; }

        public bool SelectImadeCommandCanExecute(object parameter)
        {
            return true;
        }

        public void SelectImadeCommandExecute(object parameter)
        {
            // ShowImage ignores a null or empty result from the file dialog.
            ShowImage(FileBrowser.SelectImageFile(null));
        }

        public void ShowImage(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath)) return;
            FullPath = fullPath;
            // For example, "logo.png" gives the name "logo".
            ImageName = Path.GetFileNameWithoutExtension(FullPath);
            SelectedImage = File.ReadAllBytes(fullPath);
        }

        public IList<ImageItem> ImageList
        {
            get { return GetValue<IList<ImageItem>>("ImageList"); }
            set { SetValue<IList<ImageItem>>(value, "ImageList"); }
        }

        public ImageItem SelectedItem
        {
            get { return GetValue<ImageItem>("SelectedItem"); }
            set
            {
                SetValue<ImageItem>(value, "SelectedItem");
                // A null selection clears both the name and the bytes.
                ImageName = value?.Name;
                SelectedImage = value?.ImageBytes;
            }
        }

        public string ImageName
        {
            get { return GetValue<string>("ImageName"); }
            set { SetValue<string>(value, "ImageName"); }
        }

        public string FullPath
        {
            get { return GetValue<string>("FullPath"); }
            set { SetValue<string>(value, "FullPath"); }
        }

        public byte[] SelectedImage
        {
            get { return GetValue<byte[]>("SelectedImage"); }
            set { SetValue<byte[]>(value, "SelectedImage"); }
        }
    }
}
