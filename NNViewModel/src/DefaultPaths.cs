using System;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;

namespace NNViewModel
{
    /// <summary>
    /// Names and folders of the running program, all taken from its entry assembly.
    /// </summary>
    public static class DefaultPaths
    {
        #region Property

        static Assembly Program => Assembly.GetEntryAssembly() ?? typeof(DefaultPaths).Assembly;

        public static string ApplicationName => Program.GetName().Name;

        /// <summary>
        /// The program's code as stored with its login entries and keys, e.g. "RALLELOR".
        /// </summary>
        public static string AppCode => ApplicationName.ToUpperInvariant();

        public static Locations LocationFor { get; } = new Locations();

        #endregion

        #region Method

        /// <summary>
        /// Creates the folder of a file path and, on Windows, lets every user of the machine
        /// change it, so a shared database in ProgramData can be opened by each of them.
        /// </summary>
        public static void SetPathAcces(string path)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            var directory = Directory.CreateDirectory(folder);
            if (!OperatingSystem.IsWindows()) return;

            var security = directory.GetAccessControl();
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                PropagationFlags.None, AccessControlType.Allow));
            directory.SetAccessControl(security);
        }

        #endregion

        /// <summary>
        /// Folders and files of the program under the machine's shared application data.
        /// </summary>
        public class Locations
        {
            public string ProgramDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationName);

            public string DefaultDatabase => Path.Combine(ProgramDataPath, ApplicationName + ".sdf");
        }
    }
}
