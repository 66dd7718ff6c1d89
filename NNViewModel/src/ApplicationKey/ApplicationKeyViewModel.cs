using System;

namespace NNViewModel.ApplicationKey
{
    /// <summary>
    /// Shows an application code and its key. A key is an opaque random code: it holds no date
    /// and grants nothing by itself.
    /// </summary>
    public abstract class ApplicationKeyViewModel : ViewModel
    {
        protected ApplicationKeyViewModel()
        {
            GetKeyCommand = new Command(GetKeyCommandExecute, GetKeyCommandCanExecute);
        }

        public Command GetKeyCommand { get; }

        protected virtual bool GetKeyCommandCanExecute(object parameter) => !string.IsNullOrEmpty(AppCode);

        /// <summary>
        /// Makes a key only when there is none yet.
        /// </summary>
        protected virtual void GetKeyCommandExecute(object parameter)
        {
            if (string.IsNullOrEmpty(AppKey))
            {
                AppKey = CreateKey();
            }
        }

        protected virtual string CreateKey()
        {
            return Guid.NewGuid().ToString("D").ToUpperInvariant();
        }

        public abstract string AppCode { get; set; }

        public abstract string AppKey { get; set; }
    }
}
