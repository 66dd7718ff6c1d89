/*
 * Defines how a record is sent (none, FTP or email) and a contract that adds this choice to FTP
 * login and mobile details.
 */
using DorsaZa;
using DorsaZa.DataModel;
using NNViewModel;

namespace RalleLor.Communication
{
    public enum CommunicationType
    {
        None,
        FTP,
        Email
    }

    public interface ICommunication : IFTPLoginDetail, IMobileNumber
    {
        string CommunicationRef { get; set; }
        CommunicationType ComMethod { get; set; }
    }



}
