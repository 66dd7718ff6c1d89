/*
 * Supplies an FTP host name, user name and password as read-only values.
 */
namespace DorsaZa
{
    public interface IFTPLoginDetail
    { 
        string FTPHostname { get; }
        string FTPUsername { get; }
        string FTPPassword { get; }
    }
}
