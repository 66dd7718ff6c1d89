/*
 * Holds a reply notification parsed from JSON that was downloaded from the mobile's FTP folder.
 * SendSMSViewModel reads only Message; the flags stay as parsed.
 */
using Newtonsoft.Json;

namespace DorsaZa.DataModel
{
    public class SMSStatus
    {
        public static SMSStatus Create(string json) => JsonConvert.DeserializeObject<SMSStatus>(json);

        public override string ToString() => JsonConvert.SerializeObject(this, Formatting.Indented);

        public string Message { get; set; }

        public bool MessageSent { get; set; }

        public string MobileNumber { get; set; }

        public bool Sending { get; set; }


        public bool Error { get; set; }

 
 
    }
}
