/*
 * Holds one communication record's settings as plain settable properties: its type, a reference,
 * FTP host, user name and password, and a mobile number and ID, with every string starting empty
 * rather than null. The DisplayName attributes give each property a readable label for anything
 * that reads component-model metadata.
 */
using System.ComponentModel;
using DorsaZa.DataModel;
using DorsaZa;

namespace RalleLor.Communication
{
    public class CommunicationItem : ICommunication, IFTPLoginDetail, IMobileNumber
    {
        [DisplayName("Communicate Type")]
        public CommunicationType ComMethod { get; set; }
        [DisplayName("Communication Ref")]
        public string CommunicationRef { get; set; } = string.Empty;
        [DisplayName("FTP Hostname")]
        public string FTPHostname { get; set; } = string.Empty;
        [DisplayName("FTP Username")]
        public string FTPUsername { get; set; } = string.Empty;
        [DisplayName("FTP Password")]
        public string FTPPassword { get; set; } = string.Empty;
        [DisplayName("Mobile Number")]
        public string MobileNumber { get; set; } = string.Empty;
        [DisplayName("Mobile ID")]
        public string MobileID { get; set; } = string.Empty;
    }
}
