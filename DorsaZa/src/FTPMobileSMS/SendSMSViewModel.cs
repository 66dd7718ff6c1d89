/*
 * Sends text messages through an FTP folder named after the selected mobile and collects the
 * replies. SelectMobile empties that folder. SendSMS uploads the message as JSON to a
 * SendMessage<number>.sms file and waits for that file to disappear. On each idle tick, files
 * whose names contain ReplyNotification are downloaded and deleted, and their Message is put in
 * front of RecivedMessage. All three use _mobileItem and _ftpService, and nothing is polled until
 * both are set.
 */
using DorsaZa.DataModel;
using DorsaZa.FTPServer;
using NNViewModel;
using NNViewModel.Views;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;

namespace DorsaZa.FTPMobileSMS
{
    public class SendSMSViewModel : ViewModel
    {

        #region Constructors


        public SendSMSViewModel()
        {
            SendMessageCommand = new Command(SendMessageCommandExecute, SendMessageCommandCanExecute);
            this.Forename = this.Surname = "?";
        }

        public SendSMSViewModel(FTPService ftpService)  : this()
        {

            _ftpService = ftpService;
        }

        bool _isReading;
        FTPService _ftpService;
        IMobileNumber _mobileItem;

        protected override void OnIdle(object sender, EventArgs e)
        {
            // _isReading keeps a new read from starting while one is under way; it is cleared
            // after a failed listing and after the loop.
            if (_isReading || _mobileItem == null || _ftpService == null) return;

            _isReading = true;

            // A listing that fails, e.g. on a dropped connection, is tried again on the next tick.
            IEnumerable<FTPItem> files;
            try
            {
                files = _ftpService.FTPDirectory(_mobileItem.MobileNumber);
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                _isReading = false;
                return;
            }

            foreach (var notification in from f in files
                                         where !f.IsFolder && f.Name.Trim().Contains("ReplyNotification")

                                         select f)
            {
                try
                {
                    // Each download is preceded by a 100 ms pause, which blocks the thread that
                    // runs OnIdle.
                    Thread.Sleep(100);

                    var path = _mobileItem.MobileNumber + "/" + notification.Name;
                    var json = _ftpService.FTPDownLoadTextFile(path);
                    // Deleting each notification after reading it means it is shown only once. Any
                    // failure in the download, delete or parse drops that file silently, and a
                    // file whose delete failed is read again on a later tick.
                    _ftpService.DeleteFile(path);
                    var smsStatus = SMSStatus.Create(json);
                    // The newest message comes first, each on its own line.
                    RecivedMessage = smsStatus.Message + "\n" + RecivedMessage;
                }
                catch
                {
                }
            }
            _isReading = false;
            // Send is re-checked after each poll because IsValid depends on IsSending and on the
            // selected mobile.
            SendMessageCommand.RaiseCanExecute();
        }

        #endregion Constructors

        public Command SendMessageCommand { get; }

        private bool SendMessageCommandCanExecute()
        {
            return IsValid;
        }

        private async void SendMessageCommandExecute()
        {
            await SendSMS();
        }

        public void SelectMobile( IMobileNumber mobileItem)
        {
            _mobileItem = mobileItem;

            // Every item in the folder is deleted, with each failure ignored, so notifications
            // left from before are not shown as new replies.
            foreach (FTPItem notification in _ftpService.FTPDirectory(_mobileItem.MobileNumber))
            {
                try
                {
                    var path = _mobileItem.MobileNumber + "/" + notification.Name;
                    _ftpService.DeleteFile(path);
                }
                catch
                {
                }
            }
        }

   
        public void Select(string forename, string surname, string mobileNumber)
        {
            Forename = forename;
            Surname = surname;
            PhoneNumber = mobileNumber;
        }
  
        public async Task<bool> SendSMS()
        {
            if (IsValid == false) return false;

            try
            {
                // While IsSending is true, IsValid is false, so Send is disabled for the whole
                // upload and wait.
                IsSending = true;
                bool ok = await Task.Run(() =>
                {
                    var sendItem =new PhoneNumber(_mobileItem.MobileID, Forename, Surname, PhoneNumber, SendMessage);
                    // For example, with mobile number 0712 and PhoneNumber 0799, the file is
                    // 0712/SendMessage0799.sms.
                    var path = _mobileItem.MobileNumber + "/SendMessage" + PhoneNumber + ".sms";
                    _ftpService.FTPUploadTextFile(sendItem.ToString(), path); 

                    var sw = new Stopwatch();
                    sw.Start();
                    var reply = "Wait";
                    // Polls every 50 ms for up to 5 s and stops once the download returns null or
                    // empty, which counts as the mobile having taken the file. So ok is true only
                    // if that happens within the time.
                    while (sw.ElapsedMilliseconds <5000 && !string.IsNullOrEmpty(reply))
                    {
                        Thread.Sleep(50);
                        reply = _ftpService.FTPDownLoadTextFile(path);
                    }
                    sw.Stop();
                    return string.IsNullOrEmpty(reply);
                });

                if (ok == false)
                {
                    RecivedMessage = "Mobile Error\n" + RecivedMessage;
                }
                IsSending = false;
                return ok;
            }
            catch (Exception ex)
            {
                // An exception from the upload or the polling is shown at the top of
                // RecivedMessage; IsSending is cleared below and the result is false.
                RecivedMessage = ex.Message + "\n" + RecivedMessage;
            }
            IsSending = false;
            return false;
        }
 

        #region Properties

        public string Forename
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Surname
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
 
        public string PhoneNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string SendMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string RecivedMessage
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool IsSending
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }


        public bool IsValid => IsSending == false           &&
                               _mobileItem != null          &&
                               NNViewModel.Converters.StringToPhoneConverter.IsValid(PhoneNumber) &&
                               string.IsNullOrEmpty(SendMessage) == false;
        #endregion Properties


    }
}
