using System.Windows.Threading;

namespace NNViewModel.Forms
{
    /// <summary>
    /// Lets the dispatcher process what is queued, so a window shown during a long call is drawn.
    /// </summary>
    public static class MessagePump
    {
        public static void DoEvents()
        {
            var frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(f =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            }), frame);
            Dispatcher.PushFrame(frame);
        }
    }
}
