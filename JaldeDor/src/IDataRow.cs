/*
 * Requires a settable integer ID, which ILoginDetail and ILogin inherit.
 */
namespace JaldeDor
{
    public interface IDataRow
    {
        int ID { get; set; }
    }
}
