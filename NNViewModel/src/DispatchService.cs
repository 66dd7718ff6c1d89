using System;
using System.Windows;
using System.Windows.Threading;

namespace NNViewModel
{
    /// <summary>
    /// Runs work on the user interface thread. Without an application every call runs in place.
    /// </summary>
    public static class DispatchService
    {
        static Dispatcher Dispatcher => Application.Current?.Dispatcher;

        public static bool InvokeRequired => Dispatcher != null && !Dispatcher.CheckAccess();

        public static void Invoke(Action action)
        {
            if (InvokeRequired) Dispatcher.Invoke(action);
            else action();
        }

        public static T Invoke<T>(Func<T> func)
        {
            return InvokeRequired ? Dispatcher.Invoke(func) : func();
        }

        public static void DoEvents()
        {
            Forms.MessagePump.DoEvents();
        }
    }
}
