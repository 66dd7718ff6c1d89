/*
 * Shows the FTP server as a tree. On load it opens the service with a login object shared by every
 * instance. If the service exists, it fills the tree collection from that service together with
 * every stored mobile number, and selects the first node. When the service does not exist, the
 * collection stays as it was and nothing is selected.
 */
using DorsaZa.FTPServer;
using NNViewModel;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using JaldeDor.Views;
using RalleLor.DataModel;
using DorsaZa;
using System.Linq;
using DorsaZa.DataModel;

namespace RalleLor.Communication
{
    public class FTPServerViewModel : ElementViewModel
    {
        public static FTPLoginDetail FTPLogin { get; } = new FTPLoginDetail();

        private FTPService _ftpService;

        #region Base methods

        protected override async void Loaded(object sender, RoutedEventArgs e)
        {
            using (MessageWindow.ShowMessageView("Loading FTP Service"))
            {
                _ftpService = await MobileWebService.Instance.FTP(FTPLogin);

                if (_ftpService.Exits)
                {
                    // Every communication record's number is passed on, including empty ones.
                    var numbers = DataSource.Tables.Communications.Items.Select(i => i.MobileNumber).ToArray();
                    await Items.Update(_ftpService, numbers);
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }
        #endregion

        #region Properties

        public FTPRootTreeNode SelectedItem
        {
            get => GetValue<FTPRootTreeNode>(nameof(SelectedItem));
            set => SetValue(value, nameof(SelectedItem));
        }

        public FTPServerCollection Items { get; set; } = new FTPServerCollection();

        #endregion
    }
}
