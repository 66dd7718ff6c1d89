/*
 * Declares the read-write contract for a customer record. It holds a reference, the customer's
 * name and address, several phone numbers and an e-mail address, all as strings.
 */
using RalleLor.Products;

namespace RalleLor.Custormer
{
    public interface ICustomer
    {
        string CustomerRef { get; set; }

        string FirstName { get; set; }

        string Surname { get; set; }

        string Address { get; set; }

        string PostCode { get; set; }

        string Telephone { get; set; }

        string Fax { get; set; }

        string WorkPhone { get; set; }

        string Mobile { get; set; }

        string ContactName { get; set; }

        string E_Mail { get; set; }

    }
}
