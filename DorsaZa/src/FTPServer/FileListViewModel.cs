using NNViewModel;
using System;
using System.Collections.ObjectModel;

namespace DorsaZa.FTPServer
{
    /// <summary>
    /// The files of one folder. DeleteCommand removes the item given as its parameter without
    /// asking.
    /// </summary>
    public class FileListViewModel : ViewModel
    {
        public FileListViewModel(Action<object> deleteFile)
        {
            DeleteCommand = new Command(deleteFile);
        }

        public ObservableCollection<FTPItem> Items { get; } = new ObservableCollection<FTPItem>();

        public FTPItem SelectedItem
        {
            get => GetValue<FTPItem>();
            set => SetValue(value);
        }

        public Command DeleteCommand { get; }
    }
}
