/*
 * Holds a customer's fields with display names and preferred-contact flags. Every string starts as
 * empty rather than null.
 */
using System.ComponentModel;

namespace RalleLor.Custormer
{
  /// <summary>
  /// Customer details with the preferred contact methods
  /// </summary>
  public class CustomerItem : ICustomer
  {
    public bool SendSMS { get; set; }

    public bool SendEMail { get; set; }

    public bool SendLetter { get; set; }

    public bool ShowSurnameFirst { get; set; }

    /// <summary>
    /// The display name follows ShowSurnameFirst and falls back to ContactName.
    /// </summary>
    public override string ToString()
    {
      string name;
      if (ShowSurnameFirst)
      {
        name = Surname + " " + FirstName;
      }
      else
      {
        name = FirstName + " " + Surname;
      }

      // With both names empty the result is " ", which counts as whitespace and falls through to
      // ContactName. FirstName "Ann" with an empty Surname gives "Ann ", which is returned.
      if (!string.IsNullOrWhiteSpace(name)) return name;

      return ContactName;
    }

    [DisplayName("Customer Ref")]
    public string CustomerRef { get; set; } = string.Empty;

    [DisplayName("First Name")]
    public string FirstName { get; set; } = string.Empty;

    [DisplayName("Surname")]
    public string Surname { get; set; } = string.Empty;

    [DisplayName("Address")]
    public string Address { get; set; } = string.Empty;

    [DisplayName("Postcode")]
    public string PostCode { get; set; } = string.Empty;

    [DisplayName("Telephone")]
    public string Telephone { get; set; } = string.Empty;

    [DisplayName("Fax")]
    public string Fax { get; set; } = string.Empty;

    [DisplayName("Work number")]
    public string WorkPhone { get; set; } = string.Empty;

    [DisplayName("Mobile")]
    public string Mobile { get; set; } = string.Empty;

    [DisplayName("Contact name")]
    public string ContactName { get; set; } = string.Empty;

    [DisplayName("E Mail")]
    public string E_Mail { get; set; } = string.Empty;
  }
}
