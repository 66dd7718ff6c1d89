using System;
using System.Windows.Threading;

namespace NNViewModel.Views
{
    /// <summary>
    /// Ticks every view model's OnIdle a few times a second, only while the dispatcher has nothing
    /// more urgent to do.
    /// </summary>
    public static class IdleTimer
    {
        static DispatcherTimer _timer;

        public static void Start()
        {
            if (_timer != null) return;
            _timer = new DispatcherTimer(TimeSpan.FromMilliseconds(250), DispatcherPriority.ApplicationIdle, ViewModel.RaiseIdle, Dispatcher.CurrentDispatcher);
        }
    }
}
