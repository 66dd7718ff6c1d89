/*
 * Declares a supplier record with a name, an account number, two contact names, an address, and
 * phone, fax and e-mail details, all as strings.
 */
namespace RalleLor.Products.Supplier
{
    public interface ISupplier
    {
        string SupplierName { get; set; }
        string AccountNumber { get; set; }

        string ContactName1 { get; set; }
        string ContactName2 { get; set; }

        string Address { get; set; }
        string PostCode { get; set; }

        string Telephone { get; set; }
        string Fax { get; set; }
        string WorkPhone { get; set; }
        string Mobile { get; set; }
        string E_Mail { get; set; }

    }
}
