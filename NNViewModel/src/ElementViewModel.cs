using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace NNViewModel
{
    /// <summary>
    /// View model of a window or control. Add joins it to its element, whose Loaded event runs
    /// Loaded. Apply marks the data applied and closes the window unless CloseWait holds it open;
    /// Close closes it; Cancel closes it without applying. A dialog's result is DataApplied.
    /// </summary>
    public abstract class ElementViewModel : ViewModel
    {
        #region Constructor

        protected ElementViewModel()
        {
            ApplyCommand = new Command(ApplyExecute, ApplyCanExecute);
            CancelCommand = new Command(CancelExecute, CancelCanExecute);
            CloseCommand = new Command(CloseExecute, CloseCanExecute);
        }

        /// <summary>
        /// A model joins only its first element: a window whose code-behind already added itself
        /// can still be shown with this model, and a control inside the window that shares the
        /// model does not load it a second time.
        /// </summary>
        public void Add<T>(T element) where T : FrameworkElement
        {
            if (Element != null) return;
            Element = element;
            element.Loaded += Loaded;
            if (element is Window window)
            {
                window.Closing += OnClosing;
            }
            Views.IdleTimer.Start();
        }

        protected virtual void Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Re-queries the Apply, Cancel and Close commands on each idle tick.
        /// </summary>
        protected override void OnIdle(object sender, EventArgs e)
        {
            ApplyCommand.RaiseCanExecute();
            CancelCommand.RaiseCanExecute();
            CloseCommand.RaiseCanExecute();
        }

        void OnClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = CloseWait;
        }

        #endregion

        #region Command

        public Command ApplyCommand { get; }
        protected virtual bool ApplyCanExecute(object parameter) => IsDirty;
        protected virtual void ApplyExecute(object parameter)
        {
            DataApplied = true;
            if (!CloseWait) Close();
        }

        public Command CancelCommand { get; }
        protected virtual bool CancelCanExecute(object parameter) => true;
        protected virtual void CancelExecute(object parameter)
        {
            Close();
        }

        public Command CloseCommand { get; }
        protected virtual bool CloseCanExecute(object parameter) => !IsDirty;
        public virtual void CloseExecute(object parameter)
        {
            Close();
        }

        #endregion

        #region Method

        /// <summary>
        /// A window shown as a dialog closes with DataApplied as its DialogResult, so a caller of
        /// Window.ShowDialog gets the same answer as ShowDialog here; any other window just closes.
        /// </summary>
        public void Close()
        {
            var window = Win;
            if (window == null) return;
            try
            {
                window.DialogResult = DataApplied;
            }
            catch (InvalidOperationException)
            {
                window.Close();
            }
        }

        /// <summary>
        /// Refreshes what the element shows; the base has nothing to refresh.
        /// </summary>
        public virtual void Update()
        {
        }

        /// <summary>
        /// Completes once the model is no longer busy.
        /// </summary>
        public async Task Wait()
        {
            while (IsBusy)
            {
                await Task.Delay(50);
            }
        }

        #endregion

        #region Property

        public FrameworkElement Element { get; private set; }
        public Window Win => Element as Window ?? (Element == null ? null : Window.GetWindow(Element));

        public bool IsDirty { get => GetValue<bool>(); set => SetValue(value); }
        public bool DataApplied { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// While true the window cannot be closed and Apply leaves it open.
        /// </summary>
        public bool CloseWait { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// The access level of the user, in the program's own enumeration.
        /// </summary>
        public Enum AccessLevel { get => GetValue<Enum>(); set => SetValue(value); }

        #endregion
    }
}
