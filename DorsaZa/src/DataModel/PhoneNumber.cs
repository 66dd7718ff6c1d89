/*
 * Holds one contact's names, phone number and message text, and converts them to and from indented
 * JSON with Newtonsoft.Json. SendSMSViewModel uploads the ToString output as the body of an .sms
 * file.
 */
using Newtonsoft.Json;

namespace DorsaZa.DataModel
{
    public class PhoneNumber
    {
 
        public PhoneNumber()
        {
            // Comments starts as an empty string rather than null, so an item built here, or
            // parsed from JSON that lacks Comments, serialises it as "".
            Comments = string.Empty;
         }


        public PhoneNumber(string id,  string firstname, string surname, string phoneNumber, string message) : this()
        {
            ID = id;
            FirstName = firstname;
            Surname = surname;
            Phonenumber = phoneNumber;
            Message = message;
            PhoneNumber.Create(this.ToString());
        }

        // Create 
        public static PhoneNumber Create(string json) => JsonConvert.DeserializeObject<PhoneNumber>(json);
         

        // ToString
        public override string ToString() => JsonConvert.SerializeObject(this, Formatting.Indented);







        // Properties
        public string ID { get; set; }

        public string FirstName { get; set; }

        public string Surname { get; set; }

        public string Phonenumber { get; set; }

        public string Message { get; set; }

        public string Comments { get; set; }


    }
}
