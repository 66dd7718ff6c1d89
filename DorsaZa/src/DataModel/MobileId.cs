/*
 * A plain value type that carries a mobile's number and ID into SelectMobile.
 */
namespace DorsaZa.DataModel
{
    public struct MobileId :IMobileNumber
    {
        public string MobileNumber { get ; set ; }
        public string MobileID { get; set; }
    }
}
