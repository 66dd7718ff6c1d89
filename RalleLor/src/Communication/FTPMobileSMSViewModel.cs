/*
 * Runs the SMS reminder page. On load it opens the FTP service with the shared login and builds
 * MOT and service reminder lists around a single sender. It then loads the stored communication
 * records into MobileItems and selects the first one. Changing either date of the window reloads
 * both lists. Choosing a mobile item passes that phone to the sender. SMSMobileCommand adds or
 * updates a mobile number through a dialog.
 */
using DorsaZa.FTPMobileSMS;
using NNViewModel;
using System.Windows;
using RalleLor.Communication.CustomerReminder;
using RalleLor.DataModel;
using DorsaZa.DataModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using JaldeDor.Views;
using DorsaZa;

namespace RalleLor.Communication
{
	public class FTPMobileSMSViewModel : ElementViewModel
	{
		/// <summary>
		/// Static, so every instance of this view model uses the same login object when it opens
		/// the FTP service.
		/// </summary>
		public static FTPLoginDetail FTPLogin { get; } = new FTPLoginDetail();

        public ObservableCollection<ICommunication> MobileItems { get; set; } = new ObservableCollection<ICommunication>();

        public FTPMobileSMSViewModel()
        {
            // Set before any list exists, so the null-conditional reloads in PropertyHasChanged do
            // nothing at this point.
            SelectFrom = DateTime.Now;
            SelectTo = DateTime.Now.AddMonths(1);

			SMSMobileCommand = new Command(SMSMobileCommandExecute);
        }

        #region Properties

        public Command SMSMobileCommand { get; }

        public ICommunication MobileItem
        {
            get => GetValue<ICommunication>(nameof(MobileItem));
            set => SetValue(value, nameof(MobileItem));
        }

        public ReminderListViewModel MOTDataContext
        {
            get => GetValue<ReminderListViewModel>(nameof(MOTDataContext));
            set => SetValue(value, nameof(MOTDataContext));
        }

        public DateTime SelectFrom
        {
            get => GetValue<DateTime>(nameof(SelectFrom));
            set
            {
                // A change of time alone is ignored, so only a new calendar date reloads the
                // lists.
                if (SelectFrom.Date == value.Date) return;
                SetValue(value, nameof(SelectFrom));
            }
        }

        public DateTime SelectTo
        {
            get => GetValue<DateTime>(nameof(SelectTo));
            set
            {
                if (SelectTo.Date == value.Date) return;
                SetValue(value, nameof(SelectTo));
            }
        }

        public ReminderListViewModel ServiceDataContext
        {
            get => GetValue<ReminderListViewModel>(nameof(ServiceDataContext));
            set => SetValue(value, nameof(ServiceDataContext));
        }
        #endregion

        #region Commands

        /// <summary>
        /// The dialog starts from the selected item. On OK, an existing item with the same number
        /// (ignoring spaces at either end) is reused when it is a CommunicationDto; otherwise a new
        /// record is made. The record is added to the list and selected only if AddNew succeeds and
        /// no item already has its CommunicationRef.
        /// </summary>
        public async void SMSMobileCommandExecute(object param)
        {
            var model = new AddMobileViewModel((IMobileNumber)MobileItem);
            if (await this.ShowDialogAsync(new AddMobileView(), model))
            {
                var item = MobileItems.FirstOrDefault(x => ((IMobileNumber)x).MobileNumber.Trim().Equals(model.MobileNumber.Trim()));
                var dto = item as CommunicationDto ?? new CommunicationDto();
                dto.MobileID = model.MobileID;
                dto.MobileNumber = model.MobileNumber;
                if (await DataSource.Tables.Communications.AddNew(dto))
                {
                    if (!MobileItems.Any(d => d.CommunicationRef.Equals(dto.CommunicationRef)))
                    {
                        MobileItems.Add(dto);
                        MobileItem = dto;
                    }
                }
            }
        }

        #endregion

        #region Base methods

        protected override async void Loaded(object sender, RoutedEventArgs e)
		{
			using (MessageWindow.ShowMessageView("Loading SMS Mobile"))
			{
				var ftpService = await MobileWebService.Instance.FTP(FTPLogin);
                // With no service the lists stay null, and later date changes skip them through
                // the null-conditionals.
                if (!ftpService.Exits) return;

				// Both lists share one sender, so only one reads, and deletes, the phone's replies.
				var sendSMS = new SendSMSViewModel(ftpService);
				MOTDataContext = new ReminderListViewModel(RemainderEnum.MOT, sendSMS);
				MOTDataContext.UpdateRemainderList(SelectFrom, SelectTo);
				ServiceDataContext = new ReminderListViewModel(RemainderEnum.Service, sendSMS);
				ServiceDataContext.UpdateRemainderList(SelectFrom, SelectTo);

				MobileItems.Clear();
				foreach (var item in DataSource.Tables.Communications.Items)
				{
					MobileItems.Add(item);
				}
				// This must follow the list setup: setting MobileItem passes the phone to the
				// sender that both lists share.
				MobileItem = MobileItems.FirstOrDefault();
			}
		}

        /// <summary>
        /// Closing is always allowed, even while a load or send is running.
        /// </summary>
        protected override bool CloseCanExecute(object parameter) => true;

        protected override bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            if (!base.PropertyHasChanged(propertyName)) return false;

            switch (propertyName)
            {
                case nameof(MobileItem):
                    if (MobileItem != null)
                    {
						MOTDataContext?.SendSMS.SelectMobile((IMobileNumber)MobileItem);
					}
                    break;
				case nameof(SelectFrom):
				case nameof(SelectTo):
					// Both lists are rebuilt against the new window.
					MOTDataContext?.UpdateRemainderList(SelectFrom, SelectTo);
					ServiceDataContext?.UpdateRemainderList(SelectFrom, SelectTo);
					break;
            }

            return true;

        }

        #endregion
    }
}
