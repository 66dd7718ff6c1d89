using NNViewModel;
using System;

namespace DorsaZa.FTPServer
{
    /// <summary>
    /// One entry of a folder on the FTP store: a file or a subfolder.
    /// </summary>
    public class FTPItem
    {
        public FTPItem(string name, bool isFolder)
        {
            Name = name;
            IsFolder = isFolder;
        }

        public string Name { get; }

        public bool IsFolder { get; }

        /// <summary>
        /// The commands receive the item as their parameter.
        /// </summary>
        public void SetCommand(Action<object> show, Action<object> delete)
        {
            ShowCommand = new Command(show);
            DeleteCommand = new Command(delete);
        }

        public Command ShowCommand { get; private set; }

        public Command DeleteCommand { get; private set; }
    }
}
