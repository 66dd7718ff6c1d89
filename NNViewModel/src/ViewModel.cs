using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace NNViewModel
{
    /// <summary>
    /// Base of every view model. Property values are kept by property name; a new value goes
    /// through PropertyHasChanged, which raises PropertyChanged. While the user interface is idle,
    /// OnIdle is called on every live view model. No WPF type is named here, so a view model that
    /// is not a window can be used without WPF.
    /// </summary>
    public abstract class ViewModel : IViewModel
    {
        #region Fields

        /// <summary>
        /// Weak, so a view model that nothing else holds is collected and leaves the idle list.
        /// </summary>
        static readonly List<WeakReference<ViewModel>> _viewModels = new List<WeakReference<ViewModel>>();

        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        #endregion

        #region Constructor

        protected ViewModel()
        {
            lock (_viewModels)
            {
                _viewModels.Add(new WeakReference<ViewModel>(this));
            }
        }

        #endregion

        #region IViewModel

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the property. Overrides return false to stop derived values
        /// from being updated.
        /// </summary>
        protected virtual bool PropertyHasChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        protected T GetValue<T>([CallerMemberName] string propertyName = "")
        {
            return _values.TryGetValue(propertyName, out object value) ? (T)value : default(T);
        }

        /// <summary>
        /// An equal value is not stored again and reports no change.
        /// </summary>
        protected void SetValue<T>(T value, [CallerMemberName] string propertyName = "")
        {
            if (Equals(GetValue<T>(propertyName), value)) return;
            _values[propertyName] = value;
            PropertyHasChanged(propertyName);
        }

        #endregion

        #region Idle

        protected virtual void OnIdle(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called by the user interface on each idle tick; dead entries are dropped first.
        /// </summary>
        internal static void RaiseIdle(object sender, EventArgs e)
        {
            ViewModel[] viewModels;
            lock (_viewModels)
            {
                _viewModels.RemoveAll(w => !w.TryGetTarget(out _));
                viewModels = _viewModels.Select(w => w.TryGetTarget(out ViewModel v) ? v : null).Where(v => v != null).ToArray();
            }
            foreach (var viewModel in viewModels)
            {
                viewModel.OnIdle(sender, e);
            }
        }

        #endregion

        #region Dialog

        /// <summary>
        /// Shows a window as a dialog, with model as its DataContext when one is given, and returns
        /// whether its data was applied.
        /// </summary>
        protected bool ShowDialog(object dialog, object model = null)
        {
            return Windows.WindowService.ShowDialog(dialog, model);
        }

        protected Task<bool> ShowDialogAsync(object dialog, object model = null)
        {
            return Task.FromResult(ShowDialog(dialog, model));
        }

        #endregion

        #region Property

        public bool IsBusy { get => GetValue<bool>(); set => SetValue(value); }

        #endregion
    }
}
