/*
 * Builds a browsable tree of an FTP server's folders. Each node lists its subfolders as child
 * nodes and its files in a FileListViewModel. The root is named after the login host name, has an
 * empty path, and reads only when ReadFolder is called; given folder names, it keeps only
 * subfolders with those names. Child nodes have no such filter and read their own folder as soon
 * as they are built, so the whole tree below the root fills in. Files get commands to open them
 * locally or to delete them after a prompt.
 */
using DorsaZa.DataModel;
using NNViewModel.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace DorsaZa.FTPServer
{
    public class FTPRootTreeNode : NNViewModel.ViewModel
    {
        #region Private Data

        private FTPService _ftpService;

        private string[]  _folderNames;

        public FTPRootTreeNode(FTPService ftpService, params string[] folderNames) 
            : this(ftpService)
        {
            _folderNames = folderNames;
        }
 
       public ObservableCollection<FTPRootTreeNode> Rows { get; } = new ObservableCollection<FTPRootTreeNode>();

        private string _path = string.Empty;

        #endregion Private Data

        #region Constructors

        public FTPRootTreeNode(FTPService ftpService)
        {
            _ftpService = ftpService;
            Name = ftpService.Login.FTPHostname;
        }

        /// <summary>
        /// Child nodes start reading their folder at once; the returned task is not awaited, so the
        /// rows fill in after construction. A child's path runs from the root through its parent's.
        /// </summary>
        public FTPRootTreeNode(FTPService ftpService, FTPItem item, string parentPath)
        {
            _ftpService = ftpService;
            Name = item.Name;
            // Under the root's empty path, folder "a" gets the path "a", and its subfolder "b"
            // gets "a\b".
            _path = string.IsNullOrEmpty(parentPath) ? item.Name : parentPath + @"\" + item.Name;
            ReadFolder();
        }


        protected override void OnIdle(object sender, EventArgs e)   { }

        #endregion Constructors


        #region Functions
        public async Task ReadFolder()
        {
            if ( FileList == null)
            {
                // The first read creates the file list with DeleteFile as its delete action; later
                // reads reuse it.
                FileList = new FileListViewModel(DeleteFile);
            }
            else
            {
                // A repeat read clears the file list and the subfolders listed before.
                FileList.Items.Clear();
                Rows.Clear();
            }

            await Task.Run(() =>
             {
                 // The listing runs on a worker thread, and each addition to Rows or
                 // FileList.Items goes through DispatchService.Invoke instead of being made on
                 // that thread.
                 foreach (FTPItem item in _ftpService.FTPDirectory(_path))
                 {
                     if (item.IsFolder)
                     {
                         if (_folderNames == null || _folderNames.Contains(item.Name))
                         {
                             NNViewModel.DispatchService.Invoke(() => Rows.Add(new FTPRootTreeNode(_ftpService, item, _path)));
                         }
                     }
                     else
                     {
                         // Each file gets this node's open and prompted-delete actions, so both
                         // build their paths from this node's _path.
                         item.SetCommand(ShowFile, this.DeleteFileMessageBox);
                         NNViewModel.DispatchService.Invoke(() => FileList.Items.Add(item));
                     }
                 }
             });
        }

        #endregion Functions

        public string Name { get; }



        public FileListViewModel FileList { get; private set; }

        private void ShowFile(object param)
        {
            if (!  (param is FTPItem item)) return;

            // Every opened file is downloaded to the same local file, so each one overwrites the
            // one before. It keeps the file's extension, so it opens with the program for its type.
            string localPath = NNViewModel.DefaultPaths.LocationFor.ProgramDataPath + @"\FTPItem" + System.IO.Path.GetExtension(item.Name);
            // For example, file x.txt in node "a\b" is fetched from "a\b\x.txt".
            string ftpPath = _path + @"\" + item.Name;

            if (_ftpService.FTPDownLoadFile(ftpPath, localPath))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(localPath) { UseShellExecute = true });
            }
        }
        private void DeleteFileMessageBox(object param)
        {
            if (!(param is FTPItem item)) return;

            string ftpPath = _path + @"\" + item.Name;

            // The item is removed from the list only when the service reports success; this path
            // asks first, while DeleteFile below deletes without asking.
            if (_ftpService.DeleteFileMessageBox(ftpPath))
            {
                FileList.Items.Remove(item);
            }
        }

        public void DeleteFile(object param)
        {
            if (!(param is FTPItem item)) return;

            string ftpPath = _path + @"\" + item.Name;

            if (_ftpService.DeleteFile(ftpPath))
            {
                FileList.Items.Remove(item);
            }
        }

   }
}
