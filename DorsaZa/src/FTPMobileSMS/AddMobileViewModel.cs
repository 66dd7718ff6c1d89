/*
 * View model for entering a mobile's number and ID and opening a test-send dialog for them. The
 * IMobileNumber constructor copies both values and treats a null item or null values as empty
 * strings. On each idle tick, the Test command re-checks whether it may run, and IsDirty is set
 * from IsValid.
 */
using DorsaZa.DataModel;
using NNViewModel.Windows;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace DorsaZa.FTPMobileSMS
{
    public class AddMobileViewModel : NNViewModel.ElementViewModel
    {

        #region Constructors

        public AddMobileViewModel()
        {
            TestCommand = new NNViewModel.Command(TestCommandExecute, TestCommandCanExecute);
        }
        public AddMobileViewModel(IMobileNumber mobileItem) : this()
        {
            this.MobileNumber = mobileItem?.MobileNumber ?? string.Empty;
            this.MobileID = mobileItem?.MobileID ?? string.Empty;
        }

        #endregion Constructors


        public NNViewModel.Command TestCommand { get; }

        private bool TestCommandCanExecute(object param)
        {
            // Test needs only both fields to be non-empty; the number's format is checked by
            // IsValid alone.
            return !string.IsNullOrEmpty(MobileNumber) && !string.IsNullOrEmpty(MobileID);
        }

        private async void TestCommandExecute(object parem)
        {
            var context = new SMSMobileViewModel( MobileNumber, MobileID);
            await this.ShowDialogAsync(new SMSMobile(), context);
        }

        protected override void Loaded(object sender, RoutedEventArgs e)    { }
        protected override void OnIdle(object sender, System.EventArgs e)
        {
            base.OnIdle(sender, e);
            TestCommand.RaiseCanExecute();
            IsDirty = IsValid();
        }

        private bool IsValid()
        {
            return !string.IsNullOrEmpty(MobileID) && IsPhoneNumber(MobileNumber);
        }

        public string MobileNumber
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string MobileID
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        private static bool IsPhoneNumber(string number)
        {

            if (string.IsNullOrEmpty(number)) return false;
            if (number.FirstOrDefault() != '+' && number.FirstOrDefault() != '0') return false;
            // The first character must be '+' or '0', and the rest must start with 1-9 and hold
            // only digits: "+447700" passes, "0012" fails on its second 0, "+44 77" fails on the
            // space, and "+" alone fails on the empty rest.
            return Regex.IsMatch(number.Substring(1), @"^[1-9]+([0-9]+){0,1}$");
        }

    }
}
