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

            // Deserialising creates four sample entries through this constructor first; because
            // Items has no setter, Json.NET adds the entries from the JSON to that list instead of
            // replacing it.
            Items = new List<PhoneNumber>()
                           {
                                new PhoneNumber ("1", "firstname1", "surname1", "1234" , "Hello world1"),
                                new PhoneNumber ("2", "firstname2", "surname2", "12345", "Hello world2"),
                                new PhoneNumber ("3", "firstname3", "surname3", "12346", "Hello world3"),
                                new PhoneNumber ("4", "firstname4", "surname4", "12347", "Hello world4"),
                           };
 
        }
 
 
        // Create 
        public static PhoneNumbers Create(string json) => JsonConvert.DeserializeObject<PhoneNumbers>(json);


        // ToString
        public override string ToString() => JsonConvert.SerializeObject(this, Formatting.Indented);

    }
}
