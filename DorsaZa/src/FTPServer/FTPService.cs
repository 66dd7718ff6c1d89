using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;

namespace DorsaZa.FTPServer
{
    /// <summary>
    /// The phones' FTP store through the NNServiceSoap web service. Each call names the login and
    /// a path under the store's root, and blocks until the service answers.
    /// </summary>
    public class FTPService
    {
        private readonly NNServiceSoap _service;

        public FTPService(NNServiceSoap service, IFTPLoginDetail login)
        {
            _service = service;
            Login = login;
        }

        public IFTPLoginDetail Login { get; }

        /// <summary>
        /// True once Connect has found the store's root through the service.
        /// </summary>
        public bool Exits { get; private set; }

        public void Connect()
        {
            try
            {
                Exits = _service.DirectoryExists(new DirectoryExistsRequest(Login.FTPHostname, Login.FTPUsername, Login.FTPPassword, string.Empty)).DirectoryExistsResult;
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                Exits = false;
            }
        }

        /// <summary>
        /// The service lists one entry per line and marks a folder by a trailing '/'. A missing
        /// folder lists nothing.
        /// </summary>
        public IEnumerable<FTPItem> FTPDirectory(string path)
        {
            var entries = _service.FTPDirectory(new FTPDirectoryRequest(Login.FTPHostname, Login.FTPUsername, Login.FTPPassword, path)).FTPDirectoryResult;
            return (entries ?? string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(e => new FTPItem(e.TrimEnd('/'), e.EndsWith("/"))).ToList();
        }

        /// <summary>
        /// Empty when the file is not there.
        /// </summary>
        public string FTPDownLoadTextFile(string path)
        {
            return _service.FTPDownLoadTextFile(new FTPDownLoadTextFileRequest(Login.FTPHostname, Login.FTPUsername, Login.FTPPassword, path)).FTPDownLoadTextFileResult ?? string.Empty;
        }

        public bool FTPUploadTextFile(string text, string path)
        {
            return _service.FTPUploadTextFile(new FTPUploadTextFileRequest(Login.FTPHostname, Login.FTPUsername, Login.FTPPassword, path, text)).FTPUploadTextFileResult;
        }

        /// <summary>
        /// Copies the file to localPath; false when the file is not there.
        /// </summary>
        public bool FTPDownLoadFile(string path, string localPath)
        {
            var bytes = _service.FTPDownLoadFile(new FTPDownLoadFileRequest(Login.FTPHostname, Login.FTPUsername, Login.FTPPassword, path)).FTPDownLoadFileResult;
            if (bytes == null) return false;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(localPath)));
            File.WriteAllBytes(localPath, bytes);
            return true;
        }

        public bool DeleteFile(string path)
        {
            return _service.FTPDeleteFile(new FTPDeleteFileRequest(Login.FTPHostname, Login.FTPUsername, Login.FTPPassword, path)).FTPDeleteFileResult;
        }

        public bool DeleteFileMessageBox(string path)
        {
            if (MessageBox.Show($"Do you want to delete\n{path}", "Mobile settings", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No) return false;
            return DeleteFile(path);
        }
    }
}
