using System;
using System.Windows;

namespace JaldeDor.Views
{
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : Window, IDisposable
    {
        public MessageWindow()
        {
            InitializeComponent();
            pBar.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Show the MessageWindow
        /// </summary>
        /// <param name="msg">The message to show</param>
        public static MessageWindow ShowMessageView(string msg)
        {
            if (NNViewModel.DispatchService.InvokeRequired)
                return NNViewModel.DispatchService.Invoke<MessageWindow>(() => ShowMessageView(msg));

            MessageWindow msgWindow = new MessageWindow
            {
                Owner = Application.Current.MainWindow,
                Topmost = true,
            };
            msgWindow.ShowMessage(msg);
            msgWindow.Show();
            NNViewModel.DispatchService.DoEvents();
            return msgWindow;
        }

        /// <summary>
        /// Show a MessageWindow showing progress steps
        /// </summary>
        /// <param name="msg">Message to show</param>
        /// <param name="maxValue">The max value of the progress steps</param>
        public static MessageWindow ShowProgressBarView(string msg, int maxValue)
        {
            if (NNViewModel.DispatchService.InvokeRequired)
                return NNViewModel.DispatchService.Invoke<MessageWindow>(() => ShowProgressBarView(msg, maxValue));

            MessageWindow msgWindow = ShowMessageView(msg);
            msgWindow.SetMaxValue(maxValue);
            return msgWindow;
        }

        /// <summary>
        /// Set the Max value of the ProgressBar when used. The ProgressBar control is hidden until used.
        /// </summary>
        public void SetMaxValue(int maxValue)
        {
            if (NNViewModel.DispatchService.InvokeRequired)
            {
                NNViewModel.DispatchService.Invoke(() => SetMaxValue(maxValue));
                return;
            }
            pBar.Visibility = Visibility.Visible;
            pBar.Maximum = maxValue;
            pBar.Value = 1;
        }

        /// <summary>
        /// Show a message
        /// </summary>
        /// <param name="msg">Message to show</param>
        public void ShowMessage(string msg)
        {
            if (NNViewModel.DispatchService.InvokeRequired)
            {
                NNViewModel.DispatchService.Invoke(() => ShowMessage(msg));
                return;
            }
            Lbl.Text = msg;
            NNViewModel.DispatchService.DoEvents();
        }

        /// <summary>
        /// Show message and update ProgressBar
        /// </summary>
        /// <param name="msg">Message to show</param>
        /// <param name="value">step to show</param>
        public void ShowMessage(string msg, double value)
        {
            if (NNViewModel.DispatchService.InvokeRequired)
            {
                NNViewModel.DispatchService.Invoke(() => ShowMessage(msg, value));
                return;
            }
            pBar.Value = value;
            ShowMessage(msg);
        }

        /// <summary>
        /// Increment the ProgressBar
        /// </summary>
        public void IncrementProgressBar()
        {
            if (NNViewModel.DispatchService.InvokeRequired)
            {
                NNViewModel.DispatchService.Invoke(() => IncrementProgressBar());
                return;
            }

            pBar.Value++;
            NNViewModel.DispatchService.DoEvents();
        }

        /// <summary>
        /// Increment the ProgressBar and set a message
        /// </summary>
        /// <param name="msg">The message to show</param>
        public void IncrementProgressBar(string msg)
        {
            if (NNViewModel.DispatchService.InvokeRequired)
            {
                NNViewModel.DispatchService.Invoke(() => IncrementProgressBar(msg));
                return;
            }

            pBar.Value++;
            ShowMessage(msg);
            NNViewModel.DispatchService.DoEvents();
        }

        /// <summary>
        /// Close the window
        /// </summary>
        public void CloseWindow()
        {
            if (NNViewModel.DispatchService.InvokeRequired)
            {
                NNViewModel.DispatchService.Invoke(() => CloseWindow());
                return;
            }
            Close();
        }

        public void Dispose()
        {
            CloseWindow();
        }
    }
}
