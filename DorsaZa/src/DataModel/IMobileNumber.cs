/*
 * Pairs a mobile's number, which names its FTP folder, with its ID.
 */
namespace DorsaZa.DataModel
{
    public interface IMobileNumber
    {
        string MobileNumber { get; set; }
        string MobileID { get; set; }
    }
}
