using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading.Tasks;
using DorsaZa;
using DorsaZa.DataModel;
using DorsaZa.FTPMobileSMS;
using DorsaZa.FTPServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DorsaZa's FTP client against the NNService stand-in that .ci/run starts at the address in the
    /// settings; WORKSHOP_NNSERVICE says that it runs.
    /// </summary>
    public class SmsTests
    {
        static async Task<FTPService> Connect()
        {
            Skip.If(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WORKSHOP_NNSERVICE")), "the NNService stand-in is not running");
            // The login uses default details, and Exits tells whether the service answered.
            var service = await MobileWebService.Instance.FTP(new FTPLoginDetail());
            Assert.True(service.Exits);
            return service;
        }

        [SkippableFact]
        public async Task FilesAreUploadedListedDownloadedAndDeleted()
        {
            var ftp = await Connect();
            // A new folder on every run keeps earlier runs' files out of the listings.
            var folder = "files" + Guid.NewGuid().ToString("N");
            // Uploading to a path in a new folder creates that folder, as the root listing then
            // shows.
            Assert.True(ftp.FTPUploadTextFile("hello", folder + "/note.txt"));

            Assert.Contains(ftp.FTPDirectory(string.Empty), i => i.IsFolder && i.Name == folder);
            Assert.Equal(new[] { ("note.txt", false) }, ftp.FTPDirectory(folder).Select(i => (i.Name, i.IsFolder)));
            Assert.Equal("hello", ftp.FTPDownLoadTextFile(folder + "/note.txt"));

            // The tree of mobile folders names paths with '\'.
            var local = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            // Paths with a backslash are accepted as well as those with '/'.
            Assert.True(ftp.FTPDownLoadFile(folder + @"\note.txt", local));
            Assert.Equal("hello", File.ReadAllText(local));
            File.Delete(local);

            Assert.True(ftp.DeleteFile(folder + @"\note.txt"));
            Assert.Empty(ftp.FTPDirectory(folder));
            // Reading a missing file gives an empty string; deleting it or downloading it to disk
            // returns false.
            Assert.Equal(string.Empty, ftp.FTPDownLoadTextFile(folder + "/note.txt"));
            Assert.False(ftp.DeleteFile(folder + "/note.txt"));
            Assert.False(ftp.FTPDownLoadFile(folder + "/note.txt", local));
        }

        [SkippableFact]
        public async Task SentMessageIsPickedUpAndAnsweredByThePhone()
        {
            var ftp = await Connect();
            // A random seven-digit tail gives each run its own phone folder.
            var mobile = new MobileId { MobileNumber = "0770" + new Random().Next(1000000, 9999999), MobileID = "phone1" };
            var sms = new SendSMSViewModel(ftp);
            sms.SelectMobile(mobile);
            sms.Select("Ann", "Smith", "07700 900123");
            sms.SendMessage = "Your MOT is due";

            // A message file read while it is still empty or half written is left for the phone's
            // next round, and the phone goes on.
            ftp.FTPUploadTextFile(string.Empty, mobile.MobileNumber + "/SendMessageEmpty.sms");
            ftp.FTPUploadTextFile("{ \"ID\": ", mobile.MobileNumber + "/SendMessageHalf.sms");
            // The pause gives the phone side time to meet the two bad files before the real
            // message arrives.
            await Task.Delay(500);

            // SendSMS must return true once the message has gone, leaving a reply file in the
            // phone's folder.
            Assert.True(await sms.SendSMS());

            // The reply is read as SendSMSViewModel reads it on idle.
            var reply = ftp.FTPDirectory(mobile.MobileNumber).Single(f => f.Name.Contains("ReplyNotification"));
            var status = SMSStatus.Create(ftp.FTPDownLoadTextFile(mobile.MobileNumber + "/" + reply.Name));
            Assert.True(status.MessageSent);
            Assert.Equal("07700 900123", status.MobileNumber);
        }

        [SkippableFact]
        public async Task RepliesAreReadAgainAfterAListingFailed()
        {
            var ftp = await Connect();
            var mobile = new MobileId { MobileNumber = "0770" + new Random().Next(1000000, 9999999), MobileID = "phone1" };
            var sms = new SendSMSViewModel(ftp);
            sms.SelectMobile(mobile);
            // The private field and handler are reached through reflection, so an idle tick can be
            // run on demand.
            var service = typeof(SendSMSViewModel).GetField("_ftpService", BindingFlags.NonPublic | BindingFlags.Instance);
            var idle = typeof(SendSMSViewModel).GetMethod("OnIdle", BindingFlags.NonPublic | BindingFlags.Instance);

            // An idle tick while the connection is down reads nothing; the next one reads again.
            service.SetValue(sms, new FTPService(new NNServiceSoapClient(new BasicHttpBinding(), new EndpointAddress("http://127.0.0.1:1/NNService.asmx")), ftp.Login));
            idle.Invoke(sms, new object[] { null, EventArgs.Empty });
            service.SetValue(sms, ftp);
            // The reply is placed only after the failed tick, so the second tick must be the one
            // that finds it.
            ftp.FTPUploadTextFile(new SMSStatus { Message = "Delivered", MessageSent = true }.ToString(), mobile.MobileNumber + "/ReplyNotification1.txt");
            idle.Invoke(sms, new object[] { null, EventArgs.Empty });
            // RecivedMessage begins with the status's Message text.
            Assert.StartsWith("Delivered", sms.RecivedMessage);
        }

        [Fact]
        public void SendIsRefusedWithoutAValidNumber()
        {
            // No FTP service is needed for the check, and "12345" fails it because it starts with
            // neither 0 nor +44.
            var sms = new SendSMSViewModel(null);
            sms.Select("Ann", "Smith", "12345");
            sms.SendMessage = "Hello";
            Assert.False(sms.IsValid);
        }

        [Fact]
        public void MessageAndStatusSurviveTheirJson()
        {
            var message = PhoneNumber.Create(new PhoneNumber("7", "Ann", "Smith", "07700 900123", "Hello").ToString());
            // Comments, which the constructor is not given, comes back as an empty string.
            Assert.Equal(("7", "Ann", "Smith", "07700 900123", "Hello", ""), (message.ID, message.FirstName, message.Surname, message.Phonenumber, message.Message, message.Comments));

            var status = SMSStatus.Create(new SMSStatus { Message = "Sent", MessageSent = true, MobileNumber = "0770" }.ToString());
            // Sending and Error, left unset, come back false.
            Assert.Equal(("Sent", true, "0770", false, false), (status.Message, status.MessageSent, status.MobileNumber, status.Sending, status.Error));

            // A saved phone list reads back as it was saved.
            var list = new PhoneNumbers();
            // A new PhoneNumbers already holds entries, and removing three of them from index 1
            // leaves the one with ID "1".
            list.Items.RemoveRange(1, 3);
            Assert.Equal(new[] { "1" }, PhoneNumbers.Create(list.ToString()).Items.Select(p => p.ID));
        }
    }
}
