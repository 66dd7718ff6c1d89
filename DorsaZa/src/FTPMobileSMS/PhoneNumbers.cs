using Newtonsoft.Json;
using DorsaZa.DataModel;
using System.Collections.Generic;

namespace DorsaZa.FTPMobileSMS
{
    /// <summary>
    /// JSON wrapper around a list of phone entries.
    /// </summary>
    public class PhoneNumbers
    {

        public List<PhoneNumber> Items { get; } = new List<PhoneNumber>();

        // Constructors
        public PhoneNumbers()
        {

            // A new list starts with four sample entries; deserialising does not use this
            // constructor.
            Items = new List<PhoneNumber>()
                           {
                                new PhoneNumber ("1", "firstname1", "surname1", "1234" , "Hello world1"),
                                new PhoneNumber ("2", "firstname2", "surname2", "12345", "Hello world2"),
                                new PhoneNumber ("3", "firstname3", "surname3", "12346", "Hello world3"),
                                new PhoneNumber ("4", "firstname4", "surname4", "12347", "Hello world4"),
                           };
 
        }
 
 
        /// <summary>
        /// Deserialising takes the entries of the JSON alone.
        /// </summary>
        [JsonConstructor]
        private PhoneNumbers(List<PhoneNumber> items)
        {
            Items = items ?? new List<PhoneNumber>();
        }

        // Create 
        public static PhoneNumbers Create(string json) => JsonConvert.DeserializeObject<PhoneNumbers>(json);


        // ToString
        public override string ToString() => JsonConvert.SerializeObject(this, Formatting.Indented);

    }
}
