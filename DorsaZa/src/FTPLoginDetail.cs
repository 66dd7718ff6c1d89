namespace DorsaZa
{
    /// <summary>
    /// The FTP login held in the program's settings.
    /// </summary>
    public class FTPLoginDetail : IFTPLoginDetail
    {
        public string FTPHostname => Properties.Settings.Default.FTPHostname;
        public string FTPUsername => Properties.Settings.Default.FTPUsername;
        public string FTPPassword => Properties.Settings.Default.FTPPassword;
    }
}
