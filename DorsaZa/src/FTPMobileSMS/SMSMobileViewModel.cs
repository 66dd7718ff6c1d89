/*
 * Dialog view model that test-sends to one mobile. When the view loads, it opens the FTP service.
 * Only if that service reports Exits does it build a SendSMSViewModel for the number and ID, then
 * fill in a fixed sample message and recipient.
 */
using DorsaZa.DataModel;
using System.Windows;

namespace DorsaZa.FTPMobileSMS
{
    public class SMSMobileViewModel : NNViewModel.ElementViewModel
    {
         #region Constructors

        public SMSMobileViewModel( string mobileNumber, string mobileID)
        {
            MobileNumber= mobileNumber;
            MobileID = mobileID;
        }


        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            var ftpService = await  MobileWebService.Instance.FTP(new FTPLoginDetail());
            if (ftpService.Exits == false) return;
            SMSContext = new SendSMSViewModel(ftpService);
            // SelectMobile must come first: sending and idle polling both need the selected
            // mobile, and it also clears that mobile's folder.
            SMSContext.SelectMobile(new MobileId() { MobileNumber = MobileNumber , MobileID = MobileID});

            SMSContext.SendMessage = "Test message";
            SMSContext.Select("Forename", "Surname", "071234");
        }

        #endregion Constructors

        public SendSMSViewModel SMSContext  { get => GetValue<SendSMSViewModel>();  set => SetValue(value); }
      
        public string MobileNumber{ get => GetValue<string>();  set => SetValue(value); }

        public string MobileID { get => GetValue<string>();  set => SetValue(value); }
    }
}
